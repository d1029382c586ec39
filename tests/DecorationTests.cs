/*
 * Runs the main scene for two frames and checks the look of the map: each floor tile's colour
 * comes from its floor type's list and its turn is a multiple of 60 degrees, fog sits only over
 * unexplored fields, and the corner-pinned wobble mesh moves. It also checks the waiter's delayed
 * message and the half-screen layout width. A second test runs the splash scene and follows its
 * stamps from creation to removal. Every check reads live scene objects through the Game helper's
 * lookups after Game.Do has advanced frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DecorationTests
{
	/// <summary>
	/// True when the angle is within 0.01 of a whole multiple of 60: 120 gives 2.0 and passes,
	/// while 90 gives 1.5, which rounds to 2, leaves 0.5 and fails.
	/// </summary>
	static bool Sixties(float angle)
	{
		return Mathf.Abs(angle / 60 - System.MathF.Round(angle / 60)) < 0.01f;
	}

	// Floors turned and coloured at random by biome, the rock turned, fog over the unexplored
	// map, the clouds, the wobbling mesh over the map's corners, the waiter and the half-screen element.
	[Fact]
	public void DecorationShows()
	{
		var g = new Game("Main", seed: 1);
		g.Do("frames 2");
		ColorVariation[] floors = Object.FindObjectsOfType<ColorVariation>();
		Assert.True(floors.Length > 100);
		foreach (ColorVariation f in floors)
		{
			// Gras picks the grass list and Savanna the desert list; every other floor type falls
			// through to the tundra list.
			List<Color> colors = f.myField.floorType == FieldFloorType.Gras ? f.fieldColorsGrass : f.myField.floorType == FieldFloorType.Savanna ? f.fieldColorsDesert : f.fieldColorsTundra;
			Assert.Contains(f.myRenderer.material.color, colors);
			Assert.True(Sixties(f.transform.eulerAngles.y));
		}
		// More than three distinct colours and, below, more than three distinct angles show that
		// the choice varies from tile to tile.
		Assert.True(floors.Select(f => f.myRenderer.material.color).Distinct().Count() > 3);
		// Rounding to whole degrees first makes tiny float differences such as 59.9999 and 60
		// count as one angle.
		Assert.True(floors.Select(f => System.MathF.Round(f.transform.eulerAngles.y)).Distinct().Count() > 3);
		Assert.True(Sixties(Game.Get<Transform>("RockModel").eulerAngles.y));

		EnvironmentManager env = Game.Chef.Environment;
		int fogged = 0;
		foreach (Field f in env.allFields)
		{
			bool emits = f.transform.Find(Field.FOG_OF_WAR_PRIMARY_NAME).GetComponentInChildren<EllipsoidParticleEmitter>().emit;
			Assert.False(emits && env.allExploredFields.Contains(f), "fog over explored " + f.name);
			fogged += emits ? 1 : 0;
		}
		// Fog must cover more than half of all fields.
		Assert.True(fogged > env.allFields.Count / 2);
		// Carriage returns are removed so the expected text matches on any line-ending convention.
		Assert.Equal("Cloud0: active\n", g.Do("print Cloud0").Replace("\r", ""));

		Mesh mesh = Game.Get<MeshFilter>("WobbleMesh").mesh;
		Vector2 corner = env.CalculateActualFieldPosByGridValues(EnvironmentManager.fieldWidth - 1, EnvironmentManager.fieldHeight - 1);
		// Vertex 2 of the wobble mesh must sit on the world x and z of the far corner field.
		Assert.Equal(new Vector2(corner.x, corner.y), new Vector2(mesh.vertices[2].x, mesh.vertices[2].z));
		Assert.Equal(4, Game.Get<SkinnedMeshRenderer>("WobbleMesh").bones.Length);
		Assert.Equal(2, mesh.boneWeights[2].boneIndex0);
		float y = mesh.vertices[0].y;
		g.Do("frames 5");
		// Five frames must change the height of vertex 0, and no vertex may rise or sink more than
		// 0.3.
		Assert.NotEqual(y, mesh.vertices[0].y);
		Assert.True(mesh.vertices.All(v => Mathf.Abs(v.y) <= 0.3f));

		Game.Get<Waiter>("Waiter").StartWaiting(0.5f);
		g.Do("frames 10");
		// After 10 frames the 0.5 s wait has not ended; after 6 more it has, and its message is
		// written to the error stream.
		Assert.DoesNotContain("DOONE WAITING!", g.errors.ToString());
		g.Do("frames 6");
		Assert.Contains("DOONE WAITING!", g.errors.ToString());
		Assert.Equal(Screen.width / 2, Game.Get<LayoutElement>("WideElement").minWidth);
		Assert.Equal("", g.Exceptions());
	}

	// Particles beyond the emitter's energy leave a splash stamp each, once, gone after 0.5 s.
	[Fact]
	public void SplashStamps()
	{
		var g = new Game("Splash");
		// After one frame there are two stamps, at x = -1 and x = 1, while the emitter holds one
		// particle.
		Assert.Equal("Splash(Clone) - (-1, 0, 0)\nSplash(Clone) - (1, 0, 0)\n", g.Do("frames 1\nlist MeshRenderer").Replace("\r", ""));
		Assert.Equal(1, Game.Get<ParticleEmitter>("Emitter").particleCount);
		// Output ends with a newline, so the split yields one more piece than there are lines; two
		// lines means no new stamps have appeared.
		Assert.Equal(2, g.Do("frames 13\nlist MeshRenderer").Split('\n').Length - 1);
		Assert.Equal("", g.Do("frames 3\nlist MeshRenderer"));
		Assert.Equal("", g.Exceptions());
	}
}
