using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Turns of a game the way a player takes them.
static class Turns
{
	// Main with the tutorial skipped (in a later round it is gone already), in the task phase of day 1.
	public static Game Start(string scene = "Main")
	{
		Game g = new Game(scene, seed: 1);
		g.Do("button Button_SkipTutorial\nframes 30");
		return g;
	}

	// End Day, then play the night, taking each event dialog with Next or Close, until the next day's
	// tasks (or game over). Hands back the dialogs seen: "Next: text" or "Close: text", one a line.
	public static string EndDay(Game g)
	{
		GameChef chef = Game.Chef;
		int day = PhasesManager.daysSurvived;
		string seen = "";
		g.Do("button Button_EndDay");
		for (int f = 0; f < 600 && !PhasesManager.gameOver && !(PhasesManager.daysSurvived > day && chef.Phases.currentPhase is PhaseTasks); f += 5)
		{
			g.Do("frames 5");
			if (!chef.Gui.imageEvents.gameObject.activeInHierarchy || PhasesManager.gameOver)
				continue;
			string button = chef.Gui.buttonShowNextEvent.gameObject.activeInHierarchy ? "Next" : "Close";
			seen += button + ": " + chef.Gui.textEvents.text + "\n";
			g.Do(button == "Next" ? "button Button_NextEvent" : "button Button_CloseEvents");
		}
		g.Do("frames 2");
		return seen;
	}

	// Sets tonight's chance of a night event (EventManager keeps them to itself).
	public static void Chance(string name, int value)
	{
		FieldInfo f = typeof(EventManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
		((Chance)f.GetValue(Game.Chef.Events)).myValue = value;
	}

	public static void Calm()
	{
		foreach (string name in new[] { "animalChance", "carnivoreChance", "rainChance", "draughtChance", "heatWaveChance", "coldWindChance", "surpriseSexChance", "sicknessChance" })
			Chance(name, 0);
	}
}

public class DayNightTests
{
	[Fact]
	public void EndDayBringsTheNightItsHunterAndEventsThenTheNextDay()
	{
		Game g = Turns.Start();
		GameChef chef = Game.Chef;
		Animal adam = Game.Get<Animal>("@Adam");
		BerryBush bush = chef.Environment.SwitchField(Game.F(17, 15), FieldObjectType.BerryBushGrass, true).GetBerryBush();
		bush.amountBerriesCollectable = 0;
		chef.Environment.MeetCarnivore(Game.F(16, 14));
		Turns.Calm();
		Turns.Chance("rainChance", 100);
		Turns.Chance("heatWaveChance", 100);

		string seen = Turns.EndDay(g);

		Assert.StartsWith("Next: A refreshing rain", seen);
		Assert.Contains("\nClose: A southern wind brings hotter climate", seen);
		Assert.Equal(25, EnvironmentManager.worldTemperatur);
		Assert.Equal(2, adam.myAgeDamage);
		Assert.Equal(bush.listAllBerries.Count, bush.amountBerriesCollectable);
		Assert.Contains("Days survived: 2", g.Do("print TextDaysSurvived"));
		Assert.Equal(AnimalState.TaskWant, adam.GetAnimalState());
		Assert.Equal("", g.Exceptions());
	}

	// A hiding place rustles at the day start while something hides in it, again for a later hider.
	[Fact]
	public void HidingPlaceRustlesForEachHider()
	{
		Game g = Turns.Start();
		Field field = Game.F(18, 15);
		float y = field.transform.position.y;
		for (int i = 0; i < 2; i++)
		{
			field.GetHidingPlace().eventSomethingHidding = true;
			Turns.Calm();
			Turns.EndDay(g);
			Assert.NotEqual(y, field.transform.position.y);
			// The hider leaves; the rustle ends, and after its wait the coroutine.
			field.GetHidingPlace().eventSomethingHidding = false;
			g.Do("seconds 11");
			Assert.Equal(y, field.transform.position.y);
		}
	}

	// No regrowth after a drought, one berry after a plain night.
	[Fact]
	public void BushesRegrowByTheNightsWeather()
	{
		Game g = Turns.Start();
		BerryBush bush = Game.Chef.Environment.SwitchField(Game.F(17, 15), FieldObjectType.BerryBushGrass, true).GetBerryBush();
		bush.amountBerriesCollectable = 0;
		Turns.Calm();
		Turns.Chance("draughtChance", 100);
		Assert.StartsWith("Close: A drought", Turns.EndDay(g));
		Assert.Equal(0, bush.amountBerriesCollectable);

		Turns.Calm();
		Assert.Equal("", Turns.EndDay(g));
		Assert.Equal(1, bush.amountBerriesCollectable);
		Assert.Equal(3, PhasesManager.daysSurvived);
	}
}
