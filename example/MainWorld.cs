// The world part of the Main scene: the game's managers, the templates of the map and the animals.
// Managers come first, so that they are awake before GameChef, and GameChef before EnvironmentManager
// (its Awake starts the game and needs the others awake).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class MainWorld
{
	public static GameChef Build()
	{
		RessourcesManager res = SceneKit.Add<RessourcesManager>("RessourcesManager");
		res.berry = SceneKit.Prefab("Berry", go => Rend(go));
		res.foodMeat = SceneKit.Prefab("Meat", go => Rend(go));
		res.genePointCollectObject = SceneKit.Prefab("GenePoint", go => Rend(go));
		res.foodSpawner = SceneKit.Prefab("FoodSpawner", go => go.AddComponent<ObjectSpawner>().objectSpawnerAudioSource = go.AddComponent<AudioSource>());
		// Day start, tasks, dusk, night.
		res.phasesLightColors = Colors(1f, .85f, .7f, 1f, 1f, 1f, 1f, .6f, .4f, .25f, .3f, .6f);
		// World temperature 5, 10 ... 35: from cold blue to hot orange.
		res.temperatureLightColors = Colors(.6f, .7f, 1f, .8f, .85f, 1f, 1f, 1f, 1f, 1f, .95f, .85f, 1f, .9f, .7f, 1f, .8f, .55f, 1f, .7f, .4f);
		res.animalFurColors = Colors(.55f, .4f, .25f, .6f, .55f, .5f, .85f, .75f, .55f, .7f, .35f, .2f);
		// Spent, free, too hot, too cold.
		res.actionPointColor = Colors(.3f, .3f, .3f, 1f, .9f, .2f, 1f, .3f, .2f, .3f, .5f, 1f);
		res.pregnancyColor = new Color(1f, .6f, .7f);
		res.materialBerry = new Material();
		Parts(res);

		SoundManager sound = SceneKit.Add<SoundManager>("SoundManager");
		Parts(sound);
		// The music plays throughout, muted or not (SoundManager fades the volumes).
		foreach (AudioSource music in new AudioSource[] { sound.musicDay, sound.musicDayMelody, sound.musicNight, sound.musicTension1, sound.musicTension2 })
			music.Play();
		LightManager lights = SceneKit.Add<LightManager>("LightManager");
		lights.startAmbientColor = new Color(.8f, .8f, .8f);
		lights.dawnAmbientColor = new Color(.9f, .55f, .35f);

		AnimalManager animals = SceneKit.Add<AnimalManager>("AnimalManager");
		animals.prefabAnimal = AnimalPrefab("Animal", false);
		animals.prefabCarnivore = AnimalPrefab("Carnivore", true);

		GameChef chef = SceneKit.Add<GameChef>("GameChef");
		chef.Sound = sound;
		chef.Animals = animals;
		chef.Ressources = res;
		chef.Lights = lights;

		// Grid centres as the map's biomes lie: grass in the middle, desert and tundra in two corners.
		List<Biome> biomes = new List<Biome>();
		biomes.Add(MakeBiome<BiomeModerate>(BiomeType.Grass, 16, 15));
		biomes.Add(MakeBiome<BiomeHot>(BiomeType.Desert, 27, 5));
		biomes.Add(MakeBiome<BiomeCold>(BiomeType.Tundra, 5, 25));

		GameObject mapGui = SceneKit.Obj("MapGenerationPanel");
		mapGui.SetActive(false);

		EnvironmentManager env = SceneKit.Add<EnvironmentManager>("EnvironmentManager");
		chef.Environment = env;
		env.biomes = biomes;
		env.mapGenerationGui = mapGui;
		env.rainParticle = SceneKit.Add<ParticleSystem>("RainParticles");
		env.snowParticles = new ParticleSystem[] { SceneKit.Add<ParticleSystem>("SnowParticles") };
		// Its floor (colour variation, turn) is added by MainDecor.
		env.fieldPrefab = SceneKit.Prefab("Field", go =>
		{
			go.AddComponent<Field>();
			go.AddComponent<BoxCollider>();
		});
		env.possibleFieldObjects = FieldObjects();

		Probabilities probabilities = SceneKit.Add<Probabilities>("Probabilities");
		probabilities.envMgr = env;
		env.probabilities = probabilities;

		// Collected items fly along these: berries and meat the first, gene points the third.
		GameObject paths = SceneKit.Obj("collectPaths");
		for (int i = 0; i < 3; i++)
		{
			CollectPath path = SceneKit.Add<CollectPath>("CollectPath" + i, paths.transform);
			path.points = new GameObject[4];
			for (int p = 0; p < 4; p++)
			{
				path.points[p] = SceneKit.Obj("Point" + p, path.transform);
				path.points[p].transform.position = new Vector3(-3f * p, 3f * p, 3f * p + i);
			}
		}

		Parts(SceneKit.Add<CheatManager>("CheatManager"));

		FogOfWarWithFogObjects fog = SceneKit.Add<FogOfWarWithFogObjects>("FogOfWar");
		fog.prefabFogObject = SceneKit.Prefab("FogObject", go => SceneKit.Add<EllipsoidParticleEmitter>("FogEmitter", go.transform).emit = true);
		return chef;
	}

	static T MakeBiome<T>(BiomeType type, int x, int y) where T : Biome
	{
		T biome = SceneKit.Add<T>(typeof(T).Name);
		biome.type = type;
		biome.center = new Vector2(x, y);
		biome.temperaturRange = new int[2];
		return biome;
	}

	// One template per FieldObjectType but none and None, with the class that serves it.
	static List<GameObject> FieldObjects()
	{
		List<GameObject> list = new List<GameObject>();
		list.Add(Bush<BerryBush>(FieldObjectType.BerryBushGrass));
		list.Add(Bush<BerryBush>(FieldObjectType.BerryBushDesert));
		list.Add(Bush<BerryBush>(FieldObjectType.BerryBushTundra));
		list.Add(Bush<Cactus>(FieldObjectType.Cactus));
		list.Add(FieldObjectPrefab<Rabbit>(FieldObjectType.RabbitBurrow, FieldFunctionType.FoodSource, (go, burrow) =>
		{
			// The mole lives under its burrow and reads the burrow's field in its Start.
			Prey_Rabbit mole = SceneKit.Add<Prey_Rabbit>("Mole", go.transform);
			mole.myBurrow = burrow;
			mole.myModel = Part("Model", mole.transform);
			mole.furColors = Colors(.5f, .4f, .3f, .6f, .5f, .35f, .4f, .35f, .3f);
			mole.moleAudiosource = mole.gameObject.AddComponent<AudioSource>();
			mole.moleSounds = Clips(2);
			burrow.rabbit = mole.gameObject;
			burrow.preyAnimalLivinginMe = mole.gameObject;
		}));
		list.Add(FieldObjectPrefab<DugUp>(FieldObjectType.DugUp, FieldFunctionType.Empty));
		list.Add(FieldObjectPrefab<GrassGreen>(FieldObjectType.HighGrass, FieldFunctionType.Hidder));
		list.Add(FieldObjectPrefab<GrassDry>(FieldObjectType.LowGrass, FieldFunctionType.Hidder));
		list.Add(FieldObjectPrefab<Nest>(FieldObjectType.Nest, FieldFunctionType.BirthPlace));
		list.Add(FieldObjectPrefab<Snow>(FieldObjectType.Snow, FieldFunctionType.Hidder));
		list.Add(FieldObjectPrefab<Stone>(FieldObjectType.Stone, FieldFunctionType.Obstacle));
		list.Add(Tree(FieldObjectType.TreeOak));
		list.Add(Tree(FieldObjectType.TreeFir));
		list.Add(Tree(FieldObjectType.TreeAcacia));
		return list;
	}

	static GameObject FieldObjectPrefab<T>(FieldObjectType type, FieldFunctionType function, System.Action<GameObject, T> more = null) where T : FieldObject
	{
		return SceneKit.Prefab(type.ToString(), go =>
		{
			T fieldObject = go.AddComponent<T>();
			fieldObject.objectType = type;
			fieldObject.functionType = function;
			go.AddComponent<AudioSource>();
			if (more != null)
				more(go, fieldObject);
		});
	}

	// A bush keeps 3 to 8 of its berries (BerryBush.StartManuell), so it carries eight.
	static GameObject Bush<T>(FieldObjectType type) where T : BerryBush
	{
		return FieldObjectPrefab<T>(type, FieldFunctionType.FoodSource, (go, bush) =>
		{
			for (int i = 0; i < 8; i++)
				bush.listAllBerries.Add(Part("Berry" + i, go.transform));
		});
	}

	static GameObject Tree(FieldObjectType type)
	{
		return FieldObjectPrefab<TreeScript>(type, FieldFunctionType.Obstacle, (go, tree) => tree.model = Part("Model", go.transform));
	}

	// The animal and the carnivore share one build: the carnivore's AI fades the child named Model.
	static GameObject AnimalPrefab(string name, bool carnivore)
	{
		return SceneKit.Prefab(name, go =>
		{
			go.AddComponent<AudioSource>();
			go.AddComponent<BoxCollider>();
			Animal a = carnivore ? go.AddComponent<Carnivore>() : go.AddComponent<Animal>();
			Transform model = Part("Model", go.transform).transform;
			a.model = model.gameObject;
			a.body = Part("Body", model);
			a.bodyNormal = Part("BodyNormal", model, null, false);
			a.bodyBig = Part("BodyBig", model, null, false);
			a.bodySnow = Part("BodySnow", model, null, false);
			a.bodyLean = Part("BodyLean", model, null, false);
			a.neck = SceneKit.Obj("Neck", model).transform;
			a.neck.localPosition = new Vector3(0f, .5f, .2f);
			// CreateAnimalModel shows one snout as the head and hangs the shown eyes and ears on it.
			a.snoutNormal = Part("SnoutNormal", a.neck, null, false);
			a.snoutFangs = Part("SnoutFangs", a.neck, null, false);
			a.snoutBigNose = Part("SnoutBigNose", a.neck, null, false);
			a.head = a.snoutNormal;
			a.jaw = SceneKit.Obj("Jaw", a.snoutNormal.transform).transform;
			a.eyesNormal = SceneKit.Obj("EyesNormal", a.neck);
			a.eyesNormal.SetActive(false);
			a.eye1 = Part("Eye1", a.eyesNormal.transform, "Eyes");
			a.eye2 = Part("Eye2", a.eyesNormal.transform, "Eyes");
			a.earsMedium = Part("EarsMedium", a.neck, null, false);
			a.earsBig = Part("EarsBig", a.neck, null, false);
			a.pawNormalLeft = Part("PawNormalLeft", model, null, false);
			a.pawNormalRight = Part("PawNormalRight", model, null, false);
			a.pawBerryLeft = Part("PawBerryLeft", model, null, false);
			a.pawBerryRight = Part("PawBerryRight", model, null, false);
			a.pawDigLeft = Part("PawDigLeft", model, null, false);
			a.pawDigRight = Part("PawDigRight", model, null, false);
			a.pawClawLeft = Part("PawClawLeft", model, null, false);
			a.pawClawRight = Part("PawClawRight", model, null, false);
			// Shown for males only; the belly is found by its tag and hidden until a pregnancy.
			a.mane = Part("Mane", model, "Mane", false);
			a.maneColors = Colors(.35f, .2f, .1f, .6f, .35f, .15f, .2f, .15f, .1f);
			Part("Belly", model, "Pregnancy");
			// Found in hierarchy order by their tag: the first shows the climate, all three the day's points.
			for (int i = 0; i < 3; i++)
				Part("ActionPoint" + i, model, "ActionPoint").transform.localPosition = new Vector3(.15f * i - .15f, 1f, 0f);
			a.babySlot = SceneKit.Obj("BabySlot", go.transform).transform;
			a.babySlot.localPosition = new Vector3(.35f, 0f, 0f);
			a.lightSelected = SceneKit.Add<Light>("SelectionLight", go.transform);
			a.lightSelected.enabled = false;
			a.myDeathByAgeParticlePlayer = SceneKit.Prefab("DeathByAgeParticle", p => p.AddComponent<ParticleSystem>());
			a.myDeathByDamageParticlePlayer = SceneKit.Prefab("DeathByDamageParticle", p => p.AddComponent<ParticleSystem>());
			// 0 baby, 1 select, 2 attack, 4 sick, 5 tired, 6 pregnant, 7 hurt, 8 dead.
			a.animalSounds = Clips(9);
			a.audioSourceAnimal = go.GetComponent<AudioSource>();
			Parts(a);
		});
	}

	// A placeholder part with a renderer (and a tag the code looks for).
	static GameObject Part(string name, Transform parent, string tag = null, bool active = true)
	{
		GameObject go = SceneKit.Obj(name, parent);
		Rend(go);
		if (tag != null)
			go.tag = tag;
		go.SetActive(active);
		return go;
	}

	static Renderer Rend(GameObject go)
	{
		return go.AddComponent<MeshRenderer>();
	}

	static List<Color> Colors(params float[] rgb)
	{
		List<Color> list = new List<Color>();
		for (int i = 0; i + 2 < rgb.Length; i += 3)
			list.Add(new Color(rgb[i], rgb[i + 1], rgb[i + 2]));
		return list;
	}

	static List<AudioClip> Clips(int count)
	{
		List<AudioClip> list = new List<AudioClip>();
		for (int i = 0; i < count; i++)
			list.Add(new AudioClip());
		return list;
	}

	// Like SceneKit.Fill, but only for engine references: references to the game's own components
	// (a field, a mate, the chef) must stay empty until the game sets them.
	static void Parts(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			System.Type type = f.FieldType;
			if (type.Assembly != typeof(GameObject).Assembly || f.GetValue(c) as Object != null)
				continue;
			if (type == typeof(GameObject))
				f.SetValue(c, SceneKit.Obj(f.Name, c.transform));
			else if (typeof(Component).IsAssignableFrom(type))
				f.SetValue(c, SceneKit.Obj(f.Name, c.transform).AddComponent(type));
		}
	}
}
