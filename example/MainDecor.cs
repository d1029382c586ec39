// The main scene's cameras, day-cycle visuals and decoration.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class MainDecor
{
	public static void Build(GameChef chef)
	{
		Cameras(chef);
		DayCycle();
		Decoration(chef);
	}

	// The rig moves over the map (CameraBaseWASD) and starts at the start animal (InitCamToAnimal);
	// its camera zooms and pans it (CameraNew).
	static void Cameras(GameChef chef)
	{
		GameObject rig = SceneKit.Obj("CameraRig");
		CameraBaseWASD wasd = rig.AddComponent<CameraBaseWASD>();
		wasd.targetTransform = SceneKit.Obj("CameraTarget", rig.transform).transform;
		wasd.speed = 10;
		wasd.speedZoomCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(5, 5));
		// The map spans x -12..17 and z -8..19.
		wasd.minX = -12;
		wasd.maxX = 17;
		wasd.minZ = -8;
		wasd.maxZ = 19;
		rig.AddComponent<InitCamToAnimal>();

		GameObject cam = SceneKit.Obj("Camera", rig.transform);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 10, -8);
		chef.kamera = cam.AddComponent<Camera>();
		CameraNew zoomPan = cam.AddComponent<CameraNew>();
		zoomPan.speedZoom = 5;
		// The rig's scale is the zoom; it eases to targetZoom at alphaZoom per frame.
		zoomPan.useAlphaLerping = false;

		// The UI camera sees what the main camera sees: task buttons are placed by it.
		Camera ui = SceneKit.Add<Camera>("UICamera", cam.transform);
		chef.Gui.uiCamera = ui;

		// The older camera style (KameraBewegen: mouse drift and Tab overview, or with --kamera follow
		// the tribe) drives the main camera in place of the rig when the example is started with
		// --kamera; the two would fight. The main camera then starts off the rig, at KameraBewegen's
		// normal view, where the reference camera stands.
		GameObject reference = SceneKit.Obj("ReferenceCamera");
		reference.transform.position = new Vector3(0, 32.67f, -26.0853f);
		reference.transform.eulerAngles = new Vector3(37, 0, 0);
		reference.AddComponent<Camera>().enabled = false;
		KameraBewegen kamera = reference.AddComponent<KameraBewegen>();
		kamera.tribeFollowMode = MainScene.kameraFollow;
		kamera.enabled = MainScene.kameraBewegen;
		wasd.enabled = zoomPan.enabled = !MainScene.kameraBewegen;
		if (MainScene.kameraBewegen)
		{
			cam.transform.SetParent(null);
			cam.transform.position = reference.transform.position;
			cam.transform.rotation = reference.transform.rotation;
		}

		SceneKit.Obj("TribeFollow").AddComponent<FollowTribe>();
	}

	// Sun arc, the turning disk and the day-cycle sun the player can drag.
	static void DayCycle()
	{
		Sun sun = SceneKit.Add<Sun>("Sun");
		sun.transform.position = new Vector3(2, 0, 30);
		sun.sunObject = SceneKit.Obj("SunObject", sun.transform);
		sun.sunObject.AddComponent<Light>();

		SceneKit.Add<Disk>("Disk").transform.position = new Vector3(8.5f, -3.3f, 0);

		GameObject rotator = SceneKit.Obj("DaycycleRotator");
		rotator.transform.position = new Vector3(8.5f, -3.3f, 0);
		rotator.transform.eulerAngles = new Vector3(0, 90, 0);
		GameObject handle = SceneKit.Obj("DaycycleSun", rotator.transform);
		handle.transform.localPosition = new Vector3(0, 0, 3);
		handle.AddComponent<BoxCollider>();
		ChangeDaycycle day = handle.AddComponent<ChangeDaycycle>();
		day.light = SceneKit.Obj("DaycycleLight").transform;
		day.lightLight = day.light.gameObject.AddComponent<Light>();
		day.worldMiddle = SceneKit.Obj("WorldMiddle").transform;
		day.startColorLerp = new Color(1, 0.6f, 0.3f);
		day.endColorLerp = new Color(0.2f, 0.2f, 0.6f);
		day.changePhaseObjects = new List<GameObject>();

		GameObject plane = SceneKit.Obj("DaycyclePlane");
		plane.transform.position = rotator.transform.position;
		// Covers the handle's circle (radius 3) but reaches no higher than the floor (y = 0), so no ray
		// from the camera to a field stops on it. ChangeDaycycle's drag looks for it on layer 8 only.
		plane.AddComponent<BoxCollider>().size = new Vector3(20, 6.6f, 0.1f);
		plane.layer = 8;
	}

	static void Decoration(GameChef chef)
	{
		CloudManager clouds = SceneKit.Add<CloudManager>("CloudManager");
		clouds.cloudObjects = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			GameObject cloud = SceneKit.Obj("Cloud" + i, clouds.transform);
			cloud.transform.position = new Vector3(i * 10 - 10, 8, i * 8);
			cloud.AddComponent<MeshRenderer>();
			clouds.cloudObjects.Add(cloud);
		}

		RandomRotator rock = SceneKit.Add<RandomRotator>("Rocks");
		rock.rotateObject = SceneKit.Obj("RockModel", rock.transform);
		rock.rotateObject.AddComponent<MeshRenderer>();

		// Every field's floor gets a random colour of its biome and a random turn.
		GameObject floor = SceneKit.Prefab("Floor", go =>
		{
			ColorVariation colors = go.AddComponent<ColorVariation>();
			colors.myRenderer = go.AddComponent<MeshRenderer>();
			colors.fieldColorsGrass = new List<Color> { new Color(0.3f, 0.6f, 0.2f), new Color(0.35f, 0.65f, 0.25f), new Color(0.25f, 0.55f, 0.2f) };
			colors.fieldColorsDesert = new List<Color> { new Color(0.85f, 0.75f, 0.45f), new Color(0.8f, 0.7f, 0.4f), new Color(0.9f, 0.8f, 0.5f) };
			colors.fieldColorsTundra = new List<Color> { new Color(0.85f, 0.9f, 0.95f), new Color(0.8f, 0.85f, 0.9f), new Color(0.9f, 0.95f, 1f) };
			go.AddComponent<FieldTurner>();
		});
		floor.transform.SetParent(chef.Environment.fieldPrefab.transform, false);

		// The wobbling quad over the map, weighted to four bones at its corners.
		MeshGenerationTest wobble = SceneKit.Add<MeshGenerationTest>("WobbleMesh");
		wobble.newVertices = new Vector3[4];
		wobble.newUV = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		wobble.newTriangles = new int[] { 0, 1, 2, 0, 2, 3 };
		wobble.sclWhobble = 0.3f;
		Vector3[] corners = { new Vector3(-12, 6, -8), new Vector3(17, 6, -8), new Vector3(17, 6, 19), new Vector3(-12, 6, 19) };
		wobble.bones = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			wobble.bones[i] = SceneKit.Obj("Bone" + i, wobble.transform).transform;
			wobble.bones[i].position = corners[i];
		}
		wobble.newBones = wobble.bones;

		SceneKit.Add<Waiter>("Waiter");

		// A layout element kept at half the screen's width.
		GameObject canvas = SceneKit.Add<Canvas>("DecorCanvas").gameObject;
		GameObject panel = SceneKit.Add<Image>("DecorPanel", canvas.transform).gameObject;
		SceneKit.Add<LayoutElement>("WideElement", panel.transform).gameObject.AddComponent<ForcePreferedWidth>();
	}
}
