/*
 * Drives the menus by hover, pointer, button and key commands and reads the printed text of UI
 * objects through Game.Do. The tests cover hover infos and the More button, then game over,
 * restart, settings, title and quit. They end with the cheat keys and their effects on berries,
 * gene points, exploration, phase and reloading. Printed lines follow the pattern "Name: active
 * \"text\"".
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void HoverShowsFieldObjectAndTaskInfos()
	{
		Game g = Turns.Start();
		GameChef chef = Game.Chef;
		chef.Environment.SwitchField(Game.F(17, 15), FieldObjectType.BerryBushGrass, true);
		chef.Environment.SwitchField(Game.F(14, 15), FieldObjectType.RabbitBurrow, true);
		chef.Environment.MeetCarnivore(Game.F(16, 14));
		Game.Get<Animal>("@Adam").valueStrength = 3;

		Assert.Contains("TextTemperatureInfo: active \"15\"", g.Do("frames 2\nhover Field_16_16\nframes 1\nprint TextTemperatureInfo"));
		// A hovered field is raised 0.1 above its original height, compared to three decimals.
		Assert.Equal(Game.F(16, 16).origPos.y + 0.1f, Game.F(16, 16).transform.position.y, 3);
		Assert.Contains("\"Berry bush\"", g.Do("hover Field_17_15\nframes 1\nprint InfoOverlayName"));
		Assert.Contains("\"Life Points: 15/15, Food + 10\"", g.Do("hover Carnivore(Clone)\nframes 1\nprint InfoOverlayText"));
		Assert.Contains("\"Stag mole\"", g.Do("hover Mole\nframes 1\nprint InfoOverlayName"));

		g.Do("hover\nframes 1\nclick @Adam\nframes 2");
		// The Attack button reports Adam's strength of 3 as its damage.
		Assert.Contains("\"Attack: 3 damage\"", g.Do("pointer Button_Task_Attack(Clone)\nframes 1\nprint TextFieldInfo\npointer"));
		Assert.Contains("\"SnoutNormal\"", g.Do("pointer Icon_Snout1\nframes 1\nprint TextGeneInfo\npointer"));
		Assert.Contains("\"Movement Radius", g.Do("pointer Ability_Move\nframes 1\nprint TextAbilityInfo\npointer"));
		Assert.Contains("\"Sickness\\nLow immunity", g.Do("pointer Icon_Sickness\nframes 1\nprint TextGeneInfo\npointer"));

		// Collect and destroy on the bush: one More button, which opens both options.
		Assert.Contains("TaskButtonsBG: active", g.Do("button Button_Task_More(Clone)\nprint TaskButtonsBG"));
		int options = 0;
		foreach (ButtonTask b in Object.FindObjectsOfType<ButtonTask>())
			if (b.isTaskSelection && b.myField == Game.F(17, 15))
				options++;
		Assert.Equal(2, options);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void GameOverThenRestartTitleQuitAndSettings()
	{
		// The round counter is restored in finally so later tests start with the value this test
		// found.
		int round = GameChef.playRound;
		try
		{
			Game g = Turns.Start();
			Game.Get<Animal>("@Adam").myAgeDamage = 18;
			Game.Chef.Ressources.berryCount = 0;
			// With 18 damage and no berries, one move ends the game for lack of food.
			string s = g.Do("click @Adam\nframes 2\ntask Move Field_17_15\nframes 2\nprint TextEvents\nprint Button_Restart");
			Assert.Contains("\"Game Over - No more food\\nYou survived 1 days\"", s);
			Assert.Contains("Button_Restart: active", s);

			s = g.Do("button Button_Restart\nframes 2\nprint TutorialCanvas\nprint NormalCanvas");
			// After a restart the tutorial is not shown, and Adam exists again.
			Assert.Contains("TutorialCanvas: inactive\nNormalCanvas: active", s);
			Assert.NotNull(Program.Find("@Adam"));
			// Escape opens the settings and a second Escape closes them. A third opens them again
			// to reach the title button.
			Assert.Contains("ImageSettings: active", g.Do("key Escape\nframes 2\nprint ImageSettings"));
			Assert.Contains("ImageSettings: inactive", g.Do("key Escape\nframes 2\nprint ImageSettings"));

			g.Do("key Escape\nframes 2\nbutton Button_Title\nframes 1");
			Assert.Equal("Startscreen", Application.loadedLevelName);

			g = Turns.Start();
			Assert.Equal("quit\n", g.Do("key Escape\nframes 2\nbutton Button_Quit"));
			Assert.Equal("", g.Exceptions());
		}
		finally
		{
			GameChef.playRound = round;
		}
	}

	[Fact]
	public void CheatKeys()
	{
		Game g = new Game("Main", seed: 1);
		GameChef chef = Game.Chef;
		g.Do("frames 30\nkey b\nframes 2");
		Assert.Equal(20, chef.Ressources.berryCount);
		// In the main scene key b adds nothing until key c has been pressed; then it adds 10
		// berries.
		g.Do("key c\nkey b\nframes 2");
		Assert.Equal(30, chef.Ressources.berryCount);

		g = new Game("MainDevelopment1", seed: 1);
		chef = Game.Chef;
		string[] shots = Directory.GetFiles(".", "Screenshot_*.png");
		// In the developer scene b adds 10 berries at once, g sets 10 gene points, p shows the map
		// generation panel and u saves one screenshot.
		g.Do("frames 30\nkey b\nframes 2\nkey g\nframes 2\nkey p\nframes 2\nkey u\nframes 2");
		Assert.Equal(30, chef.Ressources.berryCount);
		Assert.Equal(10, RessourcesManager.genePoints);
		Assert.True(chef.Environment.mapGenerationGui.activeSelf);
		string[] taken = Directory.GetFiles(".", "Screenshot_*.png");
		// New screenshots are deleted before the count is asserted, so none are left behind even
		// when the assert fails.
		foreach (string shot in taken)
			if (System.Array.IndexOf(shots, shot) < 0)
				File.Delete(shot);
		Assert.Equal(shots.Length + 1, taken.Length);

		// After key c, clicking a covered field explores it; m explores all fields, and z moves on
		// to night.
		g.Do("key c\nclick Field_18_15\nframes 2");
		Assert.True(Game.F(18, 15).IsExplored());
		g.Do("key m\nframes 2");
		Assert.Empty(chef.Environment.allUnexploredFields);
		g.Do("key z\nframes 1");
		Assert.IsType<PhaseNight>(chef.Phases.currentPhase);

		g.Do("key l\nframes 2");
		// Key l reloads the scene: a new GameChef appears, with covered fields again.
		Assert.NotSame(chef, Game.Chef);
		Assert.NotEmpty(Game.Chef.Environment.allUnexploredFields);
		Assert.Equal("", g.Exceptions());
	}
}
