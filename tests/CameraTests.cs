using UnityEngine;
using Xunit;

public class CameraTests
{
	static Vector3 Pos(string name)
	{
		return Game.Get<Transform>(name).position;
	}

	// Keys, arrows, the screen border and a middle drag move the rig's target; R, F and the
	// wheel zoom (the rig's scale), Q and E pan (its yaw).
	[Fact]
	public void RigMovesZoomsAndPans()
	{
		var g = new Game("Main", seed: 1);
		g.Do("frames 30");
		Vector3 start = Pos("CameraTarget");
		g.Do("key W 10\nkey Left 10\nframes 10");
		Vector3 p = Pos("CameraTarget");
		Assert.True(p.z > start.z + 0.5f && p.x < start.x - 0.5f, "W and left: " + start + " -> " + p);
		Assert.True(Pos("CameraRig").z > start.z, "the rig follows its target");
		g.Do("mouse 1020 384\nframes 10\nmouse 512 384");
		Vector3 q = Pos("CameraTarget");
		Assert.True(q.x > p.x + 0.5f && Mathf.Abs(q.z - p.z) < 0.01f, "right border: " + p + " -> " + q);
		g.Do("key Mouse2 10\nframes 5\nmouse 412 384\nframes 1\nframes 5");
		Assert.Equal(q.x + 5, Pos("CameraTarget").x, 2);

		CameraNew zoom = Game.Get<CameraNew>("Camera");
		g.Do("key R 6\nframes 6");
		Assert.Equal(0.8f, zoom.targetZoom, 3);
		g.Do("scroll -1\nframes 1\nkey F 3\nframes 3");
		Assert.Equal(0.8f + 5 / 30f + 0.1f, zoom.targetZoom, 3);
		g.Do("frames 40");
		Assert.Equal(zoom.targetZoom, Game.Get<Transform>("CameraRig").localScale.x, 1);
		g.Do("key Q 20\nframes 20");
		float yaw = Game.Get<Transform>("CameraRig").eulerAngles.y;
		Assert.True(yaw > 1 && yaw < 90, "Q pans: " + yaw);
		g.Do("key E 60\nframes 60");
		yaw = Game.Get<Transform>("CameraRig").eulerAngles.y;
		Assert.True(yaw > 270, "E pans back: " + yaw);

		// Given an object to look at, the camera turns toward it a little each frame.
		Transform cam = Game.Get<Transform>("Camera");
		zoom.lookAt = Game.F(10, 5).gameObject;
		g.Do("frames 1");
		float off = Vector3.Distance(cam.forward, (zoom.lookAt.transform.position - cam.position).normalized);
		g.Do("frames 150");
		Assert.True(off > 0.1f && Vector3.Distance(cam.forward, (zoom.lookAt.transform.position - cam.position).normalized) < 0.01f, "eases: " + off);
		Assert.Equal("", g.Exceptions());
	}

	// The rig starts at the start animal (z 1.5 times the field's); the follow point eases to the tribe.
	[Fact]
	public void StartsAtAnimalAndFollowsTribe()
	{
		var g = new Game("Main", seed: 1);
		g.Do("frames 1");
		Vector3 field = Game.Get<Animal>("@Adam").myField.transform.position;
		Assert.Equal(new Vector3(field.x, 0, field.z * 1.5f), Pos("CameraRig"));
		float before = Vector3.Distance(Pos("TribeFollow"), field);
		g.Do("frames 60");
		Assert.True(Vector3.Distance(Pos("TribeFollow"), field) < before * 0.2f, "follows: " + Pos("TribeFollow") + " " + field);
	}

