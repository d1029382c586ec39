/*
 * Sets up fights with Turns.Start and the environment's SwitchField and MeetCarnivore. It then
 * runs the attack tasks through Game.Do and checks damage, removal, rewards and the berry count.
 * Both tests trace berries from the starting 20, with one berry less for each task.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FightTests
{
	[Fact]
	public void AttackPredatorDealsStrengthAndKillsAtItsLifePoints()
	{
		Game g = Turns.Start();
		GameChef chef = Game.Chef;
		// A bush under the carnivore: the attack is one of the options behind More.
		chef.Environment.SwitchField(Game.F(17, 15), FieldObjectType.BerryBushGrass, true);
		// The carnivore stands on the field that now holds a bush.
		chef.Environment.MeetCarnivore(Game.F(17, 15));
		Carnivore carnivore = chef.Animals.allCarnivoresList[0];
		Game.Get<Animal>("@Adam").valueStrength = 8;

		g.Do("click @Adam\nframes 2\ntask AttackPredator Field_17_15\nframes 2");
		// A hit deals the attacker's strength as damage: one attack of 8 leaves the carnivore
		// alive with 8 damage.
		Assert.Equal(8, carnivore.myAgeDamage);
		Assert.Single(chef.Animals.allCarnivoresList);

		g.Do("task AttackPredator Field_17_15\nframes 2");
		// A second hit brings the damage to 16, which passes the 15 life points the hover text
		// reports for a carnivore, so it is removed.
		Assert.Empty(chef.Animals.allCarnivoresList);
		Assert.False(Game.F(17, 15).HasCarnivoreOnIt());
		Assert.Equal(1, chef.Animals.defeatedPredatorsCount);
		// Two tasks cost 2 berries and the kill yields 10: 20 - 2 + 10 = 28.
		Assert.Equal(20 - 2 + 10, chef.Ressources.berryCount);
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void AttackEnvironmentDestroysBushAndCactusHurts()
	{
		Game g = Turns.Start();
		GameChef chef = Game.Chef;
		Animal adam = Game.Get<Animal>("@Adam");
		Field bush = chef.Environment.SwitchField(Game.F(17, 15), FieldObjectType.BerryBushGrass, true);
		Field cactus = Game.F(15, 15);
		cactus.floorType = FieldFloorType.Savanna;
		chef.Environment.SwitchField(cactus, FieldObjectType.Cactus, true);
		// At strength 2 no attack on the bush is offered, at 3 it is, behind More; either way no
		// button is left behind.
		foreach (int strength in new[] { 2, 3 })
		{
			adam.valueStrength = strength;
			// At each strength Adam is selected and deselected. No task button may be left at the
			// root of the scene.
			g.Do("click @Adam\nframes 2\nclick @Adam\nframes 2");
			Assert.DoesNotContain(Program.SceneObjects(), o => o.GetComponent<ButtonTask>() != null && o.transform.parent == null);
		}

		g.Do("click @Adam\nframes 2\ntask AttackEnvironment Field_17_15\nframes 2");
		Assert.Null(bush.GetBerryBush());
		Assert.True(bush.HasObjectOfType(FieldObjectType.DugUp));
		Assert.Contains(bush, chef.Environment.allDugUpFields);
		// Destroying the bush leaves the field dug up and yields 5 berries, less 1 for the task,
		// without hurting Adam.
		Assert.Equal(20 - 1 + 5, chef.Ressources.berryCount);
		Assert.Equal(0, adam.myAgeDamage);

		g.Do("task AttackEnvironment Field_15_15\nframes 2");
		Assert.True(cactus.HasObjectOfType(FieldObjectType.DugUp));
		// Destroying the cactus also leaves the field dug up, but costs Adam 1 damage.
		Assert.Equal(1, adam.myAgeDamage);
		Assert.Equal("", g.Exceptions());
	}
}
