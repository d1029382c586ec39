/*
 * Drives births, growth, ageing, hunger and name generation through Turns.Start and end-of-day
 * steps. The tests set ages, damage and berries directly on the models, end days, and check age
 * levels and the animal list. Eve adds a named female on a given field, which gives Adam a partner
 * or a second ageing subject.
 */
using UnityEngine;
using Xunit;

public class LifeTests
{
	/// <summary>
	/// Creates an animal on the field and names it Eve, female; it is added to the scene's animals.
	/// </summary>
	static Animal Eve(Field field)
	{
		Animal eve = Game.Chef.Animals.InstantiateAnimal(field);
		eve.SetManuellProperties("Eve", Sex.female);
		return eve;
	}

	[Fact]
	public void MateThenBirthOnANestThenGrowingUpAndAgeing()
	{
		Game g = Turns.Start();
		Field nest = Game.Chef.Environment.SwitchField(Game.F(17, 15), FieldObjectType.Nest, true);
		Animal adam = Game.Get<Animal>("@Adam"), eve = Eve(nest);

		// Hovering Eve picks her as the partner before the Mate task on the nest field.
		g.Do("frames 2\nclick @Adam\nframes 2\nhover @Eve\nframes 1\ntask Mate Field_17_15\nframes 2");
		Assert.True(eve.pregnant);
		Assert.True(eve.model.transform.Find("Belly").gameObject.activeSelf);

		Turns.Calm();
		Turns.EndDay(g);
		Animal baby = eve.myBaby;
		Assert.False(eve.pregnant);
		Assert.Equal(AgeLevel.Baby, baby.myAgeLevel);
		Assert.Same(nest, baby.myField);
		// One end of day brings the birth on the nest and 1 gene point.
		Assert.Equal(1, RessourcesManager.genePoints);

		// The mother leaves the nest to the baby, which then grows up night by night.
		g.Do("click @Eve\nframes 2\ntask Move Field_17_16\nframes 2");
		foreach (AgeLevel level in new[] { AgeLevel.Child, AgeLevel.Teen, AgeLevel.Adult })
		{
			Turns.Calm();
			Turns.EndDay(g);
			Assert.Equal(level, baby.myAgeLevel);
		}
		// Four days end in this test, one for the birth and three for growing up, so Adam's age is
		// 2 + 4.
		Assert.Equal(2 + 4, adam.myAge);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void EachTaskEatsABerryAndWithoutBerriesHungerHurts()
	{
		Game g = Turns.Start();
		Animal adam = Game.Get<Animal>("@Adam");
		g.Do("click @Adam\nframes 2\ntask Move Field_17_15\nframes 2");
		Assert.Equal(19, Game.Chef.Ressources.berryCount);
		Assert.Equal(0, adam.myAgeDamage);

		Game.Chef.Ressources.berryCount = 0;
		// With no berries the move still happens, but costs 1 damage, and the count stays at 0.
		g.Do("task Move Field_16_15\nframes 2");
		Assert.Same(Game.F(16, 15), adam.myField);
		Assert.Equal(1, adam.myAgeDamage);
		Assert.Equal(0, Game.Chef.Ressources.berryCount);
	}

	// Old at max age (20), dead past it; each point of damage takes a day off.
	[Fact]
	public void AgeingBoundaries()
	{
		Game g = Turns.Start();
		Animal adam = Game.Get<Animal>("@Adam"), eve = Eve(Game.F(17, 15));
		// After one day Adam is 20 and Old, and can no longer move. Eve, at 18 with 2 damage,
		// still lives.
		adam.myAge = 19;
		eve.myAge = 17;
		eve.myAgeDamage = 2;
		Eve(Game.F(16, 16));

		Turns.Calm();
		Turns.EndDay(g);
		Assert.Equal(AgeLevel.Old, adam.myAgeLevel);
		Assert.False(adam.canMove);
		Assert.Equal(18, eve.myAge);
		Assert.Equal(3, Game.Chef.Animals.allAnimalsList.Count);

		Turns.Calm();
		Turns.EndDay(g);
		// A second day kills Adam at 21 and Eve, whose 19 plus 2 damage passes 20. Only the second
		// Eve is left.
		Assert.Single(Game.Chef.Animals.allAnimalsList);
	}

	// A new animal's name can hold every syllable of its sex, the last ones ("lur", "mi") too.
	[Fact]
	public void NamesDrawEverySyllable()
	{
		// A fixed seed makes the 200 names of each sex the same on every run; lower-casing lets a
		// capitalised first syllable match too.
		Random.InitState(1);
		string male = "", female = "";
		for (int i = 0; i < 200; i++)
		{
			male += Animal_PropertyGenerator.GenerateName(Sex.male).ToLower() + " ";
			female += Animal_PropertyGenerator.GenerateName(Sex.female).ToLower() + " ";
		}
		Assert.Contains("lur", male);
		Assert.Contains("mi", female);
	}
}