	// KameraBewegen in mouse mode, started with --kamera in place of the rig: Tab eases into the
	// overview and back.
	[Fact]
	public void TabOverview()
	{
		MainScene.kameraBewegen = true;
		var g = new Game("Main", seed: 1);
		MainScene.kameraBewegen = false;
		g.Do("frames 2\nkey Tab\nframes 15");
		Transform cam = Camera.main.transform;
		Assert.Equal(40f, cam.position.y, 2);
		Assert.Equal(-20f, cam.position.z, 2);
		Assert.Equal(50f, cam.eulerAngles.x, 2);
		// A Tab during the way back is ignored.
		g.Do("key Tab\nframes 3\nkey Tab\nframes 15");
		Assert.Equal(37f, cam.eulerAngles.x, 2);
		Assert.True(cam.position.y < 32.7f, "back down: " + cam.position);
	}

	// A right click on a field moves the rig's target onto the field's top.
	[Fact]
	public void RightClickMovesTargetOntoField()
	{
		var g = new Game("Main", seed: 1);
		g.Do("frames 150");
		Vector3 top = Game.F(18, 12).transform.position + new Vector3(0, 0.5f, 0);
		Vector3 s = Camera.main.WorldToScreenPoint(top);
		g.Do("mouse " + (int)s.x + " " + (int)s.y + "\nkey Mouse1 2\nframes 3");
		Assert.True(Vector3.Distance(top, Pos("CameraTarget")) < 0.1f, top + " " + Pos("CameraTarget"));
		// From the map's south edge, the ray to a field north of z = 0 passes over the day-cycle set.
		g.Do("key S 60\nframes 120");
		top = Game.F(22, 11).transform.position + new Vector3(0, 0.5f, 0);
		s = Camera.main.WorldToScreenPoint(top);
		g.Do("mouse " + (int)s.x + " " + (int)s.y + "\nkey Mouse1 2\nframes 3");
		Assert.True(Vector3.Distance(top, Pos("CameraTarget")) < 0.1f, top + " " + Pos("CameraTarget"));
	}

	// A right drag pans the rig by the angle the mouse sweeps around its target on the map,
	// also with the camera's own easing on, under which the rig keeps its scale until a zoom.
	[Fact]
	public void RightDragPans()
	{
		foreach (bool easing in new[] { false, true })
		{
			var g = new Game("Main", seed: 1);
			Game.Get<CameraNew>("Camera").useAlphaLerping = easing;
			g.Do("frames 30");
			Assert.Equal(Vector3.one, Game.Get<Transform>("CameraRig").localScale);
			g.Do("mouse 700 300\nkey Mouse1 30\nframes 5\nmouse 300 300\nframes 25");
			float yaw = Game.Get<Transform>("CameraRig").eulerAngles.y;
			Assert.True(yaw > 10 && yaw < 350, "pans: " + yaw);
		}
	}

	// KameraBewegen in follow mode (--kamera follow) trails the tribe's centre at its normal view.
	[Fact]
	public void FollowModeEasesToTribe()
	{
		MainScene.kameraBewegen = MainScene.kameraFollow = true;
		var g = new Game("MainDevelopment1", seed: 1);
		MainScene.kameraBewegen = MainScene.kameraFollow = false;
		g.Do("frames 30\nclick @Adam\nframes 2\ntask Move Field_17_15\nframes 150");
		Animal[] tribe = Object.FindObjectsOfType<Animal>();
		Vector3 centre = new Vector3(0, 32.67f, -26.0853f);
		foreach (Animal a in tribe)
			centre += a.transform.position / tribe.Length;
		Assert.True(Vector3.Distance(centre, Camera.main.transform.position) < 0.1f, centre + " " + Camera.main.transform.position);
	}

	// The rig's target stays in its area however long a key is held.
	[Fact]
	public void RigStaysInItsArea()
	{
		var g = new Game("Main", seed: 1);
		g.Do("frames 30\nkey W 120\nkey D 120\nframes 120");
		CameraBaseWASD rig = Game.Get<CameraBaseWASD>("CameraRig");
		Assert.Equal(new Vector3(rig.maxX, Pos("CameraTarget").y, rig.maxZ), Pos("CameraTarget"));
		Assert.True(Pos("CameraRig").x <= rig.maxX && Pos("CameraRig").z <= rig.maxZ);
	}
}
