/*
 * Loads the developer scene, which has no tutorial, and drives Adam through selection and field
 * tasks by clicks, pointer hovers and "task" commands. The assertions then read back his field,
 * berries, damage and the field lists of the environment. Each test starts from Start, which runs
 * 30 frames first and looks Adam up by his "@Adam" name. Hover text is read from TextFieldInfo
 * between a "pointer" onto a button and a bare "pointer" that leaves it. Berry counts are traced
 * from the starting 20.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Selecting an animal and its tasks on the fields around it, in the developer scene
// (no tutorial). Adam starts on Field_16_15 (odd row); Field_17_15 is an explored neighbour and
// Field_18_15 a covered field beyond it.
public class FieldTaskTests
{
	/// <summary>
	/// Names of fields that have an active task button, deduplicated and sorted so they can be
	/// compared with a sorted neighbour list.
	/// </summary>
	static string[] FieldsWithButtons()
	{
		return Object.FindObjectsOfType<ButtonTask>().Where(b => b.myField != null && b.gameObject.activeInHierarchy)
			.Select(b => b.myField.name).Distinct().OrderBy(n => n).ToArray();
	}

	static Game Start(out Animal adam)
	{
		Game g = new Game("MainDevelopment1");
		g.Do("frames 30");
		adam = Game.Get<Animal>("@Adam");
		return g;
	}

	[Fact]
	public void SelectAnimal()
	{
		Game g = Start(out Animal adam);
		string shown = g.Do("click @Adam\nframes 2\nprint AnimalName\nprint AnimalMovement\nprint ImmunityLetter1");
		Assert.Same(adam, AnimalManager.animalInHand);
		Assert.True(adam.lightSelected.enabled);
		Assert.Contains("AnimalName: active \"Adam\"", shown);
		Assert.Contains("AnimalMovement: active \"5\"", shown);
		Assert.Contains("ImmunityLetter1: active \"Y\"", shown);
		Assert.Equal("SexMale", Game.Get<UnityEngine.UI.Image>("AnimalSex").sprite.name);
		string[] around = Game.Chef.Environment.GetDirectFieldNeighbours(Game.F(16, 15)).Select(f => f.name).OrderBy(n => n).ToArray();
		// Selecting Adam shows task buttons on exactly his direct neighbours.
		Assert.Equal(around, FieldsWithButtons());

		// A second click deselects him: the selection light goes off and no field keeps a button.
		g.Do("click @Adam\nframes 2");
		Assert.Null(AnimalManager.animalInHand);
		Assert.False(adam.lightSelected.enabled);
		Assert.Empty(FieldsWithButtons());

		// The next animal shown keeps no damage mark of the one before; without strength, no Attack icon.
		adam.myAgeDamage = 2;
		// Adam is selected and deselected with 2 damage, then a wild animal with no strength is
		// selected. Its Attack ability must be inactive, and its first age mark must be grey.
		g.Do("click @Adam\nframes 2\nclick @Adam\nframes 2");
		Game.Chef.Animals.MeetWildAnimal(Game.F(17, 15));
		Animal wild = Game.F(17, 15).animalOnMe;
		wild.valueStrength = 0;
		Assert.Contains("Ability_Attack: inactive", g.Do("click @" + wild.myName + "\nframes 2\nprint Ability_Attack"));
		Assert.Equal(Color.grey, Game.Get<MeshRenderer>("Age_0").material.color);
		g.Do("click @" + wild.myName + "\nframes 2");

		// A baby cannot be selected: clicking it leaves no animal in hand.
		adam.myAgeLevel = AgeLevel.Baby;
		g.Do("click @Adam\nframes 2");
		Assert.Null(AnimalManager.animalInHand);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void MoveMakesNearbyMoleHide()
	{
		Game g = Start(out Animal adam);
		Game.Chef.Environment.SwitchField(Game.F(18, 15), FieldObjectType.RabbitBurrow, true);
		g.Do("frames 2");
		Prey_Rabbit mole = Game.Chef.Environment.allMoles.Single();
		// The mole watches Field_17_15, the field Adam moves onto.
		mole.mySightField = Game.F(17, 15);
		Assert.NotNull(Game.F(18, 15).preyOnMe);

		g.Do("click @Adam\nframes 2\ntask Move Field_17_15\nframes 40");
		Assert.Same(Game.F(17, 15), adam.myField);
		Assert.Same(adam, Game.F(17, 15).animalOnMe);
		Assert.Null(Game.F(16, 15).animalOnMe);
		Assert.Equal(1, adam.tasksPerformedToday);
		// One task has been performed, so 20 berries less 1 leaves 19, and the watched mole has
		// hidden from its burrow field.
		Assert.Equal(19, Game.Chef.Ressources.berryCount);
		Assert.True(mole.hidding && mole.isCautious);
		Assert.Null(Game.F(18, 15).preyOnMe);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void ExploreUncoversFieldAndMeetsHiddenAnimal()
	{
		Game g = Start(out Animal adam);
		g.Do("click @Adam\nframes 2\ntask Move Field_17_15\nframes 5");
		// The first explore button the pointer reaches: set a wild animal hiding there, as a night event does.
		ButtonTask button = Program.Find("Button_Task_Explore(Clone)").GetComponent<ButtonTask>();
		Field field = button.myField;
		HidingPlace hider = field.GetHidingPlace();
		// Both flags are set, and with hearing 2 the hover text announces the hidden animal.
		hider.eventSomethingHidding = hider.wildAnimalHidding = true;
		adam.valueHearing = 2;
		Assert.Contains("\"Sounds like a new friend!\"", g.Do("pointer " + button.name + "\nframes 1\nprint TextFieldInfo\npointer\nframes 1"));
		// Explored fields are counted before exploring so the count can be compared afterwards.
		int explored = Game.Chef.Environment.allExploredFields.Distinct().Count();

		g.Do("task Explore " + field.name + "\nframes 5");
		Assert.False(field.IsUnexplored());
		Assert.Null(field.GetHidingPlace());
		Assert.Equal(FieldObjectType.none, field.futureFieldObjectType);
		Assert.True(field.fieldObjects.Count <= 1);
		// Exploring adds one explored field and removes the hiding place and the pending object
		// draw. The fog is then cleared on that field and on all its neighbours.
		Assert.Equal(explored + 1, Game.Chef.Environment.allExploredFields.Count);
		Assert.Equal(1, Game.Chef.Environment.exploredGrasFieldCount);
		foreach (Field f in Game.Chef.Environment.GetDirectFieldNeighbours(field).Append(field))
			Assert.False(f.GetPrimaryFogOfWar().GetComponentInChildren<EllipsoidParticleEmitter>().emit);
		// The hidden animal joins as the second animal, standing on the explored field.
		Assert.Equal(2, Game.Chef.Animals.allAnimalsList.Count);
		Assert.Same(field, Game.Chef.Animals.allAnimalsList[1].myField);
		Assert.Same(Game.Chef.Animals.allAnimalsList[1], field.animalOnMe);

		// The next covered field: a berry bush drawn for it is smelt.
		button = Program.Find("Button_Task_Explore(Clone)").GetComponent<ButtonTask>();
		button.myField.futureFieldObjectType = FieldObjectType.BerryBushGrass;
		adam.valueSmelling = 2;
		// With smelling 2, a berry bush drawn for the field is announced on hover.
		Assert.Contains("\"Smells like food!\"", g.Do("pointer " + button.name + "\nframes 1\nprint TextFieldInfo\npointer\nframes 1"));
		// One drawn empty stays empty however often it is hovered, and when it is explored.
		button.myField.futureFieldObjectType = FieldObjectType.None;
		string hover = "pointer " + button.name + "\nframes 1\npointer\nframes 1\n";
		// The field is hovered three times and then explored; a field drawn None must still end
		// with no objects.
		g.Do(hover + hover + hover + "task Explore " + button.myField.name + "\nframes 5");
		Assert.Empty(button.myField.fieldObjects);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void CollectBerriesAndCactus()
	{
		Game g = Start(out Animal adam);
		BerryBush bush = Game.Chef.Environment.SwitchField(Game.F(17, 15), FieldObjectType.BerryBushGrass, true).GetBerryBush();
		Game.F(15, 15).floorType = FieldFloorType.Savanna;
		Cactus cactus = (Cactus)Game.Chef.Environment.SwitchField(Game.F(15, 15), FieldObjectType.Cactus, true).GetBerryBush();
		g.Do("frames 2");
		// The expected harvest is capped by what the bush holds: with collecting 2 and 5 berries
		// left, 2 are taken.
		int left = bush.amountBerriesCollectable, taken = Mathf.Min(adam.valueCollecting, left);

		g.Do("click @Adam\nframes 2\ntask CollectFood Field_17_15\nframes 60");
		// The berry count rises by exactly the berries taken, and each collected berry on the bush
		// turns black.
		Assert.Equal(20 + taken, Game.Chef.Ressources.berryCount);
		Assert.Equal(left - taken, bush.amountBerriesCollectable);
		Assert.Equal(taken, bush.listAllBerries.Count(b => b.GetComponent<Renderer>().material.color == Color.black));
		Assert.Equal(0, adam.myAgeDamage);

		g.Do("task CollectFood Field_15_15\nframes 60");
		// Collecting from the cactus costs 1 damage and leaves fewer collectable berries than it
		// has.
		Assert.Equal(1, adam.myAgeDamage);
		Assert.True(cactus.amountBerriesCollectable < cactus.listAllBerries.Count);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void DigUpBerries()
	{
		Game g = Start(out Animal adam);
		adam.valueDigging = 3;
		g.Do("click @Adam\nframes 2\ntask DigUpFood Field_17_15\nframes 90");
		Assert.True(Game.F(17, 15).HasObjectOfType(FieldObjectType.DugUp));
		Assert.Contains(Game.F(17, 15), Game.Chef.Environment.allDugUpFields);
		// Starting 20, plus the 3 of valueDigging, less 1, gives 22; the field is marked dug up.
		Assert.Equal(20 + 3 - 1, Game.Chef.Ressources.berryCount);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void HuntMole()
	{
		Game g = Start(out Animal adam);
		Game.Chef.Environment.SwitchField(Game.F(17, 15), FieldObjectType.RabbitBurrow, true);
		g.Do("frames 2");
		Prey_Rabbit mole = Game.Chef.Environment.allMoles.Single();
		// The mole watches Field_15_15, so Adam's moves onto and off that field decide whether it
		// hides.
		mole.mySightField = Game.F(15, 15);
		adam.valueStrength = 2;

		// Adam steps on the watched field: the mole hides; he leaves: it peeks; one more move: it comes out.
		g.Do("click @Adam\nframes 2\ntask Move Field_15_15\nframes 30");
		Assert.True(mole.hidding && mole.isCautious);
		Assert.Null(Game.F(17, 15).preyOnMe);
		g.Do("task Move Field_16_15\nframes 30");
		// After Adam leaves the watched field, the mole stays hidden but is no longer cautious.
		Assert.True(mole.hidding && !mole.isCautious);
		Assert.Null(Game.F(17, 15).preyOnMe);
		// The day's task count is reset before the third move.
		adam.tasksPerformedToday = 0;
		g.Do("task Move Field_17_14\nframes 30");
		Assert.False(mole.hidding);
		Assert.Same(mole.gameObject, Game.F(17, 15).preyOnMe);

		int berries = Game.Chef.Ressources.berryCount;
		g.Do("task AttackPrey Field_17_15\nframes 90");
		Assert.False(mole.gameObject.activeSelf);
		Assert.Equal(1, Game.Chef.Animals.defeatedMolesCount);
		// A defeated mole yields 5 berries, less 1 for the task.
		Assert.Equal(berries + 5 - 1, Game.Chef.Ressources.berryCount);

		// The mole stays gone while the day ends three times. Each round ends the day, waits 300
		// frames, closes the events and waits 100 more. After the fourth end of day, counting from
		// day 2 to 5, it is back on its burrow field.
		for (int day = 2; day <= 5; day++)
		{
			Assert.False(mole.gameObject.activeSelf);
			g.Do("button Button_EndDay\nframes 300\nbutton Button_CloseEvents\nframes 100");
			Assert.Equal(day, PhasesManager.daysSurvived);
		}
		Assert.True(mole.gameObject.activeSelf);
		Assert.Same(mole.gameObject, Game.F(17, 15).preyOnMe);
		Assert.Equal("", g.Exceptions());
	}
}
