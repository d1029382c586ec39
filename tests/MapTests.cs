/*
 * Checks a new game and the map rules of EnvironmentManager. It covers biome floors and cover
 * objects, the explored start area, and object draws by biome weight. It also covers neighbours on
 * even and odd rows and at edges, neighbour rings by radius, path search around covered fields and
 * carnivores, and how SwitchField keeps the field lists in step. Most tests load the developer
 * scene, fetch Game.Chef.Environment, and compare sorted field names from Names. Game.F(x, y)
 * reads one field from the field map and returns null off the map.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A new game, the object draws, and the map rules of EnvironmentManager that the game rests on.
public class MapTests
{
	/// <summary>
	/// Distinct, sorted names, so lists are compared regardless of order or duplicates.
	/// </summary>
	static string[] Names(IEnumerable<Field> fields)
	{
		return fields.Select(f => f.name).Distinct().OrderBy(n => n).ToArray();
	}

	static bool Fog(Field f)
	{
		return f.GetPrimaryFogOfWar().GetComponentInChildren<EllipsoidParticleEmitter>().emit;
	}

	[Fact]
	public void NewGame()
	{
		// Round 1 (an earlier test may have lost a round): the tutorial.
		GameChef.playRound = 0;
		Game g = new Game("Main");
		string shown = g.Do("frames 30\nprint TutorialCanvas\nprint NormalCanvas\nprint TextCurrentAchievement");
		EnvironmentManager env = Game.Chef.Environment;
		Animal adam = Game.Get<Animal>("@Adam");
		List<Field> startArea = env.GetDirectFieldNeighbours(env.startField);
		startArea.Add(env.startField);
		// Maps each biome to the object that covers an unexplored field there, and below, to its
		// floor type.
		Dictionary<BiomeType, FieldObjectType> hidder = new Dictionary<BiomeType, FieldObjectType> {
			{ BiomeType.Grass, FieldObjectType.HighGrass }, { BiomeType.Desert, FieldObjectType.LowGrass }, { BiomeType.Tundra, FieldObjectType.Snow } };
		Dictionary<BiomeType, FieldFloorType> floor = new Dictionary<BiomeType, FieldFloorType> {
			{ BiomeType.Grass, FieldFloorType.Gras }, { BiomeType.Desert, FieldFloorType.Savanna }, { BiomeType.Tundra, FieldFloorType.Tundra } };

		Assert.Equal(3, env.allFields.Select(f => f.biome.type).Distinct().Count());
		foreach (Field f in env.allFields)
		{
			Assert.Equal(floor[f.biome.type], f.floorType);
			// The start field and its neighbours are bare and unfogged; every other field holds
			// exactly its biome's cover and is unexplored.
			if (startArea.Contains(f))
			{
				Assert.Empty(f.fieldObjects);
				Assert.False(Fog(f));
			}
			else
			{
				Assert.Equal(hidder[f.biome.type], f.fieldObjects.Single().objectType);
				Assert.True(f.IsUnexplored());
				// Fog is required only on fields that touch none of the start area; fields on its
				// rim may be clear.
				if (!f.GetCurrentFieldNeighbors().Any(startArea.Contains))
					Assert.True(Fog(f));
			}
		}
		Assert.Equal(Names(startArea), Names(env.allExploredFields));
		Assert.Same(adam, env.startField.animalOnMe);
		Assert.Same(env.startField, adam.myField);
		Assert.Same(adam, Game.Chef.Animals.startAnimal);
		Assert.NotEmpty(GeneManager.allGenes);
		Assert.Equal(GeneNames.EyesNormal, adam.myGeneArray[0, 0].myGeneName);
		Assert.Equal(20, Game.Chef.Ressources.berryCount);
		Assert.Same(Game.Chef.Phases.phasesDict["TasksPhase"], Game.Chef.Phases.currentPhase);
		Assert.Contains("TutorialCanvas: active", shown);
		Assert.Contains("NormalCanvas: inactive", shown);
		Assert.Contains("TextCurrentAchievement: active \"Click on your animal to display all available actions\"", shown);
		Assert.Equal("", g.Exceptions());

		// The developer scene skips the tutorial and shows the normal canvas.
		g = new Game("MainDevelopment1");
		shown = g.Do("frames 30\nprint TutorialCanvas\nprint NormalCanvas");
		Assert.Contains("TutorialCanvas: inactive", shown);
		Assert.Contains("NormalCanvas: active", shown);
		Assert.Equal("", g.Exceptions());
	}

	// Exploring every field (cheat m) draws each one's object by its biome's weights.
	[Fact]
	public void ExploredFieldsFollowBiomeWeights()
	{
		Game g = new Game("MainDevelopment1");
		EnvironmentManager env = Game.Chef.Environment;
		// The covered fields are copied before key m explores them all, so their draws can be read
		// afterwards.
		List<Field> covered = new List<Field>(env.allUnexploredFields);
		g.Do("frames 5\nkey m\nframes 2");
		Assert.Empty(env.allUnexploredFields);
		FieldObjectType[] common = { FieldObjectType.None, FieldObjectType.Nest, FieldObjectType.RabbitBurrow, FieldObjectType.Stone };
		Dictionary<BiomeType, FieldObjectType[]> allowed = new Dictionary<BiomeType, FieldObjectType[]> {
			{ BiomeType.Grass, common.Append(FieldObjectType.BerryBushGrass).ToArray() },
			{ BiomeType.Desert, common.Append(FieldObjectType.BerryBushDesert).Append(FieldObjectType.Cactus).ToArray() },
			{ BiomeType.Tundra, common.Append(FieldObjectType.BerryBushTundra).Append(FieldObjectType.TreeFir).ToArray() } };
		foreach (BiomeType biome in allowed.Keys)
		{
			List<FieldObjectType> drawn = covered.Where(f => f.biome.type == biome).Select(f => f.getFieldObjectType()).ToList();
			// Checking the difference both ways makes the drawn types equal the allowed set:
			// nothing extra, and nothing missing.
			Assert.Empty(drawn.Except(allowed[biome]));
			Assert.Empty(allowed[biome].Except(drawn));
			// Empty is drawn with weight 100 of 202 (grass), 70 of 110 (desert), 50 of 127 (tundra).
			double none = drawn.Count(t => t == FieldObjectType.None) / (double)drawn.Count;
			double expected = biome == BiomeType.Grass ? 100 / 202.0 : biome == BiomeType.Desert ? 70 / 110.0 : 50 / 127.0;
			// The share of empty fields must fall within 0.12 of its weight: for grass, 100/202 ≈
			// 0.495 allows 0.375 to 0.615.
			Assert.InRange(none, expected - 0.12, expected + 0.12);
		}
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void NeighboursOnEvenOddRowsAndEdges()
	{
		new Game("MainDevelopment1");
		EnvironmentManager env = Game.Chef.Environment;
		// On even row 4, the upper and lower neighbours are x 3 and 4. On odd row 3 they are x 4
		// and 5, so odd rows sit half a field to the right.
		Assert.Equal(new[] { "Field_3_3", "Field_3_4", "Field_3_5", "Field_4_3", "Field_4_5", "Field_5_4" }, Names(env.GetDirectFieldNeighbours(Game.F(4, 4))));
		Assert.Equal(new[] { "Field_3_3", "Field_4_2", "Field_4_4", "Field_5_2", "Field_5_3", "Field_5_4" }, Names(env.GetDirectFieldNeighbours(Game.F(4, 3))));
		Assert.Equal(new[] { "Field_0_1", "Field_1_0" }, Names(env.GetDirectFieldNeighbours(Game.F(0, 0))));
		int w = EnvironmentManager.fieldWidth - 1, h = EnvironmentManager.fieldHeight - 1;
		// The last corner has two neighbours, plus a third below-left when its row h is even.
		Assert.Equal(Names(new[] { Game.F(w - 1, h), Game.F(w, h - 1) }.Concat(h % 2 == 0 ? new[] { Game.F(w - 1, h - 1) } : new Field[0])), Names(env.GetDirectFieldNeighbours(Game.F(w, h))));
		Assert.Null(Game.F(w + 1, 0));
		Assert.Null(Game.F(0, -1));
		// Every neighbour lies one field apart in the world, and the fields know their neighbours.
		foreach (Field f in env.allFields)
		{
			List<Field> around = env.GetDirectFieldNeighbours(f);
			Assert.Equal(Names(around), Names(f.GetCurrentFieldNeighbors()));
			foreach (Field n in around)
				Assert.InRange(Vector2.Distance(new Vector2(f.transform.position.x, f.transform.position.z), new Vector2(n.transform.position.x, n.transform.position.z)), 0.9f, 1.05f);
		}
	}

	[Fact]
	public void FieldNeighboursWithinRadius()
	{
		new Game("MainDevelopment1");
		EnvironmentManager env = Game.Chef.Environment;
		Field start = env.startField;
		// Radius 0 gives the direct neighbours; larger radii return full hex rings without the
		// centre.
		Assert.Equal(Names(env.GetDirectFieldNeighbours(start)), Names(env.GetFieldNeighbours(start, 0, false)));
		List<Field> two = env.GetFieldNeighbours(start, 1, false);
		// Radius 1 adds the second ring: 6 + 12 = 18. Radius 2 adds a third: 6 + 12 + 18 = 36.
		Assert.Equal(18, two.Count);
		Assert.DoesNotContain(start, two);
		Assert.Contains(Game.F(18, 15), two);
		Assert.Equal(36, env.GetFieldNeighbours(start, 2, false).Count);
		// Covered fields are not walkable: the spread stops at the explored start area.
		Assert.Equal(Names(env.GetDirectFieldNeighbours(start)), Names(env.GetFieldNeighbours(start, 3, true)));
	}

	[Fact]
	public void PathSearch()
	{
		Game g = new Game("MainDevelopment1");
		EnvironmentManager env = Game.Chef.Environment;
		Animal adam = Game.Get<Animal>("@Adam");
		// A path lists the start field too, so three steps east from Field_16_15 give four fields,
		// and a range of 2 is too short.
		List<Field> path = env.StartAStar(Game.F(19, 15), 5, false, false, adam);
		Assert.Equal(new[] { Game.F(16, 15), Game.F(17, 15), Game.F(18, 15), Game.F(19, 15) }, path);
		Assert.Null(env.StartAStar(Game.F(19, 15), 2, false, false, adam));
		// Covered fields are skipped when not walkable: the way leads around them.
		Assert.Null(env.StartAStar(Game.F(19, 15), 5, true, false, adam));
		Assert.Equal(3, env.StartAStar(Game.F(18, 14), 5, true, false, adam).Count);

		env.MeetCarnivore(Game.F(17, 15));
		// With the fourth argument false, a carnivore on Field_17_15 does not change the path.
		// With it true, the path bends around that field, takes four fields, and needs more than
		// range 2.
		Assert.Equal(3, env.StartAStar(Game.F(18, 15), 5, false, false, adam).Count);
		path = env.StartAStar(Game.F(18, 15), 5, false, true, adam);
		Assert.Equal(4, path.Count);
		Assert.DoesNotContain(Game.F(17, 15), path);
		for (int i = 1; i < path.Count; i++)
			Assert.Contains(path[i - 1], env.GetDirectFieldNeighbours(path[i]));
		Assert.Null(env.StartAStar(Game.F(18, 15), 2, false, true, adam));
		Assert.Equal("", g.Exceptions());
	}

	[Fact]
	public void SwitchFieldKeepsListsCurrent()
	{
		Game g = new Game("MainDevelopment1");
		EnvironmentManager env = Game.Chef.Environment;
		g.Do("frames 2");
		Field field = Game.F(18, 15);
		// Field_18_15 is on the territory border, and Field_19_15 beyond it is not.
		Assert.Contains(field, env.allTerritoryBorderFields);
		Assert.DoesNotContain(Game.F(19, 15), env.allTerritoryBorderFields);
		field.futureFieldObjectType = FieldObjectType.Stone;
		// Passing false places the field's pending object, here Stone, instead of the given type.
		// It parents the object to the field, clears the pending type, marks the field explored,
		// and pushes the border out to Field_19_15.
		Assert.Same(field, env.SwitchField(field, FieldObjectType.None, false));
		Assert.Equal(FieldObjectType.Stone, field.fieldObjects.Single().objectType);
		Assert.Same(field, field.fieldObjects[0].field);
		Assert.Same(field.transform, field.fieldObjects[0].transform.parent);
		Assert.Equal(FieldObjectType.none, field.futureFieldObjectType);
		Assert.Contains(field, env.allExploredFields);
		Assert.DoesNotContain(field, env.allUnexploredFields);
		Assert.DoesNotContain(field, env.allTerritoryBorderFields);
		Assert.Contains(Game.F(19, 15), env.allTerritoryBorderFields);

		env.SwitchField(field, FieldObjectType.DugUp, true);
		Assert.Contains(field, env.allDugUpFields);
		// Switching the dug-up field to None removes its object and drops it from the dug-up list.
		env.SwitchField(field, FieldObjectType.None, true);
		Assert.Empty(field.fieldObjects);
		Assert.DoesNotContain(field, env.allDugUpFields);
		// Animals and fog under a field stay.
		env.SwitchField(env.startField, FieldObjectType.Stone, true);
		g.Do("frames 2");
		Assert.Same(env.startField.transform, Game.Get<Animal>("@Adam").transform.parent);
		Assert.NotNull(env.startField.GetPrimaryFogOfWar());
		Assert.Empty(field.GetComponentsInChildren<FieldObject>());
		Assert.Equal("", g.Exceptions());
	}
}
