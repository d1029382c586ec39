/*
 * Models one grazing creature on the field grid, from creation to death. An animal is set up in
 * one of three ways: by hand as a start animal, at random from unlocked genes that suit a biome,
 * or at birth from a pregnant mother's prepared genes. In each case the gene table feeds
 * SetGeneValues for stats, CreateAnimalModel for body parts and DefineLooks for colour, voice and
 * the action point renderers. Once set up, it subscribes to the phase events in EventsManager: the
 * start of the task phase refreshes action points, readiness and sickness, and the end of the
 * night applies climate, ageing and birth. Mouse callbacks select the animal into the static
 * AnimalManager.animalInHand and offer mating. Damage shortens the remaining lifespan until the
 * manager deletes the animal.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Carnivore is cast from this type in DieOfDamage, so it derives from Animal. Many methods test
/// GetComponent&lt;Carnivore&gt;() to skip or change their herbivore behaviour.
/// </summary>
public class Animal : MonoBehaviour
{

    /// <summary>
    /// Filled in Awake from the Animals member of the GameChef component on the scene object named
    /// "GameChef". Nearly every GUI, resource and spawn call goes through it.
    /// </summary>
    public AnimalManager manager;

    //Properties
    public Sex mySex;
    public string myName;
    public int myAge;
    /// <summary>
    /// Damage taken so far. For herbivores it cuts the lifespan: the animal dies once myAge &gt;
    /// valueMaxAge - myAgeDamage. For a Carnivore it is compared against Carnivore.lifePoints
    /// instead.
    /// </summary>
    public int myAgeDamage;

    /// <summary>
    /// TaskWant means the animal can still be clicked into work or mating. TaskDone means it is
    /// asleep for the rest of the day.
    /// </summary>
    private AnimalState myState;
    public AnimalTasks myTask;
    public AgeLevel myAgeLevel;

    /// <summary>
    /// The field this animal stands on. It supplies the temperature checks, the neighbours for
    /// sickness and mating, and the BirthPlace test. Manual and birth setup also make it the parent
    /// transform.
    /// </summary>
    public Field myField;

    /// <summary>
    /// Base pitch. It starts at 0 and DefineLooks adds a random 1.0–1.2 for females or 0.7–1.0 for
    /// males, so the value ends up being the animal's own voice pitch.
    /// </summary>
    public float myVoice = 0;

    //Can do things
    public bool canMove;
    public bool canPerformTask;
    public bool canMate;

    //Values
    public int valueHunger;
    public int valueCollecting;
    public int valueDigging;
    public int valueCover;
    public int valueBodyWarmth;
    public int valueMaxAge;
    /// <summary>
    /// Action points per day. Adults start at 3, a newborn is set to 0, and GrowUp raises it to 1,
    /// 2 and then 3.
    /// </summary>
    public int valueConstitution = 3;
    public int valueStrength;
    /// <summary>
    /// Overwritten by SetGeneValues, which never leaves it at 0.
    /// </summary>
    public int valueMovementRadius = 2;
    /// <summary>
    /// Index 0 is the lowest tolerated field temperature and index 1 the highest, as read by
    /// CheckTooCold and CheckTooHot.
    /// </summary>
    public int[] valueTempResistence = new int[2];
    public int valueGathering;
    public int valueHearing;
    public int valueSeeing = 1;
    public int valueSmelling;
    public Color valueColor;
    public int valueImmunity;

    //Immunity
    public int immunityLetter1;
    public int immunityLetter2;


    /// <summary>
    /// Compared against valueConstitution - climateMalus to decide whether the animal can still
    /// work today.
    /// </summary>
    public int tasksPerformedToday;

    //Gene Handling
    public Gene[,] myGeneArray = new Gene[GeneManager.geneTypeCount, 2];
    /// <summary>
    /// GiveBirth assigns this array object directly as the newborn's myGeneArray before the newborn
    /// is set up.
    /// </summary>
    public Gene[,] geneArrayMyBaby = new Gene[GeneManager.geneTypeCount, 2];

    /// <summary>
    /// Looks only at the dominant body gene, so a recessive big-body gene in column 1 does not
    /// count.
    /// </summary>
    public bool bigBody
    {
        get
        {
            if (myGeneArray[3, 0].myGeneName == GeneNames.BodyBig)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The newborn is placed at this transform's position in GiveBirth.
    /// </summary>
    public Transform babySlot;
    public bool pregnant;
    /// <summary>
    /// Set in GiveBirth. CheckForMating refuses a female while this reference is non-null; through
    /// Unity's object bool conversion, a destroyed baby also reads as none.
    /// </summary>
    public Animal myBaby;
    /// <summary>
    /// SetBirthValues copies these two values into the newborn's immunity letters.
    /// </summary>
    public int[] immunityArrayMyBaby = new int[2];
    /// <summary>
    /// Growth stage used by GrowUp: 0 baby, 1 child, 2 teen, 3 adult.
    /// </summary>
    private int currentAgeStep;
    /// <summary>
    /// Set only for born animals in SetBirthValues. Age does nothing while it is non-null.
    /// </summary>
    public Animal animalMama;

    //Mutation
    public bool mutant;

    //Variations
    public bool wild;

    //Look at
    private Vector3 lookTarget;
    /// <summary>
    /// Gates LookAtTheMouse. It must be false while the neck holds the sleeping pose from
    /// GoToSleep, or the pose would be overwritten on the next Loop.
    /// </summary>
    public bool lookAt;
    public Quaternion jawRotation;

    //Subobjects
    public GameObject model;
    public GameObject snoutNormal;
    public GameObject snoutFangs;
    public GameObject snoutBigNose;
    public GameObject eyesNormal;
    public GameObject earsMedium;
    public GameObject earsBig;
    public GameObject bodyNormal;
    public GameObject bodyBig;
    public GameObject bodySnow;
    public GameObject bodyLean;
    public GameObject pawNormalLeft;
    public GameObject pawNormalRight;
    public GameObject pawBerryLeft;
    public GameObject pawBerryRight;
    public GameObject pawDigLeft;
    public GameObject pawDigRight;
    public GameObject pawClawLeft;
    public GameObject pawClawRight;
    /// <summary>
    /// A male picks a random entry for his mane in SetAnimalProperties, so this list must not be
    /// empty for males.
    /// </summary>
    public List<Color> maneColors = new List<Color>();


    //Prefabs 
    public GameObject ears;
    public GameObject eyes;
    public GameObject eye1;
    public GameObject eye2;
    public GameObject head;
    public GameObject face;
    public Transform jaw;
    public GameObject mane;
    public Transform neck;
    public GameObject body;
    public GameObject pawLeft;
    public GameObject pawRight;

    //Action points
    public List<Renderer> actionPointRenderer;

    //Visual Elements
    public Light lightSelected;
    public ParticleSystem particlesHearts;

    //Audio
    public List<AudioClip> animalSounds = new List<AudioClip>();
    /// <summary>
    /// Set in SetAnimalProperties from GetComponent&lt;AudioSource&gt;(), the same call Awake uses
    /// for myAudioSource, so both fields point to the same first AudioSource on the object.
    /// </summary>
    public AudioSource audioSourceAnimal;
    public List<AudioClip> selectAnimalSounds = new List<AudioClip>();

    //Mate
    bool mating = false;
    public bool couldMate;

    /// <summary>
    /// Unity runs Awake when the object is instantiated, before the Set*Properties calls that
    /// follow an instantiation. The renderer list created here is therefore the one DefineLooks
    /// later fills.
    /// </summary>
    private void Awake()
    {
        this.manager = GameObject.Find("GameChef").GetComponent<GameChef>().Animals;
        // The subclass hook runs after manager is set, so overrides can already use it.
        OnAwake();
        lookAt = true;
        // A random phase from 0 to 1 of a cycle, so animals created together do not breathe in
        // step.
        breathStart = UnityEngine.Random.Range(0f, 1f);
        Debug.Log(this.ToString());
        actionPointRenderer = new List<Renderer>();
        myAudioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Spawns the particle one unit above the body. Age calls it before DieOfAge, while body still
    /// exists.
    /// </summary>
    public void SpawnDeathByAgeParticle()
    {
        Debug.Log("DeathParticleSpawned");
        Instantiate(myDeathByAgeParticlePlayer, body.transform.position + new Vector3(0, 1f, 0), Quaternion.identity);
    }

    /// <summary>
    /// Same as above, but 0.7 units above the body.
    /// </summary>
    public void SpawnDeathByDamageParticle()
    {
        Debug.Log("DeathParticleSpawned");
        Instantiate(myDeathByDamageParticlePlayer, body.transform.position + new Vector3(0, 0.7f, 0), Quaternion.identity);
    }

    /// <summary>
    /// Loop is not a Unity message, so it only runs when other code calls it. Carnivores skip it
    /// entirely.
    /// </summary>
    public void Loop()
    {
        if (GetComponent<Carnivore>() == null)
        {

            if (this == AnimalManager.animalInHand)
            {
                // The held animal shows its own stats only when the cursor is not on a different
                // animal, so the hover panel from OnMouseEnter is not overwritten every frame.
                if (manager.mouseOverAnimal == null || manager.mouseOverAnimal == this)
                {
                    manager.chef.Gui.DisplayAnimalInfos(myName, myAge, mySex, myGeneArray, valueMaxAge, valueStrength, valueGathering, valueTempResistence[0], valueTempResistence[1], valueMovementRadius,
                        valueDigging, valueSmelling, valueHearing, myAgeDamage, CheckTooHot(), CheckTooCold(), this);
                }
            }

            LookAtTheMouse();

            Breath();
        }
    }

    /// <summary>
    /// Example: constitution 3, climateMalus 1 and 2 tasks done gives 2 &lt; 2, which is false, so
    /// the animal sleeps.
    /// </summary>
    void CheckIfStillActive()
    {
        if (tasksPerformedToday < valueConstitution - climateMalus)
        {
            lookAt = true;
            myState = AnimalState.TaskWant;
        }
        else
        {
            GoToSleep();
        }
    }

    /// <summary>
    /// The cursor is clamped to the screen so the neck never turns toward a point outside the view.
    /// </summary>
    private void LookAtTheMouse()
    {
        if (lookAt == true)
        {
            float x = Mathf.Clamp(Input.mousePosition.x, 0, Screen.width);
            float y = Mathf.Clamp(Input.mousePosition.y, 0, Screen.height);
            // The depth is the camera-to-neck distance divided by 1.1. At a distance of 11 the
            // target lies 10 units from the camera, slightly in front of the neck.
            neck.transform.LookAt(Camera.main.ScreenToWorldPoint(new Vector3(
                x,
                y,
                Vector3.Distance(Camera.main.transform.position, neck.position) / 1.1f)));
        }
    }

    public void ForceAnimalToStopWorking()
    {
        // Setting the counter to the full constitution makes any later CheckIfStillActive with
        // climateMalus at 0 also find no points left.
        tasksPerformedToday = valueConstitution;
        myState = AnimalState.TaskDone;
        GoToSleep();
    }

    /// <summary>
    /// Tilts the neck down to 30 degrees of pitch and keeps yaw and roll. It also removes the
    /// selection light and stops mouse following, which would otherwise undo the tilt.
    /// </summary>
    public void GoToSleep()
    {
        Vector3 taskSelectNeckAngle = new Vector3(30, neck.transform.eulerAngles.y, neck.transform.eulerAngles.z);
        neck.transform.eulerAngles = taskSelectNeckAngle;
        lightSelected.enabled = false;
        lookAt = false;
        myState = AnimalState.TaskDone;
    }

    float breathStart = 0;
    private GameObject myBodyModel;
    private GameObject myBelly;
    public GameObject myDeathByAgeParticlePlayer;
    public GameObject myDeathByDamageParticlePlayer;
    /// <summary>
    /// The day the animal became sick. HandleSickness only acts on later days.
    /// </summary>
    public int sicknessInfectionDay;
    public bool isSick = false;

    //Particles
    public ParticleSystem slashParticle;
    public ParticleSystem hungryParticle;
    public ParticleSystem getSickParticle;
    public ParticleSystem sicknessDamageParticle;


    /// <summary>
    /// Scales the body with a sine wave. When comfortable, the speed is 1.5 rad/s (about a 4.2 s
    /// cycle) and the amplitude is 0.07, giving x of 1±0.007 and y of 1±0.021. Heat speeds this to
    /// 6 rad/s (about 1.05 s) with y of 1±0.028. With a climate malus but neither extreme, or no
    /// malus but an extreme, the scale stays as it was last set.
    /// </summary>
    private void Breath()
    {
        // climateMalus only changes at the end of the night, while the hot and cold checks read
        // the current field temperature, so the two can disagree during the day.
        if (climateMalus > 0)
        {
            if (CheckTooCold())
            {
                float breath = Mathf.Sin(Time.time * 1.5f + Mathf.PI * UnityEngine.Random.Range(0f, 1f)) * 0.07f;
                body.transform.localScale = new Vector3(1 + (breath) * 0.1f, 1 + (breath) * 0.3f, 1);
            }
            else if (CheckTooHot())
            {
                float breath = Mathf.Sin(Time.time * 6 + 2 * Mathf.PI * breathStart) * 0.07f;
                body.transform.localScale = new Vector3(1 + breath * 0.15f, 1 + breath * 0.4f, 1);
            }
        }
        else if (!CheckTooHot() && !CheckTooCold())
        {
            float breath = Mathf.Sin(Time.time * 1.5f + 2 * Mathf.PI * breathStart) * 0.07f;
            body.transform.localScale = new Vector3(1 + (breath) * 0.1f, 1 + (breath) * 0.3f, 1);
        }
    }

    /// <summary>
    /// Shows the points left today on three markers. Renderer 2 lights first (colour 1) and
    /// renderer 0 last; spent markers use colour 0. Renderer 0 shows colour 2 when hot or colour 3
    /// when cold instead. Example: constitution 3, malus 1 and 0 tasks gives 2 points, so renderers
    /// 1 and 2 are lit and renderer 0 shows the climate colour or colour 0.
    /// </summary>
    public void UpdateActionPoints()
    {
        int actionPointsToday = valueConstitution - climateMalus - tasksPerformedToday;

        bool tooHot = false;
        bool tooCold = false;

        if (CheckTooHot())
        {
            tooHot = true;
        }

        if (CheckTooCold())
        {
            tooCold = true;
        }

        // Runs before the renderer count check, so the wake or sleep state still updates when the
        // markers are missing.
        CheckIfStillActive();

        if (actionPointRenderer.Count < 3)
        {
            Debug.LogWarning("Could not update action points, not enough renderers: #" + actionPointRenderer.Count);
            return;
        }

        // Babies show every marker as spent, whatever their point count.
        if (myAgeLevel != AgeLevel.Baby)
        {
            if (actionPointsToday >= 3)
            {
                if (tooHot == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[2];
                }
                else if (tooCold == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[3];
                }
                else
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[1];
                }
                
                actionPointRenderer[1].material.color = manager.chef.Ressources.actionPointColor[1];
                actionPointRenderer[2].material.color = manager.chef.Ressources.actionPointColor[1];
            }
            else if (actionPointsToday == 2)
            {
                if (tooHot == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[2];
                }
                else if (tooCold == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[3];
                }
                else
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[0];
                }

                actionPointRenderer[1].material.color = manager.chef.Ressources.actionPointColor[1];
                actionPointRenderer[2].material.color = manager.chef.Ressources.actionPointColor[1];
            }
            else if (actionPointsToday == 1)
            {
                if (tooHot == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[2];
                }
                else if (tooCold == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[3];
                }
                else
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[0];
                }

                actionPointRenderer[1].material.color = manager.chef.Ressources.actionPointColor[0];
                actionPointRenderer[2].material.color = manager.chef.Ressources.actionPointColor[1];
            }
            else if (actionPointsToday == 0)
            {
                if (tooHot == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[2];
                }
                else if (tooCold == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[3];
                }
                else
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[0];
                }

                actionPointRenderer[1].material.color = manager.chef.Ressources.actionPointColor[0];
                actionPointRenderer[2].material.color = manager.chef.Ressources.actionPointColor[0];
            }
            else if (actionPointsToday < 0)
            {
                if (tooHot == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[2];
                }
                else if (tooCold == true)
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[3];
                }
                else
                {
                    actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[0];
                }

                actionPointRenderer[1].material.color = manager.chef.Ressources.actionPointColor[0];
                actionPointRenderer[2].material.color = manager.chef.Ressources.actionPointColor[0];
            }
        }
        else
        {
            actionPointRenderer[0].material.color = manager.chef.Ressources.actionPointColor[0];
            actionPointRenderer[1].material.color = manager.chef.Ressources.actionPointColor[0];
            actionPointRenderer[2].material.color = manager.chef.Ressources.actionPointColor[0];
        }
    }

    /// <summary>
    /// Heat and cold each cost one point, and the two never add up. It is subscribed to the end of
    /// the night, so the malus applies to the following day.
    /// </summary>
    public void ReactToFieldTemperature()
    {
        if (CheckTooHot() == true)
        {
            climateMalus = 1;
        }
        else if (CheckTooCold() == true)
        {
            climateMalus = 1;
        }
        else
        {
            climateMalus = 0;
        }
    }

    public int climateMalus;

    /// <summary>
    /// Empty in this class and called from Awake. Subclasses can add setup here.
    /// </summary>
    public virtual void OnAwake()
    {

    }

    /// <summary>
    /// Shared setup for every way of creating an animal. For a Carnivore it only resets look and
    /// sickness state and disables mating. For others the order matters: SetGeneValues sorts the
    /// genes by dominance before CreateAnimalModel picks parts from column 0, and DefineLooks then
    /// needs the chosen body for bigBody and gathers the action point and belly renderers.
    /// </summary>
    private void SetAnimalProperties(bool inWild, AgeLevel inAgeLevel, int inAge, Sex inSex, string inName)
    {
        lookAt = true;

        isSick = false;
        sicknessInfectionDay = 0;

        if (GetComponent<Carnivore>() != null)
        {
            Debug.Log("I'm a carnivore, not an animal");
            canMate = false;
        }
        else
        {
            // Sex.unDefined and an empty name mean "generate one", which birth and random setup
            // rely on.
            if (inSex == Sex.unDefined)
            {
                mySex = Animal_PropertyGenerator.GenerateSex();
            }
            else
            {
                mySex = inSex;
            }

            if (inName == string.Empty)
            {
                myName = Animal_PropertyGenerator.GenerateName(mySex);
            }
            else
            {
                myName = inName;
            }

            myAge = inAge;

            myAgeLevel = inAgeLevel;

            myState = AnimalState.TaskWant;

            // Each call adds one more subscription per handler, so a second call would make every
            // handler run twice per event. RemoveEventsWhenDeleted removes one of each.
            AddEventsWhenCreated();

            tasksPerformedToday = 0;

            // The same 20 is used as the full-darkness age in SetMaterialDarkness.
            valueMaxAge = 20;

            climateMalus = 0;

            myAgeDamage = 0;

            wild = inWild;

            pregnant = false;

            SetGeneValues();

            CreateAnimalModel();

            DefineLooks();


            // Reads the immunity letters as they are at this point. Manual and random setup assign
            // them earlier; birth assigns them afterward and repeats this calculation in
            // SetBirthValues.
            valueImmunity = 85;

            if (immunityLetter1 == immunityLetter2)
            {
                // Example: letters 5 and 5 give 85 - 50 = 35.
                valueImmunity -= 50;
            }

            particlesHearts.enableEmission = false;

            audioSourceAnimal = GetComponent<AudioSource>();

            if (mySex == Sex.male)
            {
                // Random.Range with int arguments excludes the upper bound, so the index runs from
                // 0 to Count-1.
                mane.gameObject.GetComponent<Renderer>().material.color = maneColors[UnityEngine.Random.Range(0, maneColors.Count)];
            }
        }
    }

    /// <summary>
    /// Sets up a newborn. The three can- flags are cleared and the baby is turned 180 degrees. It
    /// is scaled to 0.4 with its head enlarged 1.8 times. The three GrowUp steps later multiply the
    /// body by 1.45, 1.45 and 1.15 (about 0.97 overall) and the head by 0.8, 0.8 and 0.9 (about
    /// 1.04 overall).
    /// </summary>
    private void SetBirthValues(Animal inMama, Field inField)
    {
        Debug.Log("A baby is born");
        canMove = false;
        canPerformTask = false;
        canMate = false;

        // The caller must already have put the inherited genes into myGeneArray, because this call
        // computes the stats, the model and the looks from them.
        SetAnimalProperties(false, AgeLevel.Baby, 0, Sex.unDefined, string.Empty);

        transform.rotation = Quaternion.Euler(0, 180, 0);

        transform.localScale *= 0.4f;
        head.transform.localScale *= 1.8f;

        int animalName = UnityEngine.Random.Range(0, 5);

        myField = inField;

        // Parenting to the field makes the baby move with the field when it is raised or lowered
        // on hover.
        transform.parent = myField.transform;
        animalMama = inMama;

        // The letters are only known from the mother here, so the immunity set inside
        // SetAnimalProperties is recalculated just below.
        immunityLetter1 = inMama.immunityArrayMyBaby[0];
        immunityLetter2 = inMama.immunityArrayMyBaby[1];

        lookAt = true;

        valueImmunity = 85;

        if (immunityLetter1 == immunityLetter2)
        {
            valueImmunity -= 50;
        }

    }

    //Create manuell Animal
    public void SetManuellProperties()
    {
        SetManuellProperties("NO_NAME", Sex.male);
    }

    public void SetManuellProperties(string inName, Sex inSex)
    {
        // Carnivores are left untouched by this method.
        if (GetComponent<Carnivore>() == null)
        {
            #region gene call
            // "Adam" takes the first gene set; "Eve" and any other name, such as the parameterless
            // call's "NO_NAME", take the second.
            if (inName == "Adam")
            {
                // Only Adam gets a field here. For the other names myField must already be set
                // before this call, because it is used below.
                myField = manager.chef.Environment.startField;

                myGeneArray[1, 0] = GeneManager.GetGene(GeneNames.EarsMedium);
                myGeneArray[1, 1] = GeneManager.GetGene(GeneNames.EarsMedium);

                myGeneArray[0, 0] = GeneManager.GetGene(GeneNames.EyesNormal);
                myGeneArray[0, 1] = GeneManager.GetGene(GeneNames.EyesNormal);

                myGeneArray[2, 0] = GeneManager.GetGene(GeneNames.SnoutNormal);
                myGeneArray[2, 1] = GeneManager.GetGene(GeneNames.SnoutNormal);

                myGeneArray[3, 0] = GeneManager.GetGene(GeneNames.BodyNormal);
                myGeneArray[3, 1] = GeneManager.GetGene(GeneNames.BodyNormal);

                myGeneArray[4, 0] = GeneManager.GetGene(GeneNames.PawNormal);
                myGeneArray[4, 1] = GeneManager.GetGene(GeneNames.PawNormal);

                myGeneArray[5, 0] = GeneManager.GetGene(GeneNames.FurColor2);
                myGeneArray[5, 1] = GeneManager.GetGene(GeneNames.FurColor3);

                myGeneArray[6, 0] = GeneManager.GetGene(GeneNames.ImmunityGene);
                myGeneArray[6, 1] = GeneManager.GetGene(GeneNames.ImmunityGene);

                immunityLetter1 = 24;
                immunityLetter2 = 3;

                // Each immunity gene also stores its letter.
                myGeneArray[6, 0].immunityLetter = immunityLetter1;
                myGeneArray[6, 1].immunityLetter = immunityLetter2;
            }
            else
            {

                myGeneArray[1, 0] = GeneManager.GetGene(GeneNames.EarsMedium);
                myGeneArray[1, 1] = GeneManager.GetGene(GeneNames.EarsMedium);

                myGeneArray[0, 0] = GeneManager.GetGene(GeneNames.EyesNormal);
                myGeneArray[0, 1] = GeneManager.GetGene(GeneNames.EyesNormal);

                myGeneArray[2, 0] = GeneManager.GetGene(GeneNames.SnoutBigNose);
                myGeneArray[2, 1] = GeneManager.GetGene(GeneNames.SnoutBigNose);

                myGeneArray[3, 0] = GeneManager.GetGene(GeneNames.BodyNormal);
                myGeneArray[3, 1] = GeneManager.GetGene(GeneNames.BodyNormal);

                myGeneArray[4, 0] = GeneManager.GetGene(GeneNames.PawNormal);
                myGeneArray[4, 1] = GeneManager.GetGene(GeneNames.PawNormal);

                myGeneArray[5, 0] = GeneManager.GetGene(GeneNames.FurColor2);
                myGeneArray[5, 1] = GeneManager.GetGene(GeneNames.FurColor1);

                myGeneArray[6, 0] = GeneManager.GetGene(GeneNames.ImmunityGene);
                myGeneArray[6, 1] = GeneManager.GetGene(GeneNames.ImmunityGene);

                immunityLetter1 = 1;
                immunityLetter2 = 21;

                myGeneArray[6, 0].immunityLetter = immunityLetter1;
                myGeneArray[6, 1].immunityLetter = immunityLetter2;
            }
            #endregion gene call

            // Manual animals start as adults aged 2 and are not wild.
            SetAnimalProperties(false, AgeLevel.Adult, 2, inSex, inName);

            // myField must be set by this point. The animal is centred on its field and registered
            // as the field's occupant.
            transform.parent = myField.transform;

            transform.position = myField.transform.position;

            myField.animalOnMe = this;
            lookAt = true;
            canMove = true;
            canPerformTask = true;
            canMate = true;
        }
    }

    //Create random Animal
    public void SetRandomProperties(Field inField, bool completelyRandom)
    {
        if (GetComponent<Carnivore>() != null)
        {
            Debug.Log("I'm a carnivore, not an animal");
        }
        else
        {
            lookAt = false;

            //Ears
            List<Gene> earsGeneList = new List<Gene>();
            List<Gene> eyesGeneList = new List<Gene>();
            List<Gene> snoutGeneList = new List<Gene>();
            List<Gene> bodyGeneList = new List<Gene>();
            List<Gene> pawGeneList = new List<Gene>();
            List<Gene> furGeneList = new List<Gene>();
            List<Gene> immunityGeneList = new List<Gene>();

            // Set per gene while its biomes are scanned and cleared at the end of each iteration,
            // so one gene's match does not carry over to the next.
            bool geneAvailableOnLocation = false;

            foreach (Gene gene in GeneManager.allUnlockedGenes)
            {
                foreach (BiomeType location in gene.myBiomeOccurrenceList)
                {
                    if ((completelyRandom == false) && (inField.biome.type == location))
                    {
                        geneAvailableOnLocation = true;
                    }
                }

                if ((geneAvailableOnLocation == false) && (gene.occurresInEveryBiome == false) && completelyRandom == false)
                {
                    continue;
                }

                switch (gene.myGeneType)
                {
                    case GeneTypes.Ears:
                        earsGeneList.Add(gene);
                        break;
                    case GeneTypes.Eyes:
                        eyesGeneList.Add(gene);
                        break;
                    case GeneTypes.Snout:
                        snoutGeneList.Add(gene);
                        break;
                    case GeneTypes.Body:
                        bodyGeneList.Add(gene);
                        break;
                    case GeneTypes.Paw:
                        pawGeneList.Add(gene);
                        break;
                    case GeneTypes.Fur:
                        furGeneList.Add(gene);
                        break;
                    case GeneTypes.Immunity:
                        immunityGeneList.Add(gene);
                        break;
                }

                geneAvailableOnLocation = false;
            }

            // Ears, eyes, snout and body use the same gene in both columns. Paws and fur draw each
            // column separately.
            myGeneArray[1, 0] = earsGeneList[UnityEngine.Random.Range(0, earsGeneList.Count)];
            myGeneArray[1, 1] = myGeneArray[1, 0];

            myGeneArray[0, 0] = eyesGeneList[UnityEngine.Random.Range(0, eyesGeneList.Count)];
            myGeneArray[0, 1] = myGeneArray[0, 0];

            myGeneArray[2, 0] = snoutGeneList[UnityEngine.Random.Range(0, snoutGeneList.Count)];
            myGeneArray[2, 1] = myGeneArray[2, 0];

            myGeneArray[3, 0] = bodyGeneList[UnityEngine.Random.Range(0, bodyGeneList.Count)];
            myGeneArray[3, 1] = myGeneArray[3, 0];

            myGeneArray[4, 0] = pawGeneList[UnityEngine.Random.Range(0, pawGeneList.Count)];
            myGeneArray[4, 1] = pawGeneList[UnityEngine.Random.Range(0, pawGeneList.Count)];

            myGeneArray[5, 0] = furGeneList[UnityEngine.Random.Range(0, furGeneList.Count)];
            myGeneArray[5, 1] = furGeneList[UnityEngine.Random.Range(0, furGeneList.Count)];

            // Both immunity slots always use the first immunity gene; only the letters vary.
            myGeneArray[6, 0] = immunityGeneList[0];
            myGeneArray[6, 1] = immunityGeneList[0];

            // Int Random.Range excludes 27, so each letter is between 1 and 26.
            immunityLetter1 = UnityEngine.Random.Range(1, 27);
            immunityLetter2 = UnityEngine.Random.Range(1, 27);

            myGeneArray[6, 0].immunityLetter = immunityLetter1;
            myGeneArray[6, 1].immunityLetter = immunityLetter2;

            Debug.Log("TEST " + myGeneArray[5, 0].myGeneType);

            Debug.Log("TEST " + myGeneArray[4, 1].myGeneType);

            // A berry paw on the left may not pair with a berry or claw paw on the right. The
            // right paw then becomes the first paw gene in the pool.
            if (myGeneArray[4, 0].myGeneName == GeneNames.PawBerry && myGeneArray[4, 1].myGeneName == GeneNames.PawBerry)
            {
                myGeneArray[4, 1] = pawGeneList[0];
            }

            if (myGeneArray[4, 0].myGeneName == GeneNames.PawBerry && myGeneArray[4, 1].myGeneName == GeneNames.PawClaw)
            {
                myGeneArray[4, 1] = pawGeneList[0];
            }

            // A big body may not carry the big-nose snout, so the dominant snout falls back to the
            // first snout gene.
            if ((myGeneArray[3, 0].myGeneName == GeneNames.BodyBig) && (myGeneArray[2, 0].myGeneName == GeneNames.SnoutBigNose))
            {
                myGeneArray[2, 0] = snoutGeneList[0];
            }

            // Only biome-bound animals are fully set up here, as wild adults aged 4 to 8. With
            // completelyRandom true this method sets only the genes and the can- flags.
            if (completelyRandom == false)
            {
                SetAnimalProperties(true, AgeLevel.Adult, UnityEngine.Random.Range(4, 9), Sex.unDefined, string.Empty);
            }

            canMove = true;
            canPerformTask = true;
            canMate = true;
        }
    }

    /// <summary>
    /// Turns on the child objects that match the genes. Eyes, ears, snout and body follow column 0.
    /// The left and right paws follow columns 0 and 1 of row 4. An unknown eye, ear or snout gene
    /// throws; an unknown body gene changes nothing, and PawNo shows no paw.
    /// </summary>
    public void CreateAnimalModel()
    {
        //Snout
        head = snoutNormal;

        //Eyes
        switch (myGeneArray[0, 0].myGeneName)
        {
            case GeneNames.EyesNormal:
                eyesNormal.SetActive(true);
                eyes = eyesNormal;
                break;
            default:
                throw new NullReferenceException("No eyes found");
        }

        //Ear
        switch (myGeneArray[1, 0].myGeneName)
        {
            case GeneNames.EarsMedium:
                earsMedium.SetActive(true);
                ears = earsMedium;
                break;
            case GeneNames.EarsBig:
                earsBig.SetActive(true);
                ears = earsBig;
                break;
            default:
                throw new NullReferenceException("No ears found");
        }

        //Snout
        switch (myGeneArray[2, 0].myGeneName)
        {
            case GeneNames.SnoutNormal:
                snoutNormal.SetActive(true);
                head = snoutNormal;
                break;
            case GeneNames.SnoutFangs:
                snoutFangs.SetActive(true);
                head = snoutFangs;
                break;
            case GeneNames.SnoutBigNose:
                snoutBigNose.SetActive(true);
                head = snoutBigNose;
                break;
            default:
                throw new NullReferenceException("No snout found");
        }

        //Body
        switch (myGeneArray[3, 0].myGeneName)
        {
            case GeneNames.BodyNormal:
                bodyNormal.SetActive(true);
                myBodyModel = bodyNormal;
                break;
            case GeneNames.BodyBig:
                bodyBig.SetActive(true);
                myBodyModel = bodyBig;
                // The big body gets its own box collider shape so clicks match its larger size.
                GetComponent<BoxCollider>().center = new Vector3(0, 0.035f, 0.006f);
                GetComponent<BoxCollider>().size = new Vector3(-0.03f, 0.075f, 0.02f);
                break;
            case GeneNames.BodyLean:
                bodyLean.SetActive(true);
                myBodyModel = bodyLean;
                break;
        }

        //Left paw
        switch (myGeneArray[4, 0].myGeneName)
        {
            case GeneNames.PawNormal:
                pawNormalLeft.SetActive(true);
                break;
            case GeneNames.PawBerry:
                pawBerryLeft.SetActive(true);
                break;
            case GeneNames.PawDig:
                pawDigLeft.SetActive(true);
                break;
            case GeneNames.PawClaw:
                pawClawLeft.SetActive(true);
                break;
            case GeneNames.PawNo:
                //Nothing
                break;
        }

        //Right paw
        switch (myGeneArray[4, 1].myGeneName)
        {
            case GeneNames.PawNormal:
                pawNormalRight.SetActive(true);
                break;
            case GeneNames.PawBerry:
                pawBerryRight.SetActive(true);
                break;
            case GeneNames.PawDig:
                pawDigRight.SetActive(true);
                break;
            case GeneNames.PawClaw:
                pawClawRight.SetActive(true);
                break;
            case GeneNames.PawNo:
                //Nothing
                break;
        }


        // Ears and eyes are parented to the chosen snout model, so they follow it when GrowUp
        // rescales the head.
        ears.transform.parent = head.transform;
        eyes.transform.parent = head.transform;
    }

    /// <summary>
    /// Derives the stats from the sorted genes. The temperature range starts at -5 to 45 and both
    /// ends shift by the dominant body and ear values; for example, body +3 and ears +2 give 0 to
    /// 50. Strength adds both paws, the body and the snout. Movement adds both paws and the body,
    /// and a sum of 0 becomes 1.
    /// </summary>
    private void SetGeneValues()
    {
        if (GetComponent<Carnivore>() != null)
        {
            Debug.Log("I'm a carnivore, not an animal");
        }
        else
        {
            SortGenesByDominance();

            //Create Values
            //Temperatur
            valueTempResistence[0] =  -5 + myGeneArray[3, 0].valueTemperaturResistence + myGeneArray[1, 0].valueTemperaturResistence;
            valueTempResistence[1] =  45 + myGeneArray[3, 0].valueTemperaturResistence + myGeneArray[1, 0].valueTemperaturResistence;

            //Collecting
            valueCollecting = myGeneArray[4, 0].valueCollectingGene + myGeneArray[4, 1].valueCollectingGene;

            //Digging
            valueDigging = myGeneArray[4, 0].valueDiggingGene + myGeneArray[4, 1].valueDiggingGene;

            //Strength
            valueStrength = myGeneArray[4, 0].valueStrengthGene + myGeneArray[4, 1].valueStrengthGene + myGeneArray[3, 0].valueStrengthGene + myGeneArray[2, 0].valueStrengthGene;

            //Movementspeed
            valueMovementRadius = myGeneArray[4, 0].valueMovementRadius + myGeneArray[4, 1].valueMovementRadius + myGeneArray[3, 0].valueMovementRadius;

            if (valueMovementRadius == 0)
            {
                valueMovementRadius = 1;
            }

            //Gathering
            valueGathering = myGeneArray[4, 0].valueCollectingGene + myGeneArray[4, 1].valueCollectingGene;

            //Hearing
            valueHearing = myGeneArray[1, 0].valueHearing;

            //Color
            valueColor = myGeneArray[5, 0].valueColor;

            //Smelling
            valueSmelling = myGeneArray[2, 0].valueSmelling;
        }
    }

    /// <summary>
    /// GeneManager.GetGeneDominanceList returns the pair with the dominant gene first. Only rows 0
    /// to 3 are sorted. Paws keep their left and right meaning, and fur and immunity keep their
    /// order.
    /// </summary>
    private void SortGenesByDominance()
    {
        if (GetComponent<Carnivore>() != null)
        {
            Debug.Log("I'm a carnivore, not an animal");
        }
        else
        {
            //Sort Genes
            Gene[] geneDominanceArray = new Gene[2];

            //Eyes
            geneDominanceArray = GeneManager.GetGeneDominanceList(myGeneArray[0, 0], myGeneArray[0, 1]);
            myGeneArray[0, 0] = geneDominanceArray[0];
            myGeneArray[0, 1] = geneDominanceArray[1];

            //Ears
            geneDominanceArray = GeneManager.GetGeneDominanceList(myGeneArray[1, 0], myGeneArray[1, 1]);
            myGeneArray[1, 0] = geneDominanceArray[0];
            myGeneArray[1, 1] = geneDominanceArray[1];

            //Snout
            geneDominanceArray = GeneManager.GetGeneDominanceList(myGeneArray[2, 0], myGeneArray[2, 1]);
            myGeneArray[2, 0] = geneDominanceArray[0];
            myGeneArray[2, 1] = geneDominanceArray[1];

            //Body
            geneDominanceArray = GeneManager.GetGeneDominanceList(myGeneArray[3, 0], myGeneArray[3, 1]);
            myGeneArray[3, 0] = geneDominanceArray[0];
            myGeneArray[3, 1] = geneDominanceArray[1];
        }
    }

    /// <summary>
    /// Tints the belly renderer. First the body colour is averaged in HSV with the pregnancy
    /// colour, then that result is averaged again with the body colour, so saturation and value end
    /// up three quarters body and one quarter pregnancy. Only the belly's material changes.
    /// </summary>
    private void MakePregnantLook()
    {
        Color oldColor = this.valueColor;
        Color pregnancyColor = manager.chef.Ressources.pregnancyColor;

        //Get HSV element and mix with replace colorl
        float h1, s1, v1;
        float h2, s2, v2;

        float myNewHue, myNewSaturation, myNewValue;
        float outR, outG, outB;

        EasyRGB.RGBToHSV(oldColor.r, oldColor.g, oldColor.b, out h1, out s1, out v1);
        EasyRGB.RGBToHSV(pregnancyColor.r, pregnancyColor.g, pregnancyColor.b, out h2, out s2, out v2);

        // Hues lie on a circle from 0 to 1. When they are half a turn or more apart, the average
        // is taken across the wrap: 0.9 and 0.1 give (0.9 + 0.1 + 1) / 2 = 1.0 instead of 0.5.
        if (Mathf.Max(h1, h2) - Mathf.Min(h1, h2) < 0.5f)
        {
            myNewHue = (h1 + h2) / 2.0f;
        }
        else
        {
            myNewHue = (h1 + h2 + 1) / 2.0f;
        }

        myNewSaturation = (s1 + s2) / 2.0f;
        myNewValue = (v1 + v2) / 2.0f;

        //Set new properties
        EasyRGB.HSVToRGB(myNewHue, myNewSaturation, myNewValue, out outR, out outG, out outB);
        Color newColour = new Color(outR, outG, outB, 1.0f);

        Color oldColour1 = this.valueColor;

        //Get HSV element and mix with replace colorl
        float h3, s3, v3;
        float h4, s4, v4;

        float myNewHue1, myNewSaturation1, myNewValue1;
        float outR1, outG1, outB1;

        EasyRGB.RGBToHSV(newColour.r, newColour.g, newColour.b, out h3, out s3, out v3);
        EasyRGB.RGBToHSV(oldColour1.r, oldColour1.g, oldColour1.b, out h4, out s4, out v4);

        if (Mathf.Max(h3, h4) - Mathf.Min(h3, h4) < 0.5f)
        {
            myNewHue1 = (h3 + h4) / 2.0f;
        }
        else
        {
            myNewHue1 = (h3 + h4 + 1) / 2.0f;
        }

        myNewSaturation1 = (s3 + s4) / 2.0f;
        myNewValue1 = (v3 + v4) / 2.0f;

        //Set new properties
        EasyRGB.HSVToRGB(myNewHue1, myNewSaturation1, myNewValue1, out outR1, out outG1, out outB1);
        Color newColour1 = new Color(outR1, outG1, outB1, 1.0f);

        myBelly.GetComponent<Renderer>().material.color = newColour1;
    }

    /// <summary>
    /// Blends the two fur gene colours in HSV into valueColor and paints the model with it, leaving
    /// out the eyes, mane, action points and belly. The same pass collects the action point
    /// renderers and the belly object. It then darkens the colour by age, enlarges big bodies and
    /// sets the voice. A renderer tagged "Pregnancy" must exist, because the belly is hidden for
    /// both sexes.
    /// </summary>
    private void DefineLooks()
    {
        Renderer[] mr;

        Color geneColor1 = myGeneArray[5, 0].valueColor;
        Color geneColor2 = myGeneArray[5, 1].valueColor;

        //Get HSV element and mix with replace colorl
        float h1, s1, v1;
        float h2, s2, v2;

        float myNewHue, myNewSaturation, myNewValue;
        float outR, outG, outB;

        EasyRGB.RGBToHSV(geneColor1.r, geneColor1.g, geneColor1.b, out h1, out s1, out v1);
        EasyRGB.RGBToHSV(geneColor2.r, geneColor2.g, geneColor2.b, out h2, out s2, out v2);

        if (Mathf.Max(h1, h2) - Mathf.Min(h1, h2) < 0.5f)
        {
            myNewHue = (h1 + h2) / 2.0f;
        }
        else
        {
            myNewHue = (h1 + h2 + 1) / 2.0f;
        }

        myNewSaturation = (s1 + s2) / 2.0f;
        myNewValue = (v1 + v2) / 2.0f;

        //Set new properties
        EasyRGB.HSVToRGB(myNewHue, myNewSaturation, myNewValue, out outR, out outG, out outB);
        valueColor = new Color(outR, outG, outB, 1.0f);

        mr = model.gameObject.GetComponentsInChildren<Renderer>();

        foreach (Renderer iMesh in mr)
        {
            if ((iMesh.gameObject.tag != "Eyes") && (iMesh.gameObject.tag != "Mane") && (iMesh.gameObject.tag != "ActionPoint") && (iMesh.gameObject.tag != "Pregnancy"))
            {
                iMesh.material.color = valueColor;
            }
            else if (iMesh.gameObject.tag == "ActionPoint")
            {
                actionPointRenderer.Add(iMesh);
            }
            else if (iMesh.gameObject.tag == "Pregnancy")
            {
                myBelly = iMesh.gameObject;
            }
        }

        if (model != null)
        {
            SetMaterialDarkness();
        }

        if (bigBody == true)
        {
            // This scale comes before any newborn scaling in SetBirthValues, so the two multiply
            // together.
            gameObject.transform.localScale *= 1.25f;
        }

        if (mySex == Sex.female)
        {
            myAudioSource.volume = UnityEngine.Random.Range(0.5f, 1.0f);

            myVoice = myVoice + UnityEngine.Random.Range(1.0f, 1.2f);
            myAudioSource.pitch = myVoice;

            if (myGeneArray[3, 0].myGeneName == GeneNames.BodyBig)
            {
                // A big body lowers the pitch by 0.3 for either sex, for example from 1.1 to 0.8.
                myAudioSource.pitch -= 0.3f;
            }

            myBelly.SetActive(false);
        }
        else if (mySex == Sex.male)
        {
            myAudioSource.volume = UnityEngine.Random.Range(0.5f, 1.0f);

            mane.SetActive(true);

            myVoice = myVoice + UnityEngine.Random.Range(0.7f, 1.0f);              
            myAudioSource.pitch = myVoice;

            if (myGeneArray[3, 0].myGeneName == GeneNames.BodyBig)
            {
                myAudioSource.pitch -= 0.3f;
            }

            myBelly.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the hue and saturation of valueColor and replaces its brightness with a value that
    /// depends on age: Mathf.Lerp from 1 to 0.2 over ages 0 to 20. Age 5 gives 1 - 0.8 × 0.25 =
    /// 0.8. Mathf.Lerp clamps t, so ages 20 and above stay at 0.2. Because brightness depends only
    /// on age, repeated calls do not compound.
    /// </summary>
    private void SetMaterialDarkness()
    {
        float h1, s1, v1;
        float myNewValue = 0;
        float outR, outG, outB;

        EasyRGB.RGBToHSV(valueColor.r, valueColor.g, valueColor.b, out h1, out s1, out v1);

        myNewValue = Mathf.Lerp(1f, 0.2f, ((float)myAge / 20));

        EasyRGB.HSVToRGB(h1, s1, myNewValue, out outR, out outG, out outB);

        Color newColor = new Color(outR, outG, outB, 1.0f);

        if (model != null)
        {
            Renderer[] mr = model.gameObject.GetComponentsInChildren<Renderer>();

            foreach (Renderer iMesh in mr)
            {
                if ((iMesh.gameObject.tag != "Eyes") && (iMesh.gameObject.tag != "Mane") && (iMesh.gameObject.tag != "ActionPoint") && (iMesh.gameObject.tag != "Pregnancy"))
                {
                    iMesh.material.color = newColor;
                }
            }

            valueColor = newColor;
        }
    }

    public void ChangeFaceTexture(AnimalState inState)
    {
    }

    /// <summary>
    /// Runs at the end of each night for animals without a mother reference. It grows the animal
    /// one stage, adds a year and updates darkness. At valueMaxAge the animal becomes Old and loses
    /// all three abilities. It dies once age exceeds valueMaxAge minus damage: with no damage that
    /// is at 21, and with 3 damage at 18.
    /// </summary>
    void Age()
    {
        if (animalMama == null)
        {
            GrowUp();
            myAge += 1;
            SetMaterialDarkness();
            myState = AnimalState.TaskWant;

            if (myAge >= valueMaxAge)
            {
                myAgeLevel = AgeLevel.Old;
                canMove = false;
                canPerformTask = false;
                canMate = false;
            }

            if (myAge > valueMaxAge - myAgeDamage)
            {
                Debug.Log("Time to die of old age");
                SpawnDeathByAgeParticle();

                DieOfAge();
            }
        }
    }

    /// <summary>
    /// Each night advances a young animal one stage and unlocks one more marker and ability: the
    /// child gets movement, its collider and marker 2 with constitution 1; the teen gets tasks and
    /// marker 1 with constitution 2; the adult gets mating and marker 0 with constitution 3. Adult
    /// and old animals are skipped, so start animals never run it despite step 0.
    /// </summary>
    private void GrowUp()
    {
        if (myAgeLevel != AgeLevel.Adult && myAgeLevel != AgeLevel.Old)
        {
            if (currentAgeStep == 0)
            {
                Debug.Log("An animal has grown into a child");
                // Puts the child back on its field centre, away from the mother's baby slot.
                transform.position = myField.gameObject.transform.position;
                gameObject.transform.localScale *= 1.45f;
                head.transform.localScale *= 0.8f;
                GetComponent<Collider>().enabled = true;
                myAgeLevel = AgeLevel.Child;
                canMove = true;
                currentAgeStep = 1;
                actionPointRenderer[2].gameObject.SetActive(true);
                valueConstitution = 1;
            }
            else if (currentAgeStep == 1)
            {
                Debug.Log("An animal has grown into a teen");
                myAgeLevel = AgeLevel.Teen;
                myState = AnimalState.TaskWant;
                head.transform.localScale *= 0.8f;
                gameObject.transform.localScale *= 1.45f;
                myAgeLevel = AgeLevel.Teen;
                canPerformTask = true;
                currentAgeStep = 2;
                actionPointRenderer[1].gameObject.SetActive(true);
                valueConstitution = 2;
            }
            else if (currentAgeStep == 2)
            {
                Debug.Log("An animal has grown into an adult");
                myAgeLevel = AgeLevel.Adult;
                myState = AnimalState.TaskWant;
                head.transform.localScale *= 0.9f;
                gameObject.transform.localScale *= 1.15f;
                canMate = true;
                currentAgeStep = 3;
                actionPointRenderer[0].gameObject.SetActive(true);
                valueConstitution = 3;
            }
        }
    }

    public void SetAnimalState(AnimalState inState)
    {
        myState = inState;
    }

    public AnimalState GetAnimalState()
    {
        return myState;
    }

    /// <summary>
    /// Hearts play for any animal that can mate. Only a female becomes pregnant; she then shows the
    /// tinted belly and plays sound 6.
    /// </summary>
    public void Mate()
    {
        if (canMate)
        {
            //Play visual part
            particlesHearts.enableEmission = true;
            particlesHearts.Play();

            //Make pregnant
            if (mySex == Sex.female)
            {
                myAudioSource.clip = animalSounds[6];
                myAudioSource.Play();
                pregnant = true;
                MakePregnantLook();
                myBelly.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs at the end of the night. A pregnant female gives birth only on a field with a
    /// BirthPlace object; otherwise she stays pregnant and tries again the next night. The genes
    /// are assigned before SetBirthValues because that call builds the baby from them. The baby's
    /// markers are then hidden and its constitution set to 0, so GrowUp re-enables them one at a
    /// time.
    /// </summary>
    private void GiveBirth()
    {
        if ((pregnant == true) && (myField.HasObjectOfFunctionType(FieldFunctionType.BirthPlace)))
        {
            Debug.Log("An animal is giving birth");

            RessourcesManager.genePoints += 1;

            // Subscriptions added during an event do not run in that same event invocation, so the
            // newborn is not aged on the night it is born.
            Animal baby = manager.InstantiateAnimal(myField);

            baby.transform.position = babySlot.position;
            baby.myGeneArray = geneArrayMyBaby;
            baby.SetBirthValues(this, myField);
            pregnant = false;

            myBaby = baby;

            myBelly.GetComponent<Renderer>().material.color = valueColor;
            myBelly.SetActive(false);

            GameObject objectSpawner = Instantiate(manager.chef.Ressources.foodSpawner, transform.position, Quaternion.identity) as GameObject;

            Debug.Log(objectSpawner.GetComponent<ObjectSpawner>());

            objectSpawner.GetComponent<ObjectSpawner>().SpawnObject(1, transform.position, manager.chef, ObjectType.GenePoint);

            baby.actionPointRenderer[0].gameObject.SetActive(false);
            baby.actionPointRenderer[1].gameObject.SetActive(false);
            baby.actionPointRenderer[2].gameObject.SetActive(false);
            baby.valueConstitution = 0;

            baby.myAudioSource.clip = animalSounds[0];
            baby.myAudioSource.Play();
        }
    }

    private AudioSource myAudioSource;

    /// <summary>
    /// Runs at the start of the task phase. From the day after infection it deals 1 damage every
    /// day and tries to spread the sickness. Example: infected on day 4, the first damage comes on
    /// day 5.
    /// </summary>
    private void HandleSickness()
    {
        if (isSick == true && PhasesManager.daysSurvived > sicknessInfectionDay)
        {
            TakeDamage(1, DamageReason.Sickness);

            Debug.Log("Sickness spreads " + PhasesManager.daysSurvived + " " + sicknessInfectionDay);

            SpreadSickness();
        }
    }

    /// <summary>
    /// Each neighbour's animal that is not yet sick rolls an integer from 60 to 99 and falls sick
    /// when its immunity is below the roll. Immunity 85 is beaten by rolls 86 to 99, 14 of 40, or
    /// 35%; immunity 35 is always beaten.
    /// </summary>
    private void SpreadSickness()
    {
        audioSourceAnimal.clip = animalSounds[4];
        audioSourceAnimal.Play();

        foreach (Field directNeighbour in myField.GetCurrentFieldNeighbors())
        {
            if (directNeighbour.animalOnMe)
            {
                int checkForInfection = UnityEngine.Random.Range(60, 100);

                if (directNeighbour.animalOnMe.valueImmunity < checkForInfection && directNeighbour.animalOnMe.isSick == false)
                {
                    directNeighbour.animalOnMe.isSick = true;
                    directNeighbour.animalOnMe.sicknessInfectionDay = PhasesManager.daysSurvived;

                    Debug.Log("An animal got sick");

                    if(directNeighbour.animalOnMe.getSickParticle != null)
                    {
                        directNeighbour.animalOnMe.getSickParticle.enableEmission = true;
                        directNeighbour.animalOnMe.getSickParticle.Play();
                        Debug.Log("Particle Played");
                    }


                }
            }
        }
    }

    /// <summary>
    /// Recalculates the field temperature on every call. The temperature must be strictly above the
    /// upper bound, so equal is still comfortable. With no field the result is false.
    /// </summary>
    public bool CheckTooHot()
    {
        if (myField != null)
        {
            myField.CalculateFieldTemperature();

            if (myField.fieldTemperatur > valueTempResistence[1])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Mirrors CheckTooHot with the lower bound, using a strict less-than.
    /// </summary>
    public bool CheckTooCold()
    {
        if (myField != null)
        {
            myField.CalculateFieldTemperature();

            if (myField.fieldTemperatur < valueTempResistence[0])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Subscribed after UpdateActionPoints, and multicast delegates run in subscription order. So
    /// for animals that can move, its TaskWant replaces whatever CheckIfStillActive set moments
    /// earlier. Babies and old animals cannot move and are put to TaskDone.
    /// </summary>
    public void GetReadyForTasks()
    {
        Debug.Log("Animal gets ready for tasks");
        if (canMove == true)
        {
            myState = AnimalState.TaskWant;
            lookAt = true;
        }
        else
        {
            myState = AnimalState.TaskDone;
        }
    }

    /// <summary>
    /// Start of the task phase: markers, readiness, then sickness. End of the night: climate malus,
    /// ageing, then birth. The malus is therefore set from the field before the animal ages or
    /// gives birth.
    /// </summary>
    public void AddEventsWhenCreated()
    {
        if (GetComponent<Carnivore>() != null)
        {
            Debug.Log("I'm a carnivore, not an animal");
        }
        else
        {
            EventsManager.OnStartPhaseTasks += UpdateActionPoints;
            EventsManager.OnEndPhaseNight += ReactToFieldTemperature;
            EventsManager.OnStartPhaseTasks += GetReadyForTasks;
            EventsManager.OnStartPhaseTasks += HandleSickness;
            EventsManager.OnEndPhaseNight += Age;
            EventsManager.OnEndPhaseNight += GiveBirth;
        }
    }

    /// <summary>
    /// The events are static, so unless this is called the handlers keep this component referenced
    /// and keep being invoked after it is gone.
    /// </summary>
    public void RemoveEventsWhenDeleted()
    {
        EventsManager.OnStartPhaseTasks -= UpdateActionPoints;
        EventsManager.OnEndPhaseNight -= ReactToFieldTemperature;
        EventsManager.OnStartPhaseTasks -= GetReadyForTasks;
        EventsManager.OnStartPhaseTasks -= HandleSickness;
        EventsManager.OnEndPhaseNight -= Age;
        EventsManager.OnEndPhaseNight -= GiveBirth;
    }

    /// <summary>
    /// In the tutorial, the mate button is offered only while the start animal is held and this
    /// animal is on a directly neighbouring field. Afterward, the held animal must be a different
    /// animal that wants a task and can mate. Hovering also raises the field 0.07 above origPos,
    /// which OnMouseExit undoes.
    /// </summary>
    void OnMouseEnter()
    {
        if (AchievementManager.tutorialFinished == false)
        {
            //Mate
            if (AnimalManager.animalInHand != null && AnimalManager.animalInHand == manager.chef.Animals.startAnimal)
            {
                if (manager.chef.Environment.GetDirectFieldNeighbours(AnimalManager.animalInHand.myField).Contains(this.myField))
                {
                    if (CheckForMating(this))
                    {
                        manager.chef.Gui.DisplayMateButton(this.myField, this);
                    }
                }
            }
        }
        else
        {
            manager.chef.Gui.HideObjectInfo();

            //Get Animal GUI considering           
            manager.chef.Gui.animalInfoCanvas.gameObject.SetActive(true);

            //Mate
            if (AnimalManager.animalInHand != null && AnimalManager.animalInHand != this && AnimalManager.animalInHand.GetAnimalState() == AnimalState.TaskWant && AnimalManager.animalInHand.canMate)
            {
                if (manager.chef.Environment.GetDirectFieldNeighbours(AnimalManager.animalInHand.myField).Contains(this.myField))
                {
                    if (CheckForMating(this))
                    {
                        manager.chef.Gui.DisplayMateButton(this.myField, this);
                    }
                }
                else
                {
                    manager.chef.Gui.HideMateButton();
                }
            }
        }

        if (myField != null)
        {
            manager.mouseOverAnimal = this;

            // Raises from origPos instead of the current height, so repeated enters do not stack.
            myField.transform.position = new Vector3(myField.transform.position.x, myField.origPos.y + 0.07f, myField.transform.position.z);

            if (this.GetComponent<Carnivore>() == null && AchievementManager.tutorialFinished == true)
            {
                manager.chef.Gui.HideObjectInfo();
                manager.chef.Gui.DisplayAnimalInfos(myName, myAge, mySex, myGeneArray, valueMaxAge, valueStrength, valueGathering, valueTempResistence[0], valueTempResistence[1], valueMovementRadius,
                    valueDigging, valueSmelling, valueHearing, myAgeDamage, CheckTooHot(), CheckTooCold(), this);
            }
            else if(AchievementManager.tutorialFinished == true)
            {
                //Negative influences
                if (myField.GetHidingPlace() == null)
                {
                    int predatorLifePoints = this.gameObject.GetComponent<Carnivore>().lifePoints;

                    manager.chef.Gui.DisplayObjectInfo("Carnivore", "Life Points: " + (predatorLifePoints - myAgeDamage) + "/" + predatorLifePoints + ", Food + 10");
                }
            }
        }
    }

    /// <summary>
    /// Requires a held animal. The hovered animal must be of the opposite sex and able to mate, and
    /// whichever of the two is female must be neither pregnant nor still holding a myBaby
    /// reference. The held animal's own canMate is left to the caller.
    /// </summary>
    public bool CheckForMating(Animal inAnimal)
    {
        if (inAnimal.mySex != AnimalManager.animalInHand.mySex && inAnimal.canMate && inAnimal != AnimalManager.animalInHand)
        {
            Animal female = null;

            if (inAnimal.mySex == Sex.female)
            {
                female = inAnimal;
            }
            else
            {
                female = AnimalManager.animalInHand;
            }

            if (female.pregnant == false && !female.myBaby)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Unity calls this every frame while the cursor is over the collider, so GetMouseButtonDown
    /// limits it to one action per click. Carnivores ignore clicks. In the tutorial, selection
    /// works only in the task phase and not during the mate step. Afterward, non-babies can be
    /// clicked in the task phase when the cursor is not over UI.
    /// </summary>
    void OnMouseOver()
    {
        if (this.GetComponent<Carnivore>() != null)
        {
        }
        else if (AchievementManager.tutorialFinished == false)
        {
            //Select or Deselect animal on click
            if (AchievementManager.currentlyActiveAchivement.myAchievementName != AchievementNames.TutorialMate)
            {
                if (Input.GetMouseButtonDown(0) && manager.chef.Phases.currentPhase == manager.chef.Phases.phasesDict["TasksPhase"])
                {
                    Debug.Log("Select Animal");

                    //Set Animal in Hand, Same above, to visual element
                    lightSelected.enabled = true;
                    AnimalManager.animalInHand = this;
                    manager.chef.Gui.HandleTaskButtons();

                    myAudioSource.Play();
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0) && myAgeLevel != AgeLevel.Baby && manager.chef.Gui.CheckIfMouseOverUI() == false && manager.chef.Phases.currentPhase == manager.chef.Phases.phasesDict["TasksPhase"])
            {

                // A rested animal only picks its clip here (the child call or the adult call),
                // which the selection branches below play. A tired animal plays sound 5 at once,
                // 0.3 higher.
                if (myState == AnimalState.TaskWant)
                {
                    myAudioSource.pitch = myVoice;


                    if (myAgeLevel == AgeLevel.Child)
                    {
                        myAudioSource.clip = animalSounds[0];
                    }
                    else
                    {
                        myAudioSource.clip = animalSounds[1];
                    }
                }
                else
                {
                    myAudioSource.pitch = myVoice;
                    myAudioSource.pitch += 0.3f;
                    myAudioSource.clip = animalSounds[5];
                    myAudioSource.Play();
                }

                Debug.Log("Click on Animal");
                manager.chef.Gui.HideMateButton();

                //Deselect animal in focus   
                if (AnimalManager.animalInHand)
                {
                    if (AnimalManager.animalInHand == this)
                    {
                        Debug.Log("Deselect Animal");
                        AnimalManager.animalInHand = null;
                        lightSelected.enabled = false;
                        manager.chef.Gui.RemoveAllTaskButtons();
                    }
                    else
                    {
                        AnimalManager.animalInHand.lightSelected.enabled = false;
                        AnimalManager.animalInHand = this;
                        AnimalManager.animalInHand.lightSelected.enabled = true;
                        manager.chef.Gui.HandleTaskButtons();

                        myAudioSource.Play();
                    }
                }
                //Select animal
                else
                {
                    if (AchievementManager.gameTippsDisplayed == false)
                    {
                        manager.chef.Gui.explanationCanvas.gameObject.SetActive(true);
                        AchievementManager.gameTippsDisplayed = true;
                    }
                    Debug.Log("Select Animal");

                    myAudioSource.Play();

                    //Set Animal in Hand, Same above, to visual element
                    lightSelected.enabled = true;
                    AnimalManager.animalInHand = this;
                    manager.chef.Gui.HandleTaskButtons();
                }
            }
        }
    }

    /// <summary>
    /// Returns the info panel to the held animal, if any, and lowers the field back to origPos.y.
    /// </summary>
    void OnMouseExit()
    {
        manager.chef.Gui.HideObjectInfo();

        if (AnimalManager.animalInHand != null)
        {
            Animal selectedAnimal = AnimalManager.animalInHand;
            manager.chef.Gui.DisplayAnimalInfos(selectedAnimal.myName, selectedAnimal.myAge, selectedAnimal.mySex, selectedAnimal.myGeneArray, selectedAnimal.valueMaxAge, selectedAnimal.valueStrength, selectedAnimal.valueGathering, selectedAnimal.valueTempResistence[0], selectedAnimal.valueTempResistence[1], selectedAnimal.valueMovementRadius,
                selectedAnimal.valueDigging, selectedAnimal.valueSmelling, selectedAnimal.valueHearing, selectedAnimal.myAgeDamage, selectedAnimal.CheckTooHot(), selectedAnimal.CheckTooCold(), selectedAnimal);
        }



        //Deactivate effect
        myField.transform.position = new Vector3(myField.transform.position.x, myField.origPos.y, myField.transform.position.z);
    }

    /// <summary>
    /// Carnivores are not removed here; in this class their removal goes through DieOfDamage.
    /// </summary>
    void DieOfAge()
    {
        var isCarnivore = this.GetComponent<Carnivore>() != null;

        Debug.Log("An animal dies of old age. Was carnivore? " + isCarnivore);

        if (isCarnivore)
        {
        }
        else
        {
            manager.DeleteAnimal(this);
        }
    }

    /// <summary>
    /// Adds to myAgeDamage and plays a particle for the cause; attacks and cacti share the slash
    /// effect. A Carnivore dies when damage reaches its lifePoints, for example 5 of 5. An animal
    /// dies when myAge &gt; valueMaxAge - myAgeDamage: at age 10, maximum 20 and damage 11, 10 &gt;
    /// 9 holds. Babies die from any damage.
    /// </summary>
    public void TakeDamage(int inDamage, DamageReason inDamageReason)
    {
        myAgeDamage += inDamage;

        if (inDamageReason == DamageReason.AnimalAttack)
        {
            if(slashParticle != null)
            {
                slashParticle.enableEmission = true;
                slashParticle.Play();
                Debug.Log("Particle Played");
            }
        }
        else if (inDamageReason == DamageReason.Hunger)
        {
            if (hungryParticle != null)
            {
                hungryParticle.enableEmission = true;
                hungryParticle.Play();
                Debug.Log("Particle Played");
            }
        }
        else if (inDamageReason == DamageReason.Cactus)
        {
            if (slashParticle != null)
            {
                slashParticle.enableEmission = true;
                slashParticle.Play();
                Debug.Log("Particle Played");
            }
        }
        else if (inDamageReason == DamageReason.Sickness)
        {
            if (sicknessDamageParticle != null)
            {
                sicknessDamageParticle.enableEmission = true;
                sicknessDamageParticle.Play();
                Debug.Log("Particle Played");
            }
        }

        if (this.GetComponent<Carnivore>() != null)
        {
            int predatorLifePoints = this.gameObject.GetComponent<Carnivore>().lifePoints;

            Debug.Log("!!!!! Predator took damage");

            manager.chef.Gui.DisplayObjectInfo("Carnivore", "Life Points: " + (predatorLifePoints - myAgeDamage) + "/" + predatorLifePoints + ", Food + 10");

            if (myAgeDamage >= predatorLifePoints)
            {
                DieOfDamage();
                manager.chef.Gui.HideObjectInfo();
            }
        }
        else
        {
            myAudioSource.clip = animalSounds[7];
            myAudioSource.Play();

            if (myAge > valueMaxAge - myAgeDamage)
            {
                SpawnDeathByDamageParticle();
                DieOfAge();
            }
            else if ((myAgeLevel == AgeLevel.Baby) && (GetComponent<Carnivore>() == null))
            {
                SpawnDeathByDamageParticle();
                DieOfAge();
            }
        }
    }

    /// <summary>
    /// In this class it is reached only from the carnivore branch of TakeDamage, which spawns the
    /// particle before the manager removes the object.
    /// </summary>
    void DieOfDamage()
    {
        var isCarnivore = this.GetComponent<Carnivore>() != null;

        Debug.Log("An animal dies of old DAMAGE. Was carnivore? " + isCarnivore);

        if (isCarnivore)
        {
            SpawnDeathByDamageParticle();

            manager.DeleteCarnivore((Carnivore)this);
        }
        else
        {
            manager.DeleteAnimal(this);
        }
    }

    public void UncoverFieldsFog()
    {
        Debug.Log("UncoverFieldsFog called ... ");
    }
}
