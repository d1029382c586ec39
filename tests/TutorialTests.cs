using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial of a new game in round 1. The round counter is static and only a new program
// resets it, so each test starts and leaves it at round 1.
public class TutorialTests : IDisposable
{
	public TutorialTests()
	{
		GameChef.playRound = 0;
	}

	public void Dispose()
	{
		GameChef.playRound = 0;
	}

	// The task buttons shown over fields, as "Task Field".
	static string[] Shown()
	{
		return UnityEngine.Object.FindObjectsOfType<ButtonTask>().Where(b => b.myField != null && b.gameObject.activeInHierarchy).Select(b => b.myTask + " " + b.myField.name).OrderBy(s => s).ToArray();
	}

	// Plays the commands, then checks the instruction shown and that every offered task is the step's.
	static string Step(Game g, string commands, string instruction, AnimalTasks task)
	{
		g.Do(commands);
		Assert.Equal(instruction, Game.Chef.Gui.currentAchievementText.text);
		string[] shown = Shown();
		Assert.NotEmpty(shown);
		Assert.All(shown, s => Assert.StartsWith(task + " ", s));
		return shown[0];
	}

	[Fact]
	public void TenStepsComeInOrderWithOnlyTheirActions()
	{
		Game g = new Game("Main");
		Assert.Contains("TextCurrentAchievement: active \"Click on your animal to display all available actions\"", g.Do("frames 20\nprint TextCurrentAchievement"));
		Assert.Empty(Shown());
		string b = Step(g, "click @Adam\nframes 5", "Move your animal to a field", AnimalTasks.Move);
		b = Step(g, "task " + b + "\nframes 5", "Scout an undiscovered field", AnimalTasks.Explore);
		b = Step(g, "task " + b + "\nframes 5", "Gather berries", AnimalTasks.CollectFood);
		// The third action ends the day; the next day the moves lead next to the hidden animal.
		g.Do("task " + b + "\nframes 125");
		b = Step(g, "button Button_CloseEvents\nframes 30", "Something is hiding in the snow!\n Find out what it is", AnimalTasks.Move);
		b = Step(g, "task " + b + "\nframes 5", "Something is hiding in the snow!\n Find out what it is", AnimalTasks.Explore);
		b = Step(g, "task " + b + "\nframes 5", "You found a female animal!\nLet's mate them by clicking on the heart icon", AnimalTasks.Mate);
		Assert.Equal(2, Game.Chef.Animals.allAnimalsList.Count);
		g.Do("task " + b + "\nframes 5");
		Assert.Equal("Select the female animal", Game.Chef.Gui.currentAchievementText.text);
		b = Step(g, "click @Eve\nframes 5", "Find a nest field", AnimalTasks.Explore);
		// The first field explored holds a stone, the second a nest, the only field to move to.
		g.Do("task " + b + "\nframes 5");
		b = Step(g, "task " + Shown()[0] + "\nframes 5", "Set the pregnant female on a nest to give birth", AnimalTasks.Move);
		Assert.Single(Shown());
		g.Do("task " + b + "\nframes 125\nbutton Button_CloseEvents\nframes 30");
		Assert.Single(Game.Chef.Animals.allBabyAnimalsList);
		Assert.Equal("Use achievement & gene menus for new challenges and to unlock new genes ", Game.Chef.Gui.currentAchievementText.text);

		string printed = g.Do("button Button_Achievements\nbutton Button_GeneMenu\nframes 3\nprint TutorialTextDisplay");
		Assert.Contains("TutorialTextDisplay: inactive", printed);
		Assert.True(AchievementManager.tutorialFinished);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void SkipTutorialEndsItAndTheNextRoundStartsWithout()
	{
		Game g = new Game("Main");
		g.Do("frames 20\nbutton Button_SkipTutorial\nclick @Adam\nframes 5");
		g.Do("task " + Shown()[0] + "\nframes 5");
		Assert.True(AchievementManager.tutorialFinished);
		string printed = g.Do("print TutorialCanvas\nprint NormalCanvas\nprint TutorialTextDisplay");
		Assert.Contains("TutorialCanvas: inactive", printed);
		Assert.Contains("NormalCanvas: active", printed);
		Assert.Contains("TutorialTextDisplay: inactive", printed);
		// After a move every task is offered again: moves in the territory and explorations beyond it.
		Assert.Contains(Shown(), s => s.StartsWith("Move "));
		Assert.Contains(Shown(), s => s.StartsWith("Explore "));

		// The round is lost (Adam is set to die this night); Restart starts the next round.
		Game.Get<Animal>("@Adam").TakeDamage(100, DamageReason.Hunger);
		Assert.Contains("Game Over", g.Do("button Button_EndDay\nframes 150\nprint TextEvents"));
		printed = g.Do("button Button_Restart\nframes 20\nprint TutorialCanvas\nprint NormalCanvas\nprint TextCurrentAchievement");
		Assert.Contains("TutorialCanvas: inactive", printed);
		Assert.Contains("NormalCanvas: active", printed);
		Assert.Contains("TextCurrentAchievement: inactive \"\"", printed);
		Assert.True(AchievementManager.tutorialFinished);
		Assert.Null(AchievementManager.currentlyActiveAchivement);
		Assert.Equal("", g.Exceptions());
	}
}
