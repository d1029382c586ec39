// The main scene's GUI: the GUIManager object with its canvases, panels, the lists it indexes, the task
// button templates, the 3D buttons, and the UI buttons and hover texts wired as the scene would wire them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MainGui
{
	public static GUIManager Build(GameChef chef)
	{
		GameObject root = SceneKit.Obj("GUIManager");
		GUIManager gui = root.AddComponent<GUIManager>();
		Transform t = root.transform;
		gui.eventsystem = SceneKit.Add<EventSystem>("EventSystem");

		// Canvases: the tutorial one in round 1, the normal one after; the event dialog and the panels
		// (uiCanvas) stand beside both.
		gui.normalCanvas = SceneKit.Add<Canvas>("NormalCanvas", t);
		gui.tutorialCanvas = SceneKit.Add<Canvas>("TutorialCanvas", t);
		gui.eventCanvas = SceneKit.Add<Canvas>("EventCanvas", t);
		gui.uiCanvas = SceneKit.Add<RectTransform>("UICanvas", t);
		Transform normal = gui.normalCanvas.transform, tutorial = gui.tutorialCanvas.transform, ui = gui.uiCanvas;

		// Normal canvas: counters and the buttons of a day.
		gui.textDaysSurvived = SceneKit.Add<Text>("TextDaysSurvived", normal);
		gui.textFood = SceneKit.Add<Text>("TextFood", normal);
		gui.berryImage = SceneKit.Add<Image>("BerryImage", normal);
		// Read as a viewport point: the berries fly to the top left corner, 10 units before the camera.
		gui.berryImage.transform.position = new Vector3(0.05f, 0.95f, 10);
		gui.berryDisplay = SceneKit.Add<Image>("BerryDisplay", normal);
		gui.berryDisplay.gameObject.AddComponent<Animator>();
		gui.berryImageForAnimation = SceneKit.Add<Image>("BerryAnimation", normal);
		gui.berryImageForAnimation.gameObject.AddComponent<Animator>();
		gui.buttonEndDay = SceneKit.Button("Button_EndDay", normal, gui.ButtonEndTaskPhase);
		SceneKit.Button("Button_Achievements", normal, gui.ButtonOpenAchievements);
		SceneKit.Button("Button_GeneMenu", normal, gui.ButtonOpenGeneUnlocking);
		SceneKit.Button("Button_Settings", normal, gui.HandleSettingsImage);

		// The active step's instruction stays in view when the tutorial's last night turns to the normal
		// canvas; Skip Tutorial is on the tutorial canvas.
		gui.tutorialTextDisplay = SceneKit.Obj("TutorialTextDisplay", ui);
		gui.currentAchievementText = SceneKit.Add<Text>("TextCurrentAchievement", gui.tutorialTextDisplay.transform);
		gui.currentlyDisplayedAchievement = SceneKit.Add<Image>("CurrentAchievement", tutorial);
		SceneKit.Button("Button_SkipTutorial", tutorial, gui.ButtonSkipTutorial);

		// Event dialog: text, icon, Next / Close, and Restart after the game is over.
		gui.imageEvents = Panel("ImageEvents", gui.eventCanvas.transform);
		Transform events = gui.imageEvents.transform;
		gui.textEvents = SceneKit.Add<Text>("TextEvents", events);
		gui.iconEvents = SceneKit.Add<Image>("IconEvents", events);
		gui.buttonShowNextEvent = SceneKit.Button("Button_NextEvent", events, gui.ButtonShowNextEvents);
		gui.buttonShowNextEvent.gameObject.SetActive(false);
		gui.buttonCloseEvents = SceneKit.Button("Button_CloseEvents", events, gui.ButtonCloseEvents);
		gui.restartGame = SceneKit.Button("Button_Restart", events, gui.ButtonRestartGame);
		gui.restartGame.gameObject.SetActive(false);
		foreach (string name in new[] { "NewCarnivore", "Draught", "Rain", "Sickness", "SurpriseSex", "CoolerClimate", "HotterClimate" })
			gui.iconsEvents.Add(new Sprite { name = "Event" + name });

		AnimalInfo(gui, ui);
		TaskButtons(gui, ui);

		// Hover infos.
		gui.objectInfoCanvas = (RectTransform)Panel("ObjectInfo", ui).transform;
		gui.infoOverlayName = SceneKit.Add<Text>("InfoOverlayName", gui.objectInfoCanvas);
		gui.infoOverlayText = SceneKit.Add<Text>("InfoOverlayText", gui.objectInfoCanvas);
		gui.imageFieldInfo = Panel("ImageFieldInfo", ui);
		gui.textFieldInfo = SceneKit.Add<Text>("TextFieldInfo", gui.imageFieldInfo.transform);
		gui.imageGeneInfo = Panel("ImageGeneInfo", ui);
		gui.textGeneInfo = SceneKit.Add<Text>("TextGeneInfo", gui.imageGeneInfo.transform);
		gui.imageAbilityInfo = Panel("ImageAbilityInfo", ui);
		gui.textAbilityInfo = SceneKit.Add<Text>("TextAbilityInfo", gui.imageAbilityInfo.transform);
		gui.imageTemperatureInfo = SceneKit.Add<Text>("TextTemperatureInfo", ui);
		gui.explanationCanvas = (RectTransform)Panel("Explanation", ui).transform;
		SceneKit.Button("Button_CloseExplanation", gui.explanationCanvas, () => gui.explanationCanvas.gameObject.SetActive(false));

		// Settings (Escape): Restart, Title, Quit.
		gui.imageSettings = Panel("ImageSettings", ui);
		SceneKit.Button("Button_Settings_Restart", gui.imageSettings.transform, gui.ButtonRestartGame);
		SceneKit.Button("Button_Title", gui.imageSettings.transform, gui.ButtonLoadTitlescreen);
		SceneKit.Button("Button_Quit", gui.imageSettings.transform, gui.ButtonQuitGame);

		// Achievements menu: seven filters, the achievement list and the list of events seen.
		gui.achievementImage = Panel("AchievementImage", ui);
		Transform menu = gui.achievementImage.transform;
		foreach (string filter in new[] { "all", "breed", "have", "explore", "tutorial", "other", "survive" })
		{
			string f = filter;
			SceneKit.Button("Button_Filter_" + f, menu, () => gui.ButtonSortAchievements(f));
		}
		GameObject entry = SceneKit.Prefab("ListEntry", go =>
		{
			SceneKit.Add<Text>("Text", go.transform);
			SceneKit.Add<Text>("Reward", go.transform);
			SceneKit.Add<Image>("Solved", go.transform);
		});
		CreateScrollList achievements = root.AddComponent<CreateScrollList>();
		achievements.entryPrefab = entry;
		achievements.contentPanel = SceneKit.Add<RectTransform>("AchievementContent", menu);
		CreateScrollListEvents eventList = root.AddComponent<CreateScrollListEvents>();
		eventList.entryPrefab = entry;
		eventList.contentPanel = SceneKit.Add<RectTransform>("EventContent", menu);

		// Gene menu: one unlock button per gene, named after it, with a tick shown once unlocked.
		gui.imageGeneUnlocking = Panel("ImageGeneUnlocking", ui);
		gui.geneUnlockingCostText = SceneKit.Add<Text>("TextGeneUnlockingCost", gui.imageGeneUnlocking.transform);
		foreach (GeneNames gene in Enum.GetValues(typeof(GeneNames)))
		{
			Button b = SceneKit.Button(gene.ToString(), gui.imageGeneUnlocking.transform);
			b.onClick.AddListener(() => gui.ButtonUnlockGene(b));
			SceneKit.Add<Image>("Tick", b.transform).gameObject.SetActive(false);
		}

		// 3D buttons in the world: gene menu (with the gene point count), achievements, end day.
		gui.geneUnlockingButton = Button3D("ui_button_gene_menu", ButtonType.GeneUnlocking, new Vector3(-14, 0, 19));
		gui.geneUnlockingCostTextObject = SceneKit.Add<TextMesh>("GenePointsText", gui.geneUnlockingButton.transform);
		Button3D("ui_button_achievements", ButtonType.Achievements, new Vector3(-12, 0, 19)).AddComponent<ButtonAchievementsMenu>();
		Button3D("ui_button_end_day", ButtonType.EndDay, new Vector3(17, 0, 19));

		// The rest gets plain children; uiGameObject stays empty (nothing hovered), and the UI camera
		// comes from the camera rig.
		gui.uiGameObject = root;
		SceneKit.Fill(gui);
		gui.uiGameObject = null;
		UnityEngine.Object.Destroy(gui.uiCamera.gameObject);
		gui.uiCamera = null;
		return gui;
	}

	// The animal info panel: values, sex, abilities, genes, immunity, temperature range, age bar.
	static void AnimalInfo(GUIManager gui, Transform ui)
	{
		gui.animalInfoCanvas = SceneKit.Add<RectTransform>("AnimalInfo", ui);
		Transform info = gui.animalInfoCanvas;
		gui.animalName = SceneKit.Add<Text>("AnimalName", info);
		gui.animalAge = SceneKit.Add<Text>("AnimalAge", info);
		gui.animalStrength = SceneKit.Add<Text>("AnimalStrength", info);
		gui.animalTemperaturResistance = SceneKit.Add<Text>("AnimalTemperature", info);
		gui.animalGathering = SceneKit.Add<Text>("AnimalGathering", info);
		gui.animalMovementRadius = SceneKit.Add<Text>("AnimalMovement", info);
		gui.animalDigging = SceneKit.Add<Text>("AnimalDigging", info);
		gui.animalHearing = SceneKit.Add<Text>("AnimalHearing", info);
		gui.animalSmelling = SceneKit.Add<Text>("AnimalSmelling", info);
		gui.animalSex = SceneKit.Add<Image>("AnimalSex", info);
		gui.allSexIcons.Add(new Sprite { name = "SexFemale" });
		gui.allSexIcons.Add(new Sprite { name = "SexMale" });
		gui.temperatureWarning = Panel("TemperatureWarning", info);
		gui.TemperatureWarningText = SceneKit.Add<Text>("TemperatureWarningText", gui.temperatureWarning.transform);
		gui.animalSicknessImage = SceneKit.Add<Image>("Icon_Sickness", info);
		Hover(gui.animalSicknessImage.gameObject, gui.DisplaySicknessInfo, gui.HideSicknessInfo);

		string[] abilities = { "move", "gather", "strenght", "dig", "hear", "smell", null };
		foreach (AbilityName a in Enum.GetValues(typeof(AbilityName)))
		{
			GameObject icon = SceneKit.Add<Image>("Ability_" + a, info).gameObject;
			icon.AddComponent<Ability>().myName = a;
			string key = abilities[(int)a];
			if (key != null)
				Hover(icon, () => gui.DisplayAbilityInfos(key), gui.HideAbilityInfo);
			gui.abilityIcons.Add(icon);
		}

		// Two icons per gene row, rows in the order GUIManager shows them; the hover looks the icon up
		// as "Icon_" + name and reads the gene from its sprite.
		foreach (string row in new[] { "Snout", "Body", "Paw", "Ears", "Eyes", "Fur" })
			for (int i = 1; i <= 2; i++)
			{
				string name = row + i;
				Image icon = SceneKit.Add<Image>("Icon_" + name, info);
				GeneIconData data = icon.gameObject.AddComponent<GeneIconData>();
				data.myHighLight = SceneKit.Add<Image>("Highlight", icon.transform);
				data.myHighLight.gameObject.SetActive(false);
				Hover(icon.gameObject, () => gui.DisplayGeneInfos(row == "Fur" ? "FurGene" : name), gui.HideGeneInfos);
				gui.geneIcons.Add(icon);
			}
		gui.immunityGeneText1 = SceneKit.Add<Text>("ImmunityLetter1", info);
		gui.immunityGeneText2 = SceneKit.Add<Text>("ImmunityLetter2", info);
		Hover(gui.immunityGeneText1.gameObject, () => gui.DisplayGeneInfos("ImmunityGene"), gui.HideGeneInfos);
		Hover(gui.immunityGeneText2.gameObject, () => gui.DisplayGeneInfos("ImmunityGene"), gui.HideGeneInfos);

		// 17 temperature cells for -20..60 in steps of 5, cold blue to hot red.
		for (int i = 0; i < 17; i++)
		{
			gui.tempImages.Add(SceneKit.Add<Image>("Temp_" + (i * 5 - 20), info));
			gui.temperatureColors.Add(Color.Lerp(Color.blue, Color.red, i / 16f));
		}
		// One age slot per day of the longest life (Animal.valueMaxAge).
		for (int i = 0; i < 20; i++)
		{
			GameObject slot = SceneKit.Obj("Age_" + i, info);
			slot.AddComponent<MeshRenderer>();
			slot.transform.localPosition = new Vector3(i * 0.2f, 0, 0);
			gui.ageGameObjects.Add(slot);
		}
		gui.ageDeath = SceneKit.Obj("AgeDeath", info);
	}

	// The task button templates at the indices GUIManager uses, and the options panel of "More".
	static void TaskButtons(GUIManager gui, Transform ui)
	{
		gui.taskButtonCanvas = SceneKit.Add<RectTransform>("TaskButtons", ui);
		foreach (string task in new[] { "Move", "Explore", "Collect", "Mate", "Unused4", "Unused5", "Attack", "Dig", "More" })
			gui.allTasksButtons.Add(SceneKit.Prefab("Button_Task_" + task, go =>
			{
				Image image = go.AddComponent<Image>();
				image.sprite = new Sprite { name = "Task" + task };
				go.AddComponent<Button>();
				go.AddComponent<ButtonTask>().myImage = image;
			}));
		gui.taskButtonsBG = SceneKit.Add<Image>("TaskButtonsBG", gui.taskButtonCanvas).gameObject;
		gui.taskButtonsBG.AddComponent<MultipleTasksDisplay>();
		gui.taskButtonsBG.SetActive(false);
	}

	// A panel that is closed at the start.
	static Image Panel(string name, Transform parent)
	{
		Image image = SceneKit.Add<Image>(name, parent);
		image.gameObject.SetActive(false);
		return image;
	}

	static GameObject Button3D(string name, ButtonType type, Vector3 position)
	{
		GameObject go = SceneKit.Obj(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>();
		go.AddComponent<Button3DUI>().myType = type;
		return go;
	}

	static void Hover(GameObject go, UnityAction enter, UnityAction exit)
	{
		HoverTrigger h = go.AddComponent<HoverTrigger>();
		h.enter = enter;
		h.exit = exit;
	}
}

// What the scene's event triggers do on a hovered UI element: call the GUI on enter and on exit.
public class HoverTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public UnityAction enter, exit;

	public void OnPointerEnter(PointerEventData eventData) { enter(); }
	public void OnPointerExit(PointerEventData eventData) { exit(); }
}
