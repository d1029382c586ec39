// The main scene (also registered as MainDevelopment1): world, GUI and decoration.
public static class MainScene
{
	public static bool exhibitionBuild;
	public static bool kameraBewegen;   // set by Program's --kamera
	public static bool kameraFollow;    // set by Program's --kamera follow

	public static void Build()
	{
		GameChef chef = MainWorld.Build();
		chef.Gui = MainGui.Build(chef);
		MainDecor.Build(chef);
		chef.exhibitionBuild = exhibitionBuild;
	}
}
