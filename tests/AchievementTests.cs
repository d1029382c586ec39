/*
 * Drives whole scenes through Game's command script ("frames", "button", "print", "key", "click",
 * "task") and checks achievements, their scroll-list entries and filters, the night-event list,
 * the rising cost of gene unlocking and the order of tutorial steps. The lists are read back
 * through the content panels of the GUIManager's list components, using the two helpers below.
 * Several values live in static fields (gene points, the gene lists, the play round), so a test
 * resets the ones it depends on before building its Game. Each test ends by asserting that no
 * exception was logged during the run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Achievements, gene unlocking and the night events' list; the rules of Achievement and the
// achievement list.
public class AchievementTests
{
	/// <summary>
	/// Transform implements only the non-generic IEnumerable, so Cast is needed before LINQ can be
	/// used on the content panel's direct children.
	/// </summary>
	static List<Transform> Entries(Transform content)
	{
		return content.Cast<Transform>().ToList();
	}

	/// <summary>
	/// Compares entries by their own active flag, not by whether they are active in the hierarchy,
	/// so hidden entries count as hidden even while the panel is closed. Sorting makes the result
	/// independent of child order, and no shown entry gives "".
	/// </summary>
	static string Shown(Transform content)
	{
		return string.Join(",", Entries(content).Where(t => t.gameObject.activeSelf).Select(t => t.name).OrderBy(n => n));
	}

	[Fact]
	public void AchievementsPayOnceAndTheFiltersShowTheirEntries()
	{
		// Gene points stay 0 until the berry count reaches 50, then rise by 10, and stay at 10
		// after 30 more frames, so the reward is paid once.
		Game g = new Game("MainDevelopment1");
		g.Do("frames 20");
		Assert.Equal(0, RessourcesManager.genePoints);
		Game.Chef.Ressources.berryCount = 50;
		g.Do("frames 20");
		Assert.Equal(10, RessourcesManager.genePoints);
		g.Do("frames 30");
		Assert.Equal(10, RessourcesManager.genePoints);

		string printed = g.Do("button Button_Achievements\nprint AchievementImage");
		Assert.Contains("AchievementImage: active", printed);
		AchievementManager manager = Game.Chef.Achievements;
		Transform content = Game.Get<CreateScrollList>("GUIManager").contentPanel;
		// The list holds one entry per achievement.
		Assert.Equal(manager.allAchievements.Count, Entries(content).Count);
		Transform entry = content.Find("Achievement_Have50Berries");
		Assert.Equal("Have 50 berries", entry.Find("Text").GetComponent<Text>().text);
		Assert.Equal("10", entry.Find("Reward").GetComponent<Text>().text);
		// Only the berry achievement carries an active "Solved" mark.
		Assert.Equal(new[] { "Achievement_Have50Berries" }, Entries(content).Where(t => t.Find("Solved").gameObject.activeSelf).Select(t => t.name));

		// Filter names and types are paired by index, and All matches every achievement.
		string[] filters = { "breed", "have", "explore", "tutorial", "other", "survive", "all" };
		AchievementTypes[] types = { AchievementTypes.Breed, AchievementTypes.Have, AchievementTypes.Explore, AchievementTypes.Tutorial, AchievementTypes.Other, AchievementTypes.Survive, AchievementTypes.All };
		for (int i = 0; i < filters.Length; i++)
		{
			g.Do("button Button_Filter_" + filters[i]);
			// The expected value is built in the same way as Shown: "Achievement_" plus the name,
			// sorted and comma-joined.
			string expected = string.Join(",", manager.allAchievements.Where(a => types[i] == AchievementTypes.All || a.myAchievementType == types[i]).Select(a => "Achievement_" + a.myAchievementName).OrderBy(n => n));
			// A filter with no achievements would pass against an empty list, so each one is
			// required to match at least one.
			Assert.NotEqual("", expected);
			Assert.Equal(expected, Shown(content));
		}
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void EventListShowsTheNightEventsThatHappened()
	{
		Game g = new Game("MainDevelopment1");
		g.Do("frames 20");
		Transform content = Game.Get<CreateScrollListEvents>("GUIManager").contentPanel;
		// Every event already has an entry, but none is shown before a night.
		Assert.Equal(Game.Chef.Events.allEvents.Count, Entries(content).Count);
		Assert.Equal("", Shown(content));

		g.Do("button Button_EndDay\nframes 150");
		// Only events with showEventImage are expected to get a visible entry.
		List<NightEvent> tonight = Game.Chef.Events.eventsHappeningThisNight.Where(e => e.showEventImage).ToList();
		Assert.NotEmpty(tonight);
		g.Do("button Button_CloseEvents\nframes 60");
		Assert.Equal(string.Join(",", tonight.Select(e => "Event_" + e.myEventName).OrderBy(n => n)), Shown(content));
		// Find splits on "/", so this reaches the entry's Text child.
		Assert.Equal(tonight[0].myText, content.Find("Event_" + tonight[0].myEventName + "/Text").GetComponent<Text>().text);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void GeneMenuUnlocksALockedGeneWithEnoughPoints()
	{
		// The gene lists are static: start them empty as a new program does.
		GeneManager.allGenes.Clear();
		GeneManager.allUnlockedGenes.Clear();
		Game g = new Game("MainDevelopment1");
		g.Do("frames 5");
		// Gene names double as the names of their buttons in the gene menu.
		List<string> locked = GeneManager.allGenes.Where(x => !GeneManager.allUnlockedGenes.Contains(x)).Select(x => x.myGeneName.ToString()).ToList();
		// Three are needed: the first costs 0, the second tests the refusal and then the purchase
		// at 10, and the rest are bought in bulk.
		Assert.True(locked.Count >= 3);
		Assert.Contains("One gene costs 0 gene points", g.Do("button Button_GeneMenu\nprint TextGeneUnlockingCost"));

		// The first gene costs 0 points; the next costs 10 and 0 points are not enough.
		string printed = g.Do("button " + locked[0] + "\nbutton " + locked[0] + "\nbutton " + locked[1] + "\nprint TextGeneUnlockingCost");
		// Pressing a bought gene a second time does nothing, because its button is no longer
		// interactable.
		Assert.Contains(locked[0] + ": not interactable", printed);
		Assert.Contains("One gene costs 10 gene points", printed);
		Transform menu = Game.Chef.Gui.imageGeneUnlocking.transform;
		Assert.True(menu.Find(locked[0] + "/Tick").gameObject.activeSelf);
		Assert.False(menu.Find(locked[1] + "/Tick").gameObject.activeSelf);
		Assert.True(menu.Find(locked[1]).GetComponent<Button>().interactable);
		Assert.Equal(10, GeneManager.geneUnlockingCost);

		// Exactly 10 points buy the second gene, leaving 0, and the cost rises to 20: 0, 10, 20
		// per gene bought.
		RessourcesManager.genePoints = 10;
		printed = g.Do("button " + locked[1] + "\nprint TextGeneUnlockingCost");
		Assert.Contains("One gene costs 20 gene points", printed);
		Assert.Equal(0, RessourcesManager.genePoints);
		RessourcesManager.genePoints = 1000;
		foreach (string gene in locked.Skip(2))
			printed = g.Do("button " + gene + "\nprint TextGeneUnlockingCost");
		Assert.Contains("You unlocked all the genes. Awesome work!", printed);

		// After a reload the genes stay unlocked, and an unlocked gene is not sold again.
		printed = g.Do("key l\nframes 5\nbutton Button_GeneMenu\nbutton " + locked[0] + "\nprint TextGeneUnlockingCost");
		Assert.Contains("You unlocked all the genes. Awesome work!", printed);
		// After the reload the unlocked list equals both the count of GeneNames values and
		// allGenes, so no gene was added twice.
		Assert.Equal(System.Enum.GetValues(typeof(GeneNames)).Length, GeneManager.allUnlockedGenes.Count);
		Assert.Equal(GeneManager.allGenes.Count, GeneManager.allUnlockedGenes.Count);
		Assert.Equal("", g.Exceptions());
	}

	// A tutorial step whose condition already holds waits until it is its turn; a solved step joins
	// the unlocked list and marks its entry once, and the list gains no entries.
	[Fact]
	public void StepIsCheckedOnlyWhileAvailableAndSolvedOnce()
	{
		// Round 0 makes Main run the tutorial.
		GameChef.playRound = 0;
		Game g = new Game("Main");
		AchievementManager manager = Game.Chef.Achievements;
		// The scouting condition is set true before its step comes up.
		manager.animalHasScouted = true;
		g.Do("frames 20");
		Achievement scout = manager.allAchievements.First(a => a.myAchievementName == AchievementNames.TutorialScout);
		Assert.False(scout.solved);
		Assert.Equal(AchievementNames.TutorialClickAnimal, AchievementManager.currentlyActiveAchivement.myAchievementName);

		g.Do("click @Adam\nframes 5");
		// Uses the first Move task button that points at a field as the move target.
		string move = Object.FindObjectsOfType<ButtonTask>().First(b => b.myTask == AnimalTasks.Move && b.myField != null).myField.name;
		g.Do("task Move " + move + "\nframes 30");
		Assert.True(scout.solved);
		Assert.Equal(AchievementNames.TutorialFood, AchievementManager.currentlyActiveAchivement.myAchievementName);
		// The steps are unlocked in tutorial order, with scouting solved right after the move.
		Assert.Equal(new[] { AchievementNames.TutorialClickAnimal, AchievementNames.TutorialMoveAnimal, AchievementNames.TutorialScout }, manager.allUnlockedAchievements.Select(a => a.myAchievementName));
		Transform content = Game.Get<CreateScrollList>("GUIManager").contentPanel;
		Assert.Equal(manager.allAchievements.Count, Entries(content).Count);
		Assert.True(content.Find("Achievement_TutorialScout/Solved").gameObject.activeSelf);
		Assert.Equal("", g.Exceptions());
	}
}
