/*
 * Drives the game's on-screen interface: it refreshes counters and warning colors, shows stats for
 * the selected animal, toggles the menu panels, and builds the task buttons the player clicks to
 * give an animal an action. Task buttons are created only while AnimalManager.animalInHand is set
 * and in the TaskWant state. Move buttons go over the territory fields and action buttons over the
 * adjacent fields. Each button is recorded in currenltyDisplayedTasksButtons and in its Field's
 * taskButtonList. A click sets the held animal's myTask and hands the work to
 * chef.Animals.ExecuteTask. RemoveAllTaskButtons then clears everything before DisplayTaskButtons
 * rebuilds it. The class reads and writes shared static state in AnimalManager,
 * AchievementManager, GeneManager and RessourcesManager, and chef must be assigned before Start
 * runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// This Manager class takes care of all the GUI related managment.
/// This includes highlighting elements, displaying information, assigning task buttons.
/// </summary>
public class GUIManager : MonoBehaviour {

	#region public fields
    /// <summary>
    /// Assigned from outside; Start reads chef.Achievements, and almost every handler reaches the
    /// other managers through it, so it must be set before Start.
    /// </summary>
    public GameChef chef {get;set;}

    public Canvas 		normalCanvas;
	public Canvas 		tutorialCanvas;
    public Canvas       eventCanvas;
	/// <summary>
	/// Parent for every task button created here; SetParent is called with false, so each button
	/// keeps its prefab's local layout values under this canvas.
	/// </summary>
	public RectTransform taskButtonCanvas;
	public RectTransform animalInfoCanvas;
	public RectTransform objectInfoCanvas;
    public RectTransform otherInfoCanvas;
	public RectTransform explanationCanvas;

    public GameObject tutorialTextDisplay;
	/// <summary>
	/// Shared panel that ButtonMore shows beneath a field's "more" button to hold the option
	/// buttons; RemoveAllTaskButtons hides it again.
	/// </summary>
	public GameObject taskButtonsBG;

    //Animal Infos
    public Image animalSex;
	public Text animalName;
	public Text animalAge;
	public Text animalStrength;
    public Text animalTemperaturResistance;
    public Text animalGathering;
    public Text animalMovementRadius;
    public Text animalDigging;
    public Text animalHearing;
    public Text animalSmelling;
    public Text geneUnlockingCostText;
    /// <summary>
    /// 3D text showing the current gene points; Loop turns it green once the points cover
    /// GeneManager.geneUnlockingCost.
    /// </summary>
    public TextMesh geneUnlockingCostTextObject;
	public Text textDaysSurvived;
    public Text currentAchievementText;
    public Text imageTemperatureInfo;
    public Text textFieldInfo;
    public Text textAbilityInfo;
    public Text textEvents;
    public Text genePoints; 
    public Text textGeneInfo;
	public Text textFood;
	public Text carnivoreLifePoints;
    public Text TemperatureWarningText;
    public Text infoOverlayName;
    public Text infoOverlayText;
    public Text immunityGeneText1;
    public Text immunityGeneText2;

	/// <summary>
	/// Marker that DisplayAnimalInfos moves onto the age slot at index inDamage.
	/// </summary>
	public GameObject ageDeath;

    public Button buttonCloseEvents;
    public Button buttonShowNextEvent;
	public Button restartGame;
	public Button buttonEndDay;

    public Image berryImage;
	public Image imageGeneInfo;
    public Image imageAbilityInfo;
    public Image imageFieldInfo;
    public Image berryDisplay;
    public Image imageEvents;
    public Image iconEvents;
	public Image mouseCursor;
    public Image imageGeneUnlocking;
    public Image imageSettings;
    public Image achievementImage;
    public Image currentlyDisplayedAchievement;
    public Image temperatureWarning;
    public Image berryImageForAnimation;
    public Image testForFilling;
    public Image animalSicknessImage;
    public Image eventImage;
    public List<RectTransform> layoutRects;

    /// <summary>
    /// Prefabs indexed by role as used below: 0 move, 1 explore, 2 gather, 3 mate, 6 attack, 7 dig
    /// and 8 the "more"/option button, so the list needs at least nine entries.
    /// </summary>
    public List<GameObject> allTasksButtons = new List<GameObject>();
    /// <summary>
    /// Every task button currently live, including the shared mate button; Loop repositions them,
    /// and RemoveAllTaskButtons destroys or hides them and then empties the list.
    /// </summary>
    public List<GameObject> currenltyDisplayedTasksButtons = new List<GameObject>();

    /// <summary>
    /// Each entry carries an Ability component whose myName picks which stat of the animal decides
    /// whether the icon stays visible.
    /// </summary>
    public List<GameObject> abilityIcons = new List<GameObject>();
    /// <summary>
    /// Twelve icons filled in pairs from rows 2, 3, 4, 1, 0 and 5 of the animal's gene matrix,
    /// columns 0 then 1.
    /// </summary>
    public List<Image> geneIcons = new List<Image>();

    public List<Sprite> allGeneIcons = new List<Sprite>();
	/// <summary>
	/// Index 1 is used for males and index 0 for every other Sex value.
	/// </summary>
	public List<Sprite> allSexIcons = new List<Sprite>();
	/// <summary>
	/// Seventeen slots for temperatures -20 to 60 in steps of 5; slot index is (temperature + 20) /
	/// 5, so 25 maps to slot 9.
	/// </summary>
	public List<Image> tempImages = new List<Image>();
	List<Image> ageImages = new List<Image>();
    /// <summary>
    /// Event icons are looked up by fixed indices 0 to 6 in DisplayEventInfo, so at least seven
    /// sprites are needed.
    /// </summary>
    public List<Sprite> iconsEvents = new List<Sprite>();
    public List<Sprite> ageIcons = new List<Sprite>();
	/// <summary>
	/// Age bar slots; DisplayAnimalInfos needs at least inMaxAge entries and more than inDamage
	/// entries.
	/// </summary>
	public List<GameObject> ageGameObjects = new List<GameObject>();

    /// <summary>
    /// Parallel to tempImages: entry k colors the slot for temperature -20 + 5k.
    /// </summary>
    public List<Color> temperatureColors = new List<Color>();

    public GameObject tutorialOverlay;
    public GameObject carnivoreOverlay;
    public GameObject infoOverlay;

    /// <summary>
    /// Single mate button created once in Start and reused for the rest of the scene;
    /// RemoveAllTaskButtons only hides it.
    /// </summary>
    GameObject mateButton;
    public GameObject containerBerryTextandImage;

    public Animator berryAnimator;
    /// <summary>
    /// Taken from berryDisplay in Start; Loop switches it between the low-food warning and an idle
    /// state.
    /// </summary>
    Animator foodAnimator;

    public RectTransform uiCanvas;
    public Camera uiCamera;
    public EventSystem eventsystem;
    /// <summary>
    /// Set when the player opens the achievement menu; together with openendGeneUnlocking it
    /// completes the tutorial achievement check in Loop.
    /// </summary>
    public bool openedAchievements;
    /// <summary>
    /// Set when the gene unlocking menu is opened; in this class it is only ever set to true.
    /// </summary>
    bool openendGeneUnlocking;

    public GameObject uiGameObject;
    public GameObject geneUnlockingButton;

    #endregion

    #region private fields
    /// <summary>
    /// Option buttons that ButtonMore creates inside taskButtonsBG; the next ButtonMore call
    /// destroys them before doing anything else.
    /// </summary>
    List<GameObject> displayedTaskOptions = new List<GameObject>();
    /// <summary>
    /// Fields that received a task button in the last pass; DisplayTaskButtons resets their
    /// possibleTaskCount and taskButtonList before building new buttons.
    /// </summary>
    List<Field> fieldsWithTaskButtons = new List<Field>();

    #endregion

    /// <summary>
    /// Initialize the components of this manager
    /// </summary>
    void Start () {

        UnityEngine.Debug.Log("GUIManager Start");
		// Both animators are cached here because Loop plays a state on foodAnimator on every call.
		berryAnimator = berryImageForAnimation.GetComponent<Animator>();
        foodAnimator = berryDisplay.GetComponent<Animator>();
        // The mate button is made from prefab index 3 and parked at -5000,-5000, so it stays out
        // of view until DisplayMateButton moves it over an animal.
        mateButton = Instantiate(allTasksButtons[3],new Vector3(-5000, -5000, 0),Quaternion.identity) as GameObject;
        // The listener reads the partner through mateButton's own field, so the single instance
        // serves every mating target it is later moved to.
        mateButton.GetComponent<Button>().onClick.AddListener(() => ButtonMateAnimals(mateButton.GetComponent<ButtonTask>()));
        mateButton.GetComponent<ButtonTask>().myTask = AnimalTasks.Mate;
        // With false, the parked position is kept as a local offset under taskButtonCanvas, so the
        // button still starts far outside the visible area.
        mateButton.transform.SetParent(taskButtonCanvas, false);
        // The animal panel starts hidden; HideObjectInfo reopens it only once the tutorial is over
        // and an animal is held.
        animalInfoCanvas.gameObject.SetActive(false);
        CreateScrollList achievementList = this.GetComponent<CreateScrollList>();
        // The achievement list is built once with every type; the menu later only filters these
        // entries through FilterAchievementButtons.
        achievementList.PopulateList(AchievementTypes.All, chef.Achievements);
    }

    /// <summary>
    /// Refreshes the HUD from shared state on each call: day and berry counters, the low-food
    /// animation, the gene-point display and its color, and the screen position of every task
    /// button while an animal is held.
    /// </summary>
    public void Loop()
    {
        if (Input.GetMouseButtonDown(0) && !CheckIfMouseOverUI() && uiGameObject == null)
        {          
        }
        // Escape toggles the settings panel the same way a settings button would.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandleSettingsImage();
        }
        this.textDaysSurvived.text = "Days survived: " + PhasesManager.daysSurvived;
        this.textFood.text = chef.Ressources.berryCount.ToString();
        // The tutorial achievement counts as done once both the achievement menu and the gene
        // unlocking menu have been opened while it is the active step. Clearing it here also hides
        // the tutorial text and the achievement banner.
        if (AchievementManager.currentlyActiveAchivement != null && openedAchievements && openendGeneUnlocking && AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialAchievements)
        {
            AchievementManager.currentlyActiveAchivement = null;
            tutorialTextDisplay.SetActive(false);
            currentlyDisplayedAchievement.gameObject.SetActive(false);


        }

        // At 3 berries or fewer the warning animation is played, otherwise the "Nothing" state.
        // Play is issued on every call, so the animator always follows the current count.
        if (chef.Ressources.berryCount <= 3)
        {
            foodAnimator.Play("TempGUINeedFoodAnimation");
        }
        else
        {
            foodAnimator.Play("Nothing");
        }
        // While an animal is held, every button is moved to its field's current screen position on
        // each call, so buttons follow the world when the camera moves. Each entry must have
        // myField set, or the position lookup fails.
        if (AnimalManager.animalInHand)
        {
            foreach (GameObject taskButton in currenltyDisplayedTasksButtons)
            {

                if (taskButton.GetComponent<ButtonTask>().myTask == AnimalTasks.Mate)
                {
                    // The mate button is lifted 1.5 units above its field so it sits over the
                    // animal's head; this value replaces the 1.7 offset set when the button was
                    // first shown.
                    taskButton.transform.position = uiCamera.WorldToScreenPoint(taskButton.GetComponent<ButtonTask>().myField.transform.position + new Vector3(0, 1.5f, 0));
                }
                else
                {
                    taskButton.transform.position = uiCamera.WorldToScreenPoint(taskButton.GetComponent<ButtonTask>().myField.transform.position);
                }
            }
        }
        // The gene-point text is rewritten on every call, so it follows changes made by
        // GeneManager or RessourcesManager without any extra notification.
        this.geneUnlockingCostTextObject.text = string.Empty + RessourcesManager.genePoints;

        // The clamp runs after textFood was written earlier in this call, so the text shows the
        // value from before clamping until the next call.
        if (this.chef.Ressources.berryCount < 0)
        {
            this.chef.Ressources.berryCount = 0;
        }
        // Green means at least one gene can be bought right now; for example, 5 points against a
        // cost of 5 shows green.
        if (RessourcesManager.genePoints >= GeneManager.geneUnlockingCost)
        {
            this.geneUnlockingCostTextObject.color = Color.green;
        }
        else
        {
            this.geneUnlockingCostTextObject.color = Color.black;
        }
        // Under 10 berries the text is red, over 50 green, and 10 to 50 white; for example, 10 is
        // white and 51 is green.
        if (this.chef.Ressources.berryCount < 10)
        {
            this.textFood.color = Color.red;
        }
        else if (this.chef.Ressources.berryCount > 50)
        {
            this.textFood.color = Color.green;
        }
        else
        {
            this.textFood.color = Color.white;
        }
    }

    /// <summary>
    /// Starts a drain effect on the image; several calls on the same image each run their own
    /// coroutine at the same time.
    /// </summary>
    public void FillUpButton(Image inImage)
    {
       StartCoroutine(StartFilling(inImage));
    }

    private IEnumerator StartFilling(Image inImage)
    {
        // The image restarts full and loses 0.05 per frame, so it empties after about 20 frames.
        // Image.fillAmount is clamped to the 0 to 1 range, so the loop ends at 0.
        inImage.fillAmount = 1;
       
        while (inImage.fillAmount > 0)
        {
            inImage.fillAmount -= 0.05f;
            yield return null;
        }

    }

    /// <summary>
    /// Skip the automated tutorial. Turns all other canvases active and activates the world again
    /// </summary>
    public  void ButtonSkipTutorial()
	{
        // Marking the tutorial finished switches task display and movement to their post-tutorial
        // branches. Clearing the active achievement stops the tutorial-step checks that read it.
        AchievementManager.tutorialFinished = true;
        AchievementManager.currentlyActiveAchivement = null;

        // The canvases are reached through chef.Gui here rather than through this instance's own
        // fields.
        this.chef.Gui.tutorialCanvas.gameObject.SetActive(false);
        this.chef.Gui.normalCanvas.gameObject.SetActive(true);

        tutorialTextDisplay.SetActive(false);
        otherInfoCanvas.gameObject.SetActive(false);
        imageGeneUnlocking.gameObject.SetActive(false);
        achievementImage.gameObject.SetActive(false);
	}

    public void ButtonRestartGame()
    {
        // The round is ended before the active scene is loaded again, so the phase logic can close
        // out the current game first.
        this.chef.Phases.EndRound();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ButtonQuitGame()
    {
        Application.Quit();
    }



    public void ButtonLoadTitlescreen()
    {
        // Same order as a restart: end the round, then load the scene named "Startscreen".
        this.chef.Phases.EndRound();
        Application.LoadLevel("Startscreen");
    }




    /// <summary>
    /// Shows a titled info overlay and always hides the animal panel. The overlay itself only
    /// appears after the tutorial, but its texts are set in every case.
    /// </summary>
    public void DisplayObjectInfo(string inTitel, string inText)
    {
        animalInfoCanvas.gameObject.SetActive(false);
        if (AchievementManager.tutorialFinished == true)
        {
            objectInfoCanvas.gameObject.SetActive(true);
        }

        infoOverlayName.text = inTitel;
        infoOverlayText.text = inText;
    }

    public void HideObjectInfo()
    {
        // The animal panel is restored only after the tutorial and only while an animal is held,
        // matching what DisplayObjectInfo hid.
        if (AchievementManager.tutorialFinished == true)
        {
            if (AnimalManager.animalInHand != null)
            {
                animalInfoCanvas.gameObject.SetActive(true);
            }
        }

        objectInfoCanvas.gameObject.SetActive(false);
    }
    public void HandleSettingsImage()
    {
        // Graphic.IsActive is true only when the image is active and enabled in the hierarchy. If
        // a parent is inactive, this call sets the panel active instead of hiding it.
        bool isActive =  imageSettings.IsActive();
        imageSettings.gameObject.SetActive(!isActive);
    }

    /// <summary>
    /// Fills the animal panel. The text values come from the parameters, while ability visibility,
    /// sickness and immunity letters are read from inAnimal. Temperature slots, the age bar, gene
    /// icons and the sex icon are rebuilt on every call, so nothing from a previous animal remains.
    /// </summary>
    public void DisplayAnimalInfos(string inName, int inAge, Sex inSex,  Gene[,] inGeneList, int inMaxAge, int inStrenght, int inGathering, int inTemperatur1, int inTemperatur2, int inMovement, int inDigging, int inSmelling, int inHearing, int inDamage, bool tooHot, bool tooCold, Animal inAnimal)
    {
        this.animalName.text = inName;
        this.animalMovementRadius.text = string.Empty + inMovement;
        this.animalGathering.text = string.Empty + inGathering;
		this.animalStrength.text = string.Empty + inStrenght;
        this.animalDigging.text = string.Empty + inDigging;
        this.animalSmelling.text = string.Empty + inSmelling;
        this.animalHearing.text = string.Empty + inHearing;

        // Every ability icon is first made visible and then hidden when its stat is too low. Move
        // hides only below 0; the other abilities hide below 1. For example, valueDigging 0 hides
        // Dig, while valueMovementRadius 0 keeps Move visible. An ability with no case stays
        // visible.
        for (int i = 0; i < abilityIcons.Count; i++)
        {
            abilityIcons[i].SetActive(true);
            switch (abilityIcons[i].GetComponent<Ability>().myName)
            {
                case AbilityName.Move:
                    if(inAnimal.valueMovementRadius<0)
                    {
                        abilityIcons[i].SetActive(false);
                    }
                    break;

                case AbilityName.Gather:
                    if (inAnimal.valueGathering < 1)
                    {
                        abilityIcons[i].SetActive(false);
                    }
                    break;

                case AbilityName.Attack:
                    if (inAnimal.valueStrength < 1)
                    {
                        abilityIcons[i].SetActive(false);
                    }
                    break;

                case AbilityName.Dig:
                    if (inAnimal.valueDigging < 1)
                    {
                        abilityIcons[i].SetActive(false);
                    }
                    break;

                case AbilityName.Hear:
                    if (inAnimal.valueHearing < 1)
                    {
                        abilityIcons[i].SetActive(false);
                    }
                    break;
                case AbilityName.Smell:
                    if (inAnimal.valueSmelling < 1)
                    {
                        abilityIcons[i].SetActive(false);
                    }
                    break;
                case AbilityName.See:
                    if (inAnimal.valueSeeing < 1)
                    {
                        abilityIcons[i].SetActive(false);
                    }
                    break;

            }
        }

        if(inAnimal.isSick)
        {
            animalSicknessImage.gameObject.SetActive(true);
        }
        else
        {
            animalSicknessImage.gameObject.SetActive(false);
        }
        
		// All temperature slots go grey first, so only the animal's current range is colored
		// afterwards.
		foreach (Image tempImage in tempImages) 
		{
			tempImage.color = Color.grey;
		}
        
        // When both flags are set, the cold text is written last and is the one shown.
        if (tooHot || tooCold)
        {
            temperatureWarning.gameObject.SetActive(true);
            if (tooHot)
            {
                TemperatureWarningText.text = "Too hot\n Action Points -1";
            }
            if (tooCold)
            {
                TemperatureWarningText.text = "Too cold\n Action Points -1";
            }
        }
        else
        {
            temperatureWarning.gameObject.SetActive(false);
        }

		// Walks every integer from inTemperatur1 to inTemperatur2, but only multiples of 5 between
		// -20 and 60 color a slot. For example, a range of 3 to 17 colors the slots for 5, 10 and
		// 15 (indices 5, 6, 7). If inTemperatur1 is above inTemperatur2, nothing is colored.
		for (int i = inTemperatur1; i <= inTemperatur2; i ++)
		{
			if(i == -20)
			{
				SetTemperatureColor(this.tempImages[0], i);
			}
			if (i == -15) 
			{
                SetTemperatureColor(this.tempImages[1], i);
			}
			if (i == -10) 
			{
                SetTemperatureColor(this.tempImages[2], i);
			}
			if (i == -5) 
			{
                SetTemperatureColor(this.tempImages[3], i);
			}
			if (i == 0)
			{
                SetTemperatureColor(this.tempImages[4], i);
			}
			if (i == 5)
			{
                SetTemperatureColor(this.tempImages[5], i);
			}
			if (i == 10)
			{
                SetTemperatureColor(this.tempImages[6], i);
			}
			if (i == 15)
			{
                SetTemperatureColor(this.tempImages[7], i);
			}
			if (i == 20)
			{
                SetTemperatureColor(this.tempImages[8], i);
			}
			if (i == 25)
			{
                SetTemperatureColor(this.tempImages[9], i);
			}
			if (i == 30)
			{
                SetTemperatureColor(this.tempImages[10], i);
			}
			if (i == 35)
			{
                SetTemperatureColor(this.tempImages[11], i);
			}
			if (i == 40)
			{
                SetTemperatureColor(this.tempImages[12], i);
			}
			if (i == 45)
			{
                SetTemperatureColor(this.tempImages[13], i);
			}
			if (i == 50)
			{
                SetTemperatureColor(this.tempImages[14], i);
			}
			if (i == 55)
			{
                SetTemperatureColor(this.tempImages[15], i);
			}
			if (i == 60)
			{
                SetTemperatureColor(this.tempImages[16], i);
			}
		}

		// Example: with inMaxAge 8, slots 7 down to 0 turn grey; then inAge 3 blackens slots 7, 6
		// and 5, and inDamage 2 reddens slots 0 and 1.
		for (int i = 0; i < inMaxAge; i ++)
		{
            // Grey pass walks age slots from the top index down to 0;
            // inMaxAge must not exceed ageGameObjects.Count.
            this.ageGameObjects[inMaxAge - 1 - i].GetComponent<Renderer>().material.color = Color.grey;
		}

        // Age fills downward from the top slot, so inAge must not exceed inMaxAge or the index
        // goes negative.
        for (int i = 0; i < inAge; i++)
        {
            this.ageGameObjects[inMaxAge - 1 - i].GetComponent<Renderer>().material.color = Color.black;
        }

		// Damage fills upward from slot 0, after the age pass. If inAge plus inDamage exceeds
		// inMaxAge, red overwrites black.
		for (int i = 0; i < inDamage; i++)
		{
			this.ageGameObjects [0 + i].GetComponent<Renderer> ().material.color = Color.red;
		}

		// The death marker sits on the first slot above the damage, so inDamage must be smaller
		// than the number of age slots.
		this.ageDeath.transform.position = this.ageGameObjects [0 + inDamage].transform.position;


        // The two immunity values are used as character indices into this 27-character string.
        // Values from 0 to 26 are accepted; anything else throws IndexOutOfRangeException.
        string immunityLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZZ";
        string letter1 = immunityLetters[inAnimal.immunityLetter1].ToString();
        string letter2 = immunityLetters[inAnimal.immunityLetter2].ToString();

        immunityGeneText1.text = letter1;
        immunityGeneText2.text = letter2;
       


        // Sprites are loaded from Resources using the gene name as the path, so each gene needs a
        // sprite asset with exactly that name. The matrix needs at least six rows and two columns.
        geneIcons[0].sprite = Resources.Load(inGeneList[2, 0].myGeneName.ToString(), typeof(Sprite)) as Sprite;
        geneIcons[1].sprite = Resources.Load(inGeneList[2, 1].myGeneName.ToString(), typeof(Sprite)) as Sprite;

        geneIcons[2].sprite = Resources.Load(inGeneList[3, 0].myGeneName.ToString(), typeof(Sprite)) as Sprite;
        geneIcons[3].sprite = Resources.Load(inGeneList[3, 1].myGeneName.ToString(), typeof(Sprite)) as Sprite;

        geneIcons[4].sprite = Resources.Load(inGeneList[4, 0].myGeneName.ToString(), typeof(Sprite)) as Sprite;
        geneIcons[5].sprite = Resources.Load(inGeneList[4, 1].myGeneName.ToString(), typeof(Sprite)) as Sprite;

        geneIcons[6].sprite = Resources.Load(inGeneList[1, 0].myGeneName.ToString(), typeof(Sprite)) as Sprite;
        geneIcons[7].sprite = Resources.Load(inGeneList[1, 1].myGeneName.ToString(), typeof(Sprite)) as Sprite;

        geneIcons[8].sprite = Resources.Load(inGeneList[0, 0].myGeneName.ToString(), typeof(Sprite)) as Sprite;
        geneIcons[9].sprite = Resources.Load(inGeneList[0, 1].myGeneName.ToString(), typeof(Sprite)) as Sprite;

        geneIcons[10].sprite = Resources.Load(inGeneList[5, 0].myGeneName.ToString(), typeof(Sprite)) as Sprite;
        geneIcons[11].sprite = Resources.Load(inGeneList[5, 1].myGeneName.ToString(), typeof(Sprite)) as Sprite;

        // Each icon also remembers its gene, which DisplayAbilityInfos reads to decide which icons
        // to highlight.
        geneIcons[0].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[2, 0]);
        geneIcons[1].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[2, 1]);

        geneIcons[2].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[3, 0]);
        geneIcons[3].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[3, 1]);

        geneIcons[4].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[4, 0]);
        geneIcons[5].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[4, 1]);

        geneIcons[6].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[1, 0]);
        geneIcons[7].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[1, 1]);

        geneIcons[8].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[0, 0]);
        geneIcons[9].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[0, 1]);

        geneIcons[10].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[5, 0]);
        geneIcons[11].GetComponent<GeneIconData>().SetMyDisplayedGene(inGeneList[5, 1]);

        if (inSex == Sex.male)
        {
            this.animalSex.sprite = allSexIcons[1];
        }
        else
        {
            this.animalSex.sprite = allSexIcons[0];
        }

    }

    /// <summary>
    /// Picks temperatureColors[(inValue + 20) / 5] for multiples of 5 from -20 to 60; for example,
    /// 25 gives index 9. Any other value leaves the image's color unchanged.
    /// </summary>
    private void SetTemperatureColor(Image inImage, int inValue)
	{
		if(inValue == -20)
		{
            inImage.color = temperatureColors[0];
		}
		if (inValue == -15) 
		{
			inImage.color = temperatureColors[1];
		}
		if (inValue == -10) 
		{
			inImage.color = temperatureColors[2];
		}
		if (inValue == -5) 
		{
			inImage.color = temperatureColors[3];
		}
		if (inValue == 0)
		{
			inImage.color = temperatureColors[4];
		}
		if (inValue == 5)
		{
			inImage.color = temperatureColors[5];
		}
		if (inValue == 10)
		{
			inImage.color = temperatureColors[6];
		}
		if (inValue == 15)
		{
			inImage.color = temperatureColors[7];
		}
		if (inValue == 20)
		{
			inImage.color = temperatureColors[8];
		}
		if (inValue == 25)
		{
			inImage.color = temperatureColors[9];
		}
		if (inValue == 30)
		{
			inImage.color = temperatureColors[10];
		}
		if (inValue == 35)
		{
			inImage.color = temperatureColors[11];
		}
		if (inValue == 40)
		{
			inImage.color = temperatureColors[12];
		}
		if (inValue == 45)
		{
			inImage.color = temperatureColors[13];
		}
		if (inValue == 50)
		{
			inImage.color = temperatureColors[14];
		}
		if (inValue == 55)
		{
			inImage.color = temperatureColors[15];
		}
		if (inValue == 60)
		{
			inImage.color = temperatureColors[16];
		}
	}

	public void BackToTitle()
	{
		// Loads the title scene directly, without calling EndRound as ButtonLoadTitlescreen does.
		Application.LoadLevel("Startscreen");
	}

    //Called by the End Phase Button, executes the tasks of all animals.
	public void ButtonEndTaskPhase()
	{
		// Calls ForceAnimalToStopWorking on every animal in chef.Animals.allAnimalsList; this
		// class does not itself run any task.
		foreach (Animal tempAnimal in this.chef.Animals.allAnimalsList) 
		{
            tempAnimal.ForceAnimalToStopWorking(); 
            
		}
	}

    /// <summary>
    /// Closes only the three menu panels; the info overlays, the settings panel and the task
    /// buttons are left as they are.
    /// </summary>
    public void CloseAllOpenWindows()
    {
        imageGeneUnlocking.gameObject.SetActive(false);
        imageEvents.gameObject.SetActive(false);
        achievementImage.gameObject.SetActive(false);

    }

    public void ButtonOpenAchievements()
    {
        // Toggles the menu. Opening it closes the gene and event panels, resets the filter to all
        // types, and records the visit for the tutorial check in Loop.
        if (achievementImage.gameObject.activeSelf == false)
        {
            UnityEngine.Debug.Log("Open achievement menu");
            openedAchievements = true;
            CreateScrollList achievementList = this.GetComponent<CreateScrollList>();
            achievementImage.gameObject.SetActive(true);
            imageGeneUnlocking.gameObject.SetActive(false);
            imageEvents.gameObject.SetActive(false);

            achievementList.FilterAchievementButtons(AchievementTypes.All);
        }
        else
        {
            achievementImage.gameObject.SetActive(false);
        }
    }

    public void ButtonOpenGeneUnlocking()
    {
        // Toggles the gene menu the same way. The message depends on whether allGenes still holds
        // more entries than allUnlockedGenes.
        if (imageGeneUnlocking.gameObject.activeSelf == false)
        {
            UnityEngine.Debug.Log("Open gene unlocking menu");
            openendGeneUnlocking = true;
            imageGeneUnlocking.gameObject.SetActive(true);
            achievementImage.gameObject.SetActive(false);
            imageEvents.gameObject.SetActive(false);
            if (GeneManager.allGenes.Count > GeneManager.allUnlockedGenes.Count)
            {
                geneUnlockingCostText.text = "Unlock a gene by clicking on it\nOne gene costs " + GeneManager.geneUnlockingCost + " gene points";
            }
            else
            {
                geneUnlockingCostText.text = "You unlocked all the genes. Awesome work!";
            }
        }
        else
        {
            imageGeneUnlocking.gameObject.SetActive(false);
        }
    }
    public void ButtonSortAchievements(string inButtonName)
    {
        CreateScrollList achievementList = this.GetComponent<CreateScrollList>();

        // Button names map to achievement filters; an unknown name leaves the current filter as it
        // is.
        switch (inButtonName)
        {
            case "all":
                achievementList.FilterAchievementButtons(AchievementTypes.All);
                break;

            case "breed":
                achievementList.FilterAchievementButtons(AchievementTypes.Breed);
                break;

            case "have":
                achievementList.FilterAchievementButtons(AchievementTypes.Have);
                break;

            case "explore":
                achievementList.FilterAchievementButtons(AchievementTypes.Explore);
                break;

            case "tutorial":
                achievementList.FilterAchievementButtons(AchievementTypes.Tutorial);
                break;
            case "other":
                achievementList.FilterAchievementButtons(AchievementTypes.Other);
                break;
            case "survive":
                achievementList.FilterAchievementButtons(AchievementTypes.Survive);
                break;

            default:
                break;
        }
    }

    public void ButtonCloseEvents()
    {
        this.imageEvents.gameObject.SetActive(false);
        // Marks the night's events as handled for chef.Events and resets the event text color to
        // black.
        chef.Events.eventsFinished = true;
        textEvents.color = Color.black;
    }

    public void ButtonShowNextEvents()
    {
        // Advances to the next event and shows it with its 1-based number and the totals. The
        // incremented index must stay below eventsHappeningThisNight.Count, or the indexer throws.
        chef.Events.currentlyDislayedEventNumber++;
        chef.Events.ExecuteEvent(chef.Events.eventsHappeningThisNight[chef.Events.currentlyDislayedEventNumber],
        chef.Events.currentlyDislayedEventNumber+1, 
        chef.Events.eventsHappeningThisNight.Count, 
        chef.Events.newEvents.Count);          
    }


    //Event Info Text
    public void DisplayEventInfo(EventName inEvent, string inText)
    {
        // Acts as a toggle: if the event panel is already open, the call only closes it, and
        // inText is not shown.
        if (imageEvents.gameObject.activeSelf == false)
        {

            imageGeneUnlocking.gameObject.SetActive(false);
            achievementImage.gameObject.SetActive(false);
            imageEvents.gameObject.SetActive(true);
            textEvents.text = inText;
            buttonCloseEvents.gameObject.SetActive(true);
            // Each event picks a fixed index in iconsEvents; an event without a case keeps the
            // previous icon.
            switch (inEvent)
            {
                case EventName.Rain:
                    chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[2];
                    break;

                case EventName.NewCarnivore:
                    chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[0];
                    break;

                case EventName.HotterClimate:
                    chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[6];
                    break;

                case EventName.CoolerClimate:
                    chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[5];
                    break;

                case EventName.Sickness:
                    chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[3];
                    break;

                case EventName.SurpriseSex:
                    chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[4];
                    break;

                case EventName.Draught:
                    chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[1];
                    break;

                default:
                    break;

                    
            }
        }
        else
        {
            imageEvents.gameObject.SetActive(false);
        }
	}

    //Displays the task button to dig up food
	private GameObject CheckDisplayDigButton(Field inField, Animal inAnimal)
	{
		// Digging is offered only on a completely empty field: no animal, prey, carnivore or field
		// objects, a held animal with valueDigging above 0, and no dig-up object already there.
		if (!inField.animalOnMe && !inField.preyOnMe && !inField.HasCarnivoreOnIt() && inField.fieldObjects.Count == 0 && inAnimal.valueDigging > 0) 
		{
			if(inField.GetDigUp() == null && inField.animalOnMe == null)
			{
				UnityEngine.Debug.Log ("Digging is possible");

				// Prefab 7 is used. The listener captures this button and the field, so the click
				// digs exactly here. The button is parented but not positioned; the caller places
				// it.
				GameObject taskButton = Instantiate(allTasksButtons[7]);
				taskButton.GetComponent<Button>().onClick.AddListener(() => ButtonDig(taskButton.GetComponent<ButtonTask>(), inField));
				taskButton.GetComponent<ButtonTask>().myTask = AnimalTasks.DigUpFood;
				taskButton.transform.SetParent(taskButtonCanvas, false);
				
				// Each registering method raises possibleTaskCount whenever it adds to
				// taskButtonList. DisplayTaskButtons relies on that list to decide when a "more"
				// button is needed.
				inField.possibleTaskCount++;
				inField.taskButtonList.Add(taskButton);
				return taskButton;
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}

	}

    //Displays the mate button specificly over a males head
    public GameObject DisplayMateButton(Field inField, Animal inAnimal)
    {
        // Reuses the one mate button created in Start. Each call adds it to
        // currenltyDisplayedTasksButtons again and points it at inField, whose animalOnMe
        // ButtonMateAnimals uses as the partner.
        mateButton.gameObject.SetActive(true);
        mateButton.transform.position = uiCamera.WorldToScreenPoint(inAnimal.myField.transform.position + new Vector3(0, 1.7f, 0));
        currenltyDisplayedTasksButtons.Add(mateButton);
        mateButton.GetComponent<ButtonTask>().myField = inField;
        // Moved to the last sibling so it draws above the other task buttons on the canvas.
        mateButton.transform.SetAsLastSibling();
        return mateButton;
    }

    public void HideMateButton()
    {
        // The button is only deactivated, so it keeps its listener and can be shown again by
        // DisplayMateButton.
        mateButton.gameObject.SetActive(false);
    }

    //Displays the attack button
    private GameObject CheckDisplayAttackButton(Field inField, Animal inAnimal)
	{
		// An attack is offered when any one of three conditions holds. First, a prey is present,
		// the animal's strength at least matches its defense, and it is not cautious. Second, a
		// carnivore is present and the field has no object of the Hidder function type. Third, the
		// field has a berry bush and strength is above 2.
		if((inField.preyOnMe != null && inAnimal.valueStrength >= inField.preyOnMe.GetComponent<Prey_Rabbit>().defense && inField.preyOnMe.GetComponent<Prey_Rabbit>().isCautious == false 
            || (inField.HasCarnivoreOnIt() && inField.HasObjectOfFunctionType(FieldFunctionType.Hidder) == false ) || (inField.GetBerryBush() && inAnimal.valueStrength > 2)))
		{
            UnityEngine.Debug.Log ("ATTACKING POSSIBLE");
			GameObject taskButton = Instantiate(allTasksButtons[6]);
			// The branch order decides the task. A field with both a prey and a carnivore skips
			// this branch and gets AttackPredator.
			if(inField.preyOnMe && inField.HasCarnivoreOnIt() == false)
			{
				taskButton.GetComponent<Button>().onClick.AddListener(() => ButtonAttackPrey(taskButton.GetComponent<ButtonTask>()));
				taskButton.GetComponent<ButtonTask>().myTask = AnimalTasks.AttackPrey;
				taskButton.GetComponent<ButtonTask>().myPrey = inField.preyOnMe.GetComponent<Prey_Rabbit>();

				inField.possibleTaskCount ++;
				inField.taskButtonList.Add(taskButton);
				return taskButton;
			}
			else if(inField.HasCarnivoreOnIt())
			{
				// The target carnivore is stored on the button, so the predator handler gets it
				// from the button rather than from the field.
				taskButton.GetComponent<ButtonTask>().myTask = AnimalTasks.AttackPredator;

				if(inField.GetCarnivoreOnIt() != null)
				{
					taskButton.GetComponent<ButtonTask>().myCarnivore = inField.GetCarnivoreOnIt();
					taskButton.GetComponent<Button>().onClick.AddListener(() => ButtonAttackPredator(taskButton.GetComponent<ButtonTask>()));
					inField.taskButtonList.Add(taskButton);
					inField.possibleTaskCount ++;
					return taskButton;
				}
				else
				{
					return null;
				}
			}
            else if (inField.GetBerryBush()&& inAnimal.valueStrength>2)
            {
                // Attacking the bush uses the environment task; the handler still receives the
                // button.
                taskButton.GetComponent<ButtonTask>().myTask = AnimalTasks.AttackEnvironment;
                taskButton.GetComponent<ButtonTask>().myCarnivore = inField.GetCarnivoreOnIt();
                taskButton.GetComponent<Button>().onClick.AddListener(() => ButtonAttackEnvironment(taskButton.GetComponent<ButtonTask>()));
                inField.taskButtonList.Add(taskButton);
                inField.possibleTaskCount++;
                return taskButton;
            }
			else
			{
				return null;
			}


		}
		else
		{
			return null;
		}
	}

    //Displays gather button
	private GameObject CheckDisplayGatherButton(Field inField, Animal inAnimal)
	{
        // Gathering needs one of the three berry bush types or a cactus on the field, a held
        // animal with valueCollecting above 0, and at least one collectable berry left on the
        // field's berry bush.
        if (inField.HasObjectOfType(FieldObjectType.BerryBushGrass) || inField.HasObjectOfType(FieldObjectType.BerryBushDesert) || inField.HasObjectOfType(FieldObjectType.BerryBushTundra) || inField.HasObjectOfType(FieldObjectType.Cactus))
		{
			if(inAnimal.valueCollecting > 0 && inField.GetBerryBush().amountBerriesCollectable > 0)
			{
				UnityEngine.Debug.Log ("GATHERING IS POSSIBLE");
				// Prefab 2 is used, and the listener captures the field. Parenting and positioning
				// are left to DisplayNeighborTaskButton.
				GameObject taskButton = Instantiate (allTasksButtons[2]);
				taskButton.GetComponent<Button>().onClick.AddListener(() => ButtonCollectBerries(inField));
				taskButton.GetComponent<ButtonTask>().myTask = AnimalTasks.CollectFood;

				inField.possibleTaskCount ++;
				inField.taskButtonList.Add(taskButton);
				return taskButton;
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
	}

    private GameObject DisplayMoreButton(Field inField, Animal inAnimal)
    {
        // A "more" button is made only when the field has more than one registered task. It is not
        // counted in possibleTaskCount or added to taskButtonList.
        if(inField.possibleTaskCount>1)
        {
            GameObject taskButton = Instantiate(allTasksButtons[8]);
            taskButton.GetComponent<Button>().onClick.AddListener(() => ButtonMore(inField));
            return taskButton; 
        }
        else
        {
            return null;
        }
    }

    //Displays explore button
    private GameObject CheckDisplayScoutButton(Field inField, Animal inAnimal)
	{
        // Scouting is offered on any field holding an object of the Hidder function type, with no
        // check on the animal's stats.
        if(inField.HasObjectOfFunctionType(FieldFunctionType.Hidder))
        {
            UnityEngine.Debug.Log("SCOUTING IS POSSIBLE");
            GameObject taskButton = Instantiate(allTasksButtons[1]);
            taskButton.GetComponent<Button>().onClick.AddListener(() => ButtonExplore(inField));
            taskButton.GetComponent<ButtonTask>().myTask = AnimalTasks.Explore;

            inField.taskButtonList.Add(taskButton);
            inField.possibleTaskCount++;
            return taskButton;
        }
        else
        {
            return null;
        }

	}

	private GameObject DisplayMoveButton(Field inField, Animal inAnimal)
	{
		// A move button needs a free, walkable field that has no task button yet. The myTaskButton
		// check keeps a field from getting a second move button when it appears twice in the
		// territory list.
		if (!inField.animalOnMe && !inField.HasCarnivoreOnIt() && !inField.preyOnMe && inField.myTaskButton == null && inField.GetWalkable()) 
		{
			GameObject taskButton = null;
			

            // Unlike the check methods, this one parents, positions and records the button itself,
            // so the caller only has to note the field.
            taskButton = Instantiate(this.allTasksButtons[0]);

            taskButton.transform.SetParent (taskButtonCanvas, false);
			taskButton.transform.position = uiCamera.WorldToScreenPoint(inField.transform.position);
			currenltyDisplayedTasksButtons.Add(taskButton);
			
			// Setting myTaskButton marks the field as occupied until RemoveAllTaskButtons clears
			// it again.
			inField.myTaskButton = taskButton.GetComponent<Button>();
			taskButton.GetComponent<ButtonTask>().myField = inField;
			taskButton.GetComponent<Button>().onClick.AddListener(() => ButtonMove(taskButton));
			taskButton.GetComponent<ButtonTask>().myTask = AnimalTasks.Move;
			inField.possibleTaskCount ++;
			inField.taskButtonList.Add(taskButton);

			return taskButton;
		}
		else
		{

			return null;
		}
	}

    //Called when an action has been taken
	public void HandleTaskButtons()
	{
		// Removal must come first: it clears each field's myTaskButton, without which
		// DisplayMoveButton would refuse every field that already had a button.
		RemoveAllTaskButtons();
		DisplayTaskButtons();
	}

    //Called to start handling Task Buttons 1 frame delayed. This gives Unity time to process adding components after the last action.
	public void StartHandleTaskButtonsDelayed()
	{
		// Used when a task has just changed the scene, so the rebuild runs on a later frame
		// instead of during the current one.
		StartCoroutine(HandleTaskButtonsDelayed());
	}

    //1 frame delayed call
	private IEnumerator HandleTaskButtonsDelayed()
	{
		// WaitForSeconds resumes no earlier than the next frame, so this short wait gives a delay
		// of at least one frame.
		yield return new WaitForSeconds(0.001f);
		HandleTaskButtons();
	}

    //Displays only the move button for the territory - check if its a valid field
	private void DisplayTerritoryTaskButton(Field tempFieldTerritory)
	{
		Animal tempAnimal = AnimalManager.animalInHand;
        // After the tutorial canMove gates movement. During the tutorial only the listed steps
        // allow moves; the current step is read only then, as it is cleared when the tutorial ends.
        if (AchievementManager.tutorialFinished == true && AnimalManager.animalInHand.canMove || AchievementManager.tutorialFinished == false && (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialMoveAnimal || AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialFindAnimal || AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialBirth))
        {
            // Set only in the find-animal tutorial step, where it records whether the held animal
            // already stands next to the hidden animal.
            bool actionPossible = false;
            if (AchievementManager.tutorialFinished == false)
            {
                // In the birth tutorial step, only territory fields with a nest get a move button.
                if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialBirth)
                {
                    if (tempFieldTerritory.GetNest() != null)
                    {
                        DisplayMoveButton(tempFieldTerritory, AnimalManager.animalInHand);
                        fieldsWithTaskButtons.Add(tempFieldTerritory);
                    }
                }
                else if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialFindAnimal)
                {
                    // In the find-animal step, moves are offered only until the animal is adjacent
                    // to the hidden animal, and only onto fields bordering the hiding field, which
                    // steers the animal toward it.
                    actionPossible = chef.Animals.CheckIfAnimalSitsNextToHiddenAnimal();
                    if (actionPossible == false && tempFieldTerritory.GetCurrentFieldNeighbors().Contains(chef.Animals.GetFieldWhereTutorialAnimalIsHidding()))
                    {
                        DisplayMoveButton(tempFieldTerritory, AnimalManager.animalInHand);
                        fieldsWithTaskButtons.Add(tempFieldTerritory);
                    }
                }
                else
                {
                    // Covers the move-animal step: every territory field may get a move button.
                    DisplayMoveButton(tempFieldTerritory, AnimalManager.animalInHand);
                    fieldsWithTaskButtons.Add(tempFieldTerritory);
                }
            }
            else//Not Tutorial Phase anymore
            {
                DisplayMoveButton(tempFieldTerritory, AnimalManager.animalInHand);
                fieldsWithTaskButtons.Add(tempFieldTerritory);
            }
        }

        // Runs once per territory field, even when no button was added. Each pass sends every
        // listed button to the first sibling, behind later canvas children.
        foreach (GameObject tempButton in currenltyDisplayedTasksButtons)
        {
            tempButton.transform.SetAsFirstSibling();
        }
	}

    //Displays the wider neigbour ring of tasks - Displays all possible tasks on each field. Only displays forst two on each filed, others over more button.
	private void DisplayNeighborTaskButton(Field tempField)
	{
		Animal tempAnimal = AnimalManager.animalInHand;

		GameObject taskButton = null;
		GameObject taskButtonDig = null;
		GameObject taskButtonAttack = null;
		GameObject taskButtonGather = null;
		GameObject taskButtonScout = null;


        // After the tutorial, an animal that may act is checked for dig, attack, gather and scout
        // in that order. Each non-null result replaces taskButton, so the last match is the one
        // shown. For example, a field offering both gather and scout shows scout, and the rest are
        // reached through the "more" button.
        if (AchievementManager.tutorialFinished == true)
        {
            if (tempAnimal.canPerformTask == true)
            {
                taskButtonDig = CheckDisplayDigButton(tempField, tempAnimal);

                if (taskButtonDig != null)
                {
                    taskButton = taskButtonDig;
                }

                taskButtonAttack = CheckDisplayAttackButton(tempField, tempAnimal);

                if (taskButtonAttack != null)
                {
                    taskButton = taskButtonAttack;
                }

                taskButtonGather = CheckDisplayGatherButton(tempField, tempAnimal);

                if (taskButtonGather != null)
                {
                    taskButton = taskButtonGather;
                }

                taskButtonScout = CheckDisplayScoutButton(tempField, tempAnimal);

                if (taskButtonScout != null)
                {
                    taskButton = taskButtonScout;
                }
            }
              
        }
        else if(AchievementManager.tutorialFinished==false)
        {
            // During the tutorial, only the button for the current step is looked up. Steps
            // without a case here leave the field without an action button.
            if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialScout)
            {
                UnityEngine.Debug.Log("Tutorial - Display Scout Buttons only");
                taskButtonScout = CheckDisplayScoutButton(tempField, tempAnimal);
                taskButton = taskButtonScout;
            }
            else if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialFood)
            {
                UnityEngine.Debug.Log("Tutorial - Display Gather Buttons only");
                taskButtonGather = CheckDisplayGatherButton(tempField, tempAnimal);
                taskButton = taskButtonGather;
            }
            else if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialMate)
            {
                UnityEngine.Debug.Log("Tutorial - Display Mate Buttons only");
                // The mate step ignores tempField and always shows the mate button over the
                // starting female, if she exists.
                if (chef.Animals.startAnimalFemale != null)
                {
                    this.DisplayMateButton(chef.Animals.startAnimalFemale.myField, chef.Animals.startAnimalFemale);
                }

            }
            else if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialFindAnimal)
            {
                UnityEngine.Debug.Log("Tutorial - Display Scout + Movement Buttons only");
                bool actionPossible =  chef.Animals.CheckIfAnimalSitsNextToHiddenAnimal();
                UnityEngine.Debug.Log("Animal sits next to hidding animal " + actionPossible);
                // Scouting is offered only when the held animal is already adjacent to the hidden
                // animal and this field's hiding place is the one flagged as holding something.
                if (actionPossible && tempField.GetHidingPlace() != null)
                {
                    if (tempField.GetHidingPlace().eventSomethingHidding == true)
                    {
                        taskButtonScout = CheckDisplayScoutButton(tempField, tempAnimal);
                        taskButton = taskButtonScout;
                    }
                }
            }
            else if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialFindNest)//For the last scenario - discover the hollow to get to the egg
            {
                UnityEngine.Debug.Log("Tutorial - Display Scout + Movement Buttons only");
                taskButtonScout = CheckDisplayScoutButton(tempField, tempAnimal);
                taskButton = taskButtonScout;
            }

        }


       

		if(taskButton != null)
		{
			// Only the chosen button is parented and placed at the field. It becomes the field's
			// myTaskButton, and the field is recorded so the next pass resets its counters.
			taskButton.transform.SetParent(taskButtonCanvas, false);
			taskButton.transform.position = uiCamera.WorldToScreenPoint(tempField.transform.position);
			currenltyDisplayedTasksButtons.Add(taskButton);
			
			tempField.myTaskButton = taskButton.GetComponent<Button>();
			taskButton.GetComponent<ButtonTask>().myField = tempField;
			fieldsWithTaskButtons.Add(taskButton.GetComponent<ButtonTask>().myField);
		}

		// The overwritten buttons are listed too, so RemoveAllTaskButtons destroys them with the rest.
		foreach (GameObject overwrittenButton in new GameObject[] { taskButtonDig, taskButtonAttack, taskButtonGather, taskButtonScout })
		{
			if (overwrittenButton != null && overwrittenButton != taskButton)
			{
				// myField is set on the replaced buttons as well, because Loop positions every
				// listed button through its field.
				overwrittenButton.GetComponent<ButtonTask>().myField = tempField;
				currenltyDisplayedTasksButtons.Add(overwrittenButton);
			}
		}

	}

    //Display all task buttons
    public void DisplayTaskButtons()
	{
        Animal tempAnimal = AnimalManager.animalInHand;
		// Buttons are built only for a held animal in the TaskWant state; otherwise existing
		// buttons are left as they are.
		if(AnimalManager.animalInHand != null && AnimalManager.animalInHand.GetAnimalState() == AnimalState.TaskWant)
		{
			UnityEngine.Debug.Log ("Display Task Buttons");

			// The counters and lists of fields used in the last pass are reset first, so counts
			// from an earlier selection cannot trigger a "more" button.
			foreach (Field field in this.fieldsWithTaskButtons)
			{
				field.possibleTaskCount = 0;
				field.taskButtonList.Clear();
			}
			fieldsWithTaskButtons.Clear();

			// Territory fields are the animal's surroundings for its movement radius minus one;
			// for example, a radius of 2 passes 1. Each field then gets at most one move button.
			List<Field> territoryFields = chef.Environment.GetFieldNeighbours(tempAnimal.myField, tempAnimal.valueMovementRadius - 1, true);

			foreach (Field tempFieldTerritory in territoryFields)
			{
				this.DisplayTerritoryTaskButton(tempFieldTerritory);
			}

			// Action buttons are built only for the direct neighbours of the animal's field, after
			// the move buttons, so an action button takes over myTaskButton on a field that
			// already had a move button.
			foreach (Field tempField in AnimalManager.animalInHand.myField.GetCurrentFieldNeighbors()) 
			{
				DisplayNeighborTaskButton(tempField);
                // When a field holds more than one button, its first two are hidden and a "more"
                // button is placed in their spot. That button becomes the field's myTaskButton,
                // which ButtonMore reads to open the option panel.
                if(tempField.taskButtonList.Count>1)
                {
                    tempField.taskButtonList[0].gameObject.SetActive(false);
                    tempField.taskButtonList[1].gameObject.SetActive(false);
                    GameObject button = DisplayMoreButton(tempField, tempAnimal);
                    button.transform.SetParent(taskButtonCanvas, false);
                    button.transform.position = uiCamera.WorldToScreenPoint(tempField.transform.position);
                    currenltyDisplayedTasksButtons.Add(button);

                    tempField.myTaskButton = button.GetComponent<Button>();
                    button.GetComponent<ButtonTask>().myField = tempField;
                }
				
			}
		}
	}

    /// <summary>
    /// Shows the ability text and highlights every gene icon whose gene adds a positive amount to
    /// that ability. Highlights build up across calls until HideAbilityInfo clears them. The keys
    /// are "move", "gather", "strenght", "dig", "hear" and "smell". Any other key opens the panel
    /// with its previous text.
    /// </summary>
    public void DisplayAbilityInfos(string ability)
    {
        imageAbilityInfo.gameObject.SetActive(true);
        switch (ability)
        {
            case "move":
                textAbilityInfo.text = "Movement Radius\nHow far you can move with 1 action";
                foreach (Image geneIcon in geneIcons)
                {
                    GeneIconData iconData = geneIcon.GetComponent<GeneIconData>();
                    // Icons with no gene set, or with no highlight object, are skipped, so a
                    // partly configured icon never throws here.
                    if (iconData.GetMyDisplayedGene()!= null && iconData.GetMyDisplayedGene().valueMovementRadius >0)
                    {
                        if(iconData.myHighLight != null)
                        {
                            iconData.myHighLight.gameObject.SetActive(true);
                        }

                    }
                }
                break;


            case "gather":
                textAbilityInfo.text = "Gathering\nHow many berries you gather with 1 action";
                foreach (Image geneIcon in geneIcons)
                {
                    GeneIconData iconData = geneIcon.GetComponent<GeneIconData>();
                    if (iconData.GetMyDisplayedGene() != null && iconData.GetMyDisplayedGene().valueCollectingGene > 0)
                    {
                        if(iconData.myHighLight != null)
                        {
                            iconData.myHighLight.gameObject.SetActive(true);
                        }
                    }
                }
                break;

            case "strenght":
                textAbilityInfo.text = "Strength\nHow much damage you deal with 1 attack";
                foreach (Image geneIcon in geneIcons)
                {
                    GeneIconData iconData = geneIcon.GetComponent<GeneIconData>();
                    if (iconData.GetMyDisplayedGene() != null && iconData.GetMyDisplayedGene().valueStrengthGene > 0)
                    {
                        if(iconData.myHighLight != null)
                        {
                            iconData.myHighLight.gameObject.SetActive(true);
                        }
                    }
                }
                break;

            case "dig":
                textAbilityInfo.text = "Digging\nHow many berries you dig up with 1 action";
                foreach (Image geneIcon in geneIcons)
                {
                    GeneIconData iconData = geneIcon.GetComponent<GeneIconData>();
                    if (iconData.GetMyDisplayedGene() != null && iconData.GetMyDisplayedGene().valueDiggingGene > 0)
                    {
                        if(iconData.myHighLight != null)
                        {
                            iconData.myHighLight.gameObject.SetActive(true);
                        }
                    }
                }
                break;

            case "hear":
                textAbilityInfo.text = "Hearing\nYour ability to identify sounds";
                foreach (Image geneIcon in geneIcons)
                {
                    GeneIconData iconData = geneIcon.GetComponent<GeneIconData>();
                    if (iconData.GetMyDisplayedGene() != null && iconData.GetMyDisplayedGene().valueHearing > 0)
                    {
                        if(iconData.myHighLight != null)
                        {
                            iconData.myHighLight.gameObject.SetActive(true);
                        }
                    }
                }
                break;

            case "smell":
                textAbilityInfo.text = "Smelling\nYour ability to identify scents";
                foreach (Image geneIcon in geneIcons)
                {
                    GeneIconData iconData = geneIcon.GetComponent<GeneIconData>();
                    if (iconData.GetMyDisplayedGene() != null && iconData.GetMyDisplayedGene().valueSmelling > 0)
                    {
                        if(iconData.myHighLight != null)
                        {
                            iconData.myHighLight.gameObject.SetActive(true);
                        }
                    }
                }
                break;

        }

    }

    public void HideAbilityInfo()
    {
        imageAbilityInfo.gameObject.SetActive(false);
        // Every highlight is cleared, whichever ability opened the panel.
        foreach (Image geneIcon in geneIcons)
        {
            GeneIconData iconData = geneIcon.GetComponent<GeneIconData>();
            if (iconData.myHighLight != null)
            {
                iconData.myHighLight.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Called whn the mouse hovers over a sickness icon
    /// </summary>
    public void DisplaySicknessInfo()
    {
        UnityEngine.Debug.Log("Show sickness");
        // The sickness hint shares the gene info panel, so it replaces any gene text shown there.
        imageGeneInfo.gameObject.SetActive(true);
        textGeneInfo.text = "Sickness\nLow immunity can lead to sickness";
    }

    /// <summary>
    /// Hides the currently displayed sickness info
    /// </summary>
    public void HideSicknessInfo()
    {
        UnityEngine.Debug.Log("Hide sickness");
        imageGeneInfo.gameObject.SetActive(false);
    }

    public void DisplayGeneInfos(string geneName)
    {
        // The icon is found by the name "Icon_" followed by geneName, searching the whole scene;
        // the object may be missing, which the branches below allow for.
        UnityEngine.Debug.Log("Display Gene Info " + GameObject.Find("Icon_" + geneName));
        GameObject tempGameObject = GameObject.Find("Icon_" + geneName);
        imageGeneInfo.gameObject.SetActive(true);
        // The two fixed names are handled before any lookup. The immunity text reads
        // chef.Animals.mouseOverAnimal, which must be set while this icon is hovered.
        if (geneName == "ImmunityGene")
        {
            textGeneInfo.text = "\nImmunity: " + chef.Animals.mouseOverAnimal.valueImmunity;
            textGeneInfo.text += "\nHaving the same letter twice causes immunity drop";
        }
        else if (geneName == "FurGene")
        {
            textGeneInfo.text = "\nFur color:\nWill influence camouflage";
            textGeneInfo.text += "\nNot yet implemented";
        }
        else if (tempGameObject != null)
        {
            // The icon's sprite name is compared with each gene name. This matches because
            // DisplayAnimalInfos loads icon sprites using the gene name as the path.
            string spriteName = tempGameObject.GetComponent<Image>().sprite.name;

            foreach (Gene tempGene in GeneManager.allGenes)
            {
                // A matching gene restarts the text with its name and appends a line for each
                // positive stat. Temperature is shown with either sign; for example, -5 reads
                // "Prefered temparature -5°". If several genes match, the last one's text remains.
                if (tempGene.myGeneName.ToString() == spriteName)
                {
                    textGeneInfo.text = tempGene.myGeneName.ToString();
                    if (tempGene.valueStrengthGene > 0)
                    {
                        this.textGeneInfo.text += "\nStrength +" + tempGene.valueStrengthGene;
                    }
                    if (tempGene.valueMovementRadius > 0)
                    {
                        this.textGeneInfo.text += "\nMovement +" + tempGene.valueMovementRadius;
                    }
                    if (tempGene.valueCollectingGene > 0)
                    {
                        this.textGeneInfo.text += "\nGathering +" + tempGene.valueCollectingGene;
                    }
                    if (tempGene.valueTemperaturResistence < 0)
                    {
                        this.textGeneInfo.text += "\nPrefered temparature -" + (-tempGene.valueTemperaturResistence) + "°";
                    }
                    if (tempGene.valueTemperaturResistence > 0)
                    {
                        this.textGeneInfo.text += "\nPrefered temparature +" + tempGene.valueTemperaturResistence + "°";
                    }
                    if (tempGene.valueHearing > 0)
                    {
                        this.textGeneInfo.text += "\nHearing +" + tempGene.valueHearing;
                    }
                    if (tempGene.valueSmelling > 0)
                    {
                        this.textGeneInfo.text += "\nSmelling +" + tempGene.valueSmelling;
                    }
                    if (tempGene.valueDiggingGene > 0)
                    {
                        this.textGeneInfo.text += "\nDigging +" + tempGene.valueDiggingGene;
                    }
                }

            }
        }
    }

    public void HideGeneInfos()
    {
        imageGeneInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Button code for the mating task
    /// </summary>
    /// <param name="inButton"></param>
    public void ButtonMateAnimals(ButtonTask inButton)
    {
        UnityEngine.Debug.Log("Click on Mating Button");
        AnimalManager.animalInHand.myTask = AnimalTasks.Mate;
        // The partner is the animal on the mate button's field, not on inButton's field. The
        // shared mate button is the only one wired to this handler.
        Animal tempAnimal = mateButton.GetComponent<ButtonTask>().myField.animalOnMe;
        chef.Animals.ExecuteTask(AnimalManager.animalInHand, null, tempAnimal, null);
    }

    public void ButtonDig(ButtonTask inButton, Field inField)
    {
        UnityEngine.Debug.Log("Click on Digging Button");
        AnimalManager.animalInHand.myTask = AnimalTasks.DigUpFood;
        // Dig passes both the target field and the button to ExecuteTask.
        chef.Animals.ExecuteTask(AnimalManager.animalInHand, inField, null, inButton);
    }

    public void ButtonCollectBerries(Field inField)
    {
        UnityEngine.Debug.Log("Click on Berry Button");
        AnimalManager.animalInHand.myTask = AnimalTasks.CollectFood;
        chef.Animals.ExecuteTask(AnimalManager.animalInHand, inField, null, null);
        // The flag is raised right after the task is handed over, whatever its outcome.
        chef.Ressources.foodHasBeenCollected = true;
    }

    public void ButtonMore(Field inField)
    {
        UnityEngine.Debug.Log("Click on More Button");
        // The field must hold at least two task buttons; DisplayTaskButtons adds a "more" button
        // only in that case.
        UnityEngine.Debug.Log(inField.taskButtonList[0]);
        UnityEngine.Debug.Log(inField.taskButtonList[1]);

        inField.myTaskButton.transform.SetAsLastSibling();
        // Options from an earlier click are destroyed on every call, whether the panel is about to
        // open or close.
        for (int i = 0; i < displayedTaskOptions.Count; i++)
        {
            Destroy(displayedTaskOptions[i]);
        }
        displayedTaskOptions.Clear();
        // The panel toggles: a second click on any "more" button closes it.
        if (taskButtonsBG.activeSelf)
        {
            taskButtonsBG.SetActive(false);
        }
        else
        {
            if (inField.taskButtonList[0] != null)
            {
                taskButtonsBG.SetActive(true);
                // The panel is placed one unit above the field. It is parented to the field's
                // "more" button so it moves with that button; RemoveAllTaskButtons detaches it
                // before the button is destroyed.
                taskButtonsBG.transform.position = uiCamera.WorldToScreenPoint(inField.transform.position + new Vector3(0, 1, 0));
                taskButtonsBG.GetComponent<MultipleTasksDisplay>().myPosition = taskButtonsBG.transform.position;
                taskButtonsBG.transform.parent = inField.myTaskButton.transform;
                taskButtonsBG.GetComponent<MultipleTasksDisplay>().myTaskButton = inField.myTaskButton.GetComponent<ButtonTask>();


                GameObject taskButton1 = null;

                // Option buttons reuse prefab 8 and are flagged with isTaskSelection. Setting
                // transform.parent afterwards keeps their world position while moving them under
                // the panel.
                taskButton1 = Instantiate(allTasksButtons[8]);
                taskButton1.transform.SetParent(taskButtonCanvas, false);
                taskButton1.transform.parent = taskButtonsBG.transform;

                // Each option stands 2 units further left of the panel, which stays in place.
                taskButton1.transform.position = taskButtonsBG.transform.position + new Vector3(-2, 0, 0);
                taskButton1.GetComponent<ButtonTask>().myField = inField;
                taskButton1.GetComponent<ButtonTask>().isTaskSelection = true;
                displayedTaskOptions.Add(taskButton1);

                // The first hidden button's task, target and sprite are copied onto this option
                // button.
                DisplayMutipleTaskButtonOptions(inField.taskButtonList[0].GetComponent<ButtonTask>(), inField, taskButton1.GetComponent<ButtonTask>());

            }

            if (inField.taskButtonList[1] != null)
            {
                GameObject taskButton2 = null;

                taskButton2 = Instantiate(allTasksButtons[8]);
                taskButton2.transform.SetParent(taskButtonCanvas, false);

                taskButton2.transform.parent = taskButtonsBG.transform;
                // The second option sits 4 units left of the panel, 2 units beyond the first one.
                taskButton2.transform.position = taskButtonsBG.transform.position + new Vector3(-4, 0, 0);
                taskButton2.GetComponent<ButtonTask>().myField = inField;
                taskButton2.GetComponent<ButtonTask>().isTaskSelection = true;
                displayedTaskOptions.Add(taskButton2);
                DisplayMutipleTaskButtonOptions(inField.taskButtonList[1].GetComponent<ButtonTask>(), inField, taskButton2.GetComponent<ButtonTask>());
                UnityEngine.Debug.Log("There are " + displayedTaskOptions.Count + "buttons");
            }


        }

    }

    /// <summary>
    /// Copies the task, sprite and target of a hidden button onto an option button and wires the
    /// matching click handler.
    /// </summary>
    private void DisplayMutipleTaskButtonOptions(ButtonTask inRefButton, Field inField, ButtonTask inTaskButton)
    {
        UnityEngine.Debug.Log("TASK " + inRefButton.myTask);
        // The target references are copied as well, so attack handlers called with the option
        // button still find their prey or carnivore.
        inTaskButton.myTask = inRefButton.myTask;
        inTaskButton.myCarnivore = inRefButton.myCarnivore;
        inTaskButton.myPrey = inRefButton.myPrey;
        inTaskButton.gameObject.GetComponent<Image>().sprite = inRefButton.gameObject.GetComponent<Image>().sprite;

        switch (inRefButton.myTask)
        {
            case AnimalTasks.Move:
                // Move passes the option's own object; ButtonMove reads myField from it, which
                // ButtonMore set to this field.
                inTaskButton.gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonMove(inTaskButton.gameObject));
                break;
            case AnimalTasks.DigUpFood:
                inTaskButton.gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonDig(inTaskButton, inField));
                break;
            case AnimalTasks.Explore:
                inTaskButton.gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonExplore(inField));
                break;
            case AnimalTasks.CollectFood:
                inTaskButton.gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonCollectBerries(inField));
                break;
            case AnimalTasks.AttackPrey:
                inTaskButton.gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonAttackPrey(inTaskButton));
                break;
            case AnimalTasks.AttackPredator:
                inTaskButton.gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonAttackPredator(inTaskButton));
                break;
            case AnimalTasks.AttackEnvironment:
                inTaskButton.gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonAttackEnvironment(inTaskButton));
                break;
            // Tasks without a case, Mate among them, get no click listener on the option button.
            default:
                break;
        }
    }

    //Called when a move button is clicked - triggers the move task
	public void ButtonMove(GameObject inButton)
	{
		UnityEngine.Debug.Log ("Click on Move Button");
		AnimalManager.animalInHand.myTask = AnimalTasks.Move;

		// The destination field comes from the clicked button's ButtonTask, so move buttons and
		// move options both work through myField.
		chef.Animals.ExecuteTask(AnimalManager.animalInHand, inButton.GetComponent<ButtonTask>().myField, null, null);
	}

    //Called when an explore button is clicked - triggers explore task
	public void ButtonExplore(Field inField)
	{
		UnityEngine.Debug.Log ("Click on Explore Button");
		AnimalManager.animalInHand.myTask = AnimalTasks.Explore;
        // Explore passes only the field whose hiding object is to be searched.
        chef.Animals.ExecuteTask(AnimalManager.animalInHand, inField, null, null);

	}

    //Called when an attack prey button is clicked - triggers attack prey
	public void ButtonAttackPrey(ButtonTask inButton)
	{
		UnityEngine.Debug.Log ("Click on Attack Prey Button " + inButton.myPrey);
		AnimalManager.animalInHand.myTask = AnimalTasks.AttackPrey;

        // Attacks pass the animal's own field; the target travels on the button as myPrey.
        chef.Animals.ExecuteTask(AnimalManager.animalInHand, AnimalManager.animalInHand.myField, null, inButton);

	}

    //Called when an attack predator button is clicket - triggers attack predator
	public void ButtonAttackPredator(ButtonTask inButton)
	{
		UnityEngine.Debug.Log("Click on Attack Predator Button, Target " + inButton.myCarnivore);
		AnimalManager.animalInHand.myTask = AnimalTasks.AttackPredator;

        // The predator to attack travels on the button as myCarnivore.
        chef.Animals.ExecuteTask(AnimalManager.animalInHand, AnimalManager.animalInHand.myField, null, inButton);

	}

    public void ButtonAttackEnvironment(ButtonTask inButton)
    {
        UnityEngine.Debug.Log("Click on Attack Environment Button, ");
        AnimalManager.animalInHand.myTask = AnimalTasks.AttackEnvironment;

        // Same call shape as the other attacks; the handler gets everything else from the button.
        chef.Animals.ExecuteTask(AnimalManager.animalInHand, AnimalManager.animalInHand.myField, null, inButton);

    }

    //Called after an action has been taken to remove all task buttons. The mate button is only hidden.
    public void RemoveAllTaskButtons()
	{
		foreach (GameObject tempButton in currenltyDisplayedTasksButtons)
		{
			// Detaching children first keeps taskButtonsBG, which ButtonMore parents under a
			// "more" button, from being destroyed along with that button.
			tempButton.transform.DetachChildren();
			tempButton.GetComponent<ButtonTask>().RemoveToolTip();
			// Clearing the field's link lets DisplayMoveButton accept that field again on the next
			// rebuild.
			if(tempButton.GetComponent<ButtonTask>().myField != null)
			{
				tempButton.GetComponent<ButtonTask>().myField.myTaskButton = null;
			}
            // The shared mate button is hidden instead of destroyed, because Start creates it only
            // once.
            if (tempButton.GetComponent<ButtonTask>().myTask != AnimalTasks.Mate)
            {
                Destroy(tempButton);
            }
            else
            {
                tempButton.SetActive(false);
            }
		}
		currenltyDisplayedTasksButtons.Clear();
		// Hiding the panel also hides the option buttons under it; they are destroyed on the next
		// ButtonMore call.
		taskButtonsBG.SetActive(false);
	}

    public void RemoveOneTaskButton(ButtonTask inButton)
    {
        UnityEngine.Debug.Log("Remove one task button");
        // Handles a single button: tooltip and field link are cleared, and the mate button is left
        // in place.
        inButton.RemoveToolTip();
        if (inButton.myField != null)
        {
            inButton.myField.myTaskButton = null;
        }
        if (inButton.myTask != AnimalTasks.Mate)
        {
            Destroy(inButton.gameObject);
        }
    }

    public void ButtonUnlockGene(Button inButton)
    {
        // The message is refreshed before the attempt and again after a successful unlock, since
        // unlocking the last gene changes it.
        if (GeneManager.allGenes.Count > GeneManager.allUnlockedGenes.Count)
        {
            geneUnlockingCostText.text = "Unlock a gene by clicking on it\nOne gene costs " + GeneManager.geneUnlockingCost + " gene points";
        }
        else
        {
            geneUnlockingCostText.text = "You unlocked all the genes. Awesome work!";
        }
        UnityEngine.Debug.Log("Clicked on button unlock gene");
        // The gene to unlock is chosen by the clicked button's name. With too few points,
        // UnlockNewGene is not called at all. A successful unlock locks the button and shows its
        // "Tick" child.
        if (RessourcesManager.genePoints >= GeneManager.geneUnlockingCost && GeneManager.UnlockNewGene(inButton.name))
        {
            inButton.interactable = false;
            inButton.transform.Find("Tick").gameObject.SetActive(true);
            if (GeneManager.allGenes.Count > GeneManager.allUnlockedGenes.Count)
            {
                geneUnlockingCostText.text = "Unlock a gene by clicking on it\nOne gene costs " + GeneManager.geneUnlockingCost + " gene points";
            }
            else
            {
                geneUnlockingCostText.text = "You unlocked all the genes. Awesome work!";
            }
        }
    }

    public void GUIGameOver()
    {
        
    }


    public bool CheckIfMouseOverUI()
    {
            // Returns EventSystem.IsPointerOverGameObject for the default pointer. Loop uses it so
            // that clicks on the interface are told apart from clicks in the world.
            if(eventsystem.IsPointerOverGameObject())
        {
            return true;
        }
        else
        {
            return false;
        }

    }
}
