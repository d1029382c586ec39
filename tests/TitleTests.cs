using UnityEngine;
using Xunit;

public class TitleTests
{
	// Play shows the warning and hides the title; Back brings the title; Credits shows the credits.
	[Fact]
	public void PlayCreditsAndBack()
	{
		var g = new Game("Startscreen");
		Assert.Equal("TitleCanvas: active\nWarningCanvas: inactive\n", g.Do("print TitleCanvas\nprint WarningCanvas").Replace("\r", ""));
		Assert.Equal("TitleCanvas: inactive\nWarningCanvas: active\n", g.Do("button Play\nprint TitleCanvas\nprint WarningCanvas").Replace("\r", ""));
		Assert.Equal("TitleCanvas: active\nWarningCanvas: inactive\n", g.Do("button Back\nprint TitleCanvas\nprint WarningCanvas").Replace("\r", ""));
		Assert.Equal("TitleCanvas: inactive\nCreditsCanvas: active\n", g.Do("button Credits\nprint TitleCanvas\nprint CreditsCanvas").Replace("\r", ""));
		Assert.Equal("TitleCanvas: active\nCreditsCanvas: inactive\nWarningCanvas: inactive\n",
			g.Do("button Back\nprint TitleCanvas\nprint CreditsCanvas\nprint WarningCanvas").Replace("\r", ""));
		Assert.Equal("", g.Exceptions());
	}

	// The exhibition build reloads the scene 200 s after the mouse last moved.
	[Fact]
	public void ExhibitionRestartsWhenIdle()
	{
		var g = new Game("Main", seed: 1, exhibition: true);
		GameChef chef = Game.Chef;
		// The mouse moves at 1 s: at 200.5 s the round still runs, at 201.5 s it has restarted.
		g.Do("seconds 1\nmouse 400 300\nseconds 199.5");
		Assert.Same(chef, Game.Chef);
		g.Do("seconds 1");
		Assert.NotSame(chef, Game.Chef);
		Assert.Contains("Exhibition Restart", g.errors.ToString());
		Assert.NotNull(Game.Chef.Exhibition);
		Assert.Equal("", g.Exceptions());
	}
}
