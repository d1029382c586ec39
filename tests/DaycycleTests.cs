using UnityEngine;
using Xunit;

public class DaycycleTests
{
	static float DiskAngle()
	{
		return Game.Get<Transform>("Disk").eulerAngles.z;
	}

	static void Near(Color expected, Color actual)
	{
		Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) < 0.1f, expected + " != " + actual);
	}

	// End Day brings dawn light, then the sunset to blue, night music, a disk turn; after the
	// night's events the sun rises back to the day's light and music. The sun runs on its arc.
	[Fact]
	public void DuskNightAndSunrise()
	{
		var g = new Game("Main", seed: 1);
		g.Do("frames 61\nbutton Button_SkipTutorial");
		LightManager lights = Game.Get<LightManager>("LightManager");
		SoundManager sound = Game.Get<SoundManager>("SoundManager");
		Near(lights.startAmbientColor, RenderSettings.ambientLight);
		Assert.Equal(90, DiskAngle(), 1);
		g.Do("button Button_EndDay\nframes 17");
		Near(lights.dawnAmbientColor, RenderSettings.ambientLight);
		Assert.Equal(new[] { 0f, 1f }, new[] { sound.musicDay.volume, sound.musicNight.volume });
		g.Do("frames 45");
		Near(Color.blue, RenderSettings.ambientLight);
		g.Do("frames 31");
		Assert.Equal(180, DiskAngle(), 1);
		g.Do("button Button_CloseEvents\nframes 61");
		Near(lights.startAmbientColor, RenderSettings.ambientLight);
		Assert.Equal(new[] { 1f, 0f }, new[] { sound.musicDay.volume, sound.musicNight.volume });
		Assert.Equal(2, PhasesManager.daysSurvived);
		// The night's end turns the disk; the day start ending a frame later finds it turning: ignored.
		Assert.Equal(270, DiskAngle(), 1);

		Vector3 sun = Pos("Sun"), s1 = Pos("SunObject");
		g.Do("frames 10");
		Vector3 s2 = Pos("SunObject");
		Assert.Equal(10 / 3f, s2.x - s1.x, 2);
		foreach (Vector3 s in new Vector3[] { s1, s2 })
			Assert.Equal(24, Vector3.Distance(s, sun), 2);

		// Tension holds the day melody down; at dusk it fades on from there, not from full.
		Game.Chef.Environment.MeetCarnivore(Game.F(17, 15));
		g.Do("frames 17");
		Assert.Equal(0, sound.musicDayMelody.volume);
		g.Do("button Button_EndDay\nframes 1");
		Assert.Equal(0, sound.musicDayMelody.volume);
		Assert.Equal("", g.Exceptions());
	}

	// Dragging the day-cycle sun turns it towards the mouse and tilts the world middle;
	// releasing the button ends the drag.
	[Fact]
	public void DragDaycycleSun()
	{
		var g = new Game("Main", seed: 1);
		Transform rotator = Game.Get<Transform>("DaycycleRotator"), middle = Game.Get<Transform>("WorldMiddle");
		// From the map's south edge the disk is in view.
		g.Do("frames 150\nkey S 60\nframes 120");
		Vector3 r0 = rotator.forward, m0 = middle.forward;
		string west = ScreenPoint(new Vector3(5.5f, -3.3f, 0)), east = ScreenPoint(new Vector3(11.5f, -3.3f, 0));
		g.Do("hover DaycycleSun\nmouse " + west + "\nkey Mouse0 6\nframes 2");
		Vector3 r1 = rotator.forward;
		Assert.True((r1 - r0).magnitude > 0.1f && (middle.forward - m0).magnitude > 0.02f, "drag: " + r1 + " " + middle.forward);
		g.Do("mouse " + east + "\nframes 2");
		Vector3 r2 = rotator.forward;
		Assert.True((r2 - r1).magnitude > 0.1f, "follows the mouse: " + r2);
		g.Do("frames 3");
		r2 = rotator.forward;
		g.Do("mouse " + west + "\nframes 2");
		Assert.True((r2 - rotator.forward).magnitude < 1e-4f, "released");
		Assert.Equal("", g.Exceptions());
	}

	static string ScreenPoint(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return (int)s.x + " " + (int)s.y;
	}

	static Vector3 Pos(string name)
	{
		return Game.Get<Transform>(name).position;
	}
}
