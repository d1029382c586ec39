/*
 * A burrowing prey animal tied to one burrow field, which picks a random neighbouring hex as its
 * sight field. Each time CheckIfFeelingSave runs, it hides, peeks or comes out depending on
 * whether an animal or carnivore is on its field or on the sight field. Each move is a 0.75-second
 * coroutine between three heights stored in Start. While out, it marks itself as its field's prey,
 * and the task buttons are refreshed through chef.Gui.HandleTaskButtons so they can offer a hunt.
 * Killing it spawns meat and deactivates it, and CheckIfRespawn brings it back after counting
 * calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Prey_Rabbit : MonoBehaviour {

    /// <summary>
    /// Number of CheckIfRespawn calls counted after death before it returns.
    /// </summary>
    public const int respawnAfterDays = 3;
    private const float ANIMATION_DURATION_SECONDS = 0.75f;

    public int defense = 2;

    public GameChef chef;
    private bool feelingSave; //momentan in den Code nicht implementiert, ob fuer das Verhalten der Tiere noetig? macht fuer Visuals Sinn

    /// <summary>
    /// True while underground or peeking; CheckIfFeelingSave reads it together with isCautious to
    /// choose the next move.
    /// </summary>
    public bool hidding = false;

    public Field myField; 
    public Field mySightField;

    public FieldObject myBurrow;

    public int respawnCounter;

    public bool isCautious; //if prey sees a danger it becomes cautious

    /// <summary>
    /// Filled in Start from the spawn position, so the coroutines and CheckIfRespawn must not run
    /// before Start.
    /// </summary>
    private List<Vector3> targetPositions; //0 = hide, 1 = look out cautiously, 2 = come out

    public List<Color> furColors = new List<Color>(); //murmelt will random aus diesen Farben seine Fellfarbe auswählen
    /// <summary>
    /// Set by Die; while it is true, CheckIfFeelingSave does nothing and CheckIfRespawn counts
    /// toward respawn.
    /// </summary>
    private bool hasBeenKilled;

    public GameObject myModel;

    public AudioSource moleAudiosource;
    public List<AudioClip> moleSounds = new List<AudioClip>();

    void OnMouseEnter() //when animal is hovered
    {


        // Hovering shows the shared object-info panel; OnMouseExit hides its canvas again.
        chef.Gui.DisplayObjectInfo("Stag mole", "Strength 2 required to hunt, Food + 5");

    }

    void OnMouseExit()
    {
        chef.Gui.objectInfoCanvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// When not cautious, the prey breathes: sin(1.5t) scaled by 0.07 stretches x by up to ±0.028
    /// and y by up to ±0.049.
    /// </summary>
    public void Loop()
    {
        if (!isCautious)
        {
            float scaleOffset = Mathf.Sin(Time.time * 1.5f + (2 * Mathf.PI)) * 0.07f;
            this.transform.localScale = new Vector3(1 + scaleOffset * 0.4f, 1 + scaleOffset * 0.7f, 1);
        }

    }

    /// <summary>
    /// All three coroutines lerp from the current position to one stored height over 0.75 s.
    /// Clamp01 makes progress reach exactly 1 so the loop ends, and the position is then set
    /// exactly.
    /// </summary>
    IEnumerator HideCoroutine()
    {
        Vector3 origin = this.transform.position;
        Vector3 target = targetPositions[0];
        float elapsed = 0f;
        float progress = 0f;
        while (progress < 1.0f)
        {
            Debug.Log("HideCoroutine");
            elapsed += Time.deltaTime;
            progress = Mathf.Clamp01(elapsed / ANIMATION_DURATION_SECONDS);
            this.transform.position = Vector3.Lerp(origin, target, progress);
            yield return null;
        }

        // Ensure that animation completes by enforcing target position
        this.transform.position = targetPositions[0];
        // Cleared after the move, so the field no longer offers this prey as a target.
        myField.preyOnMe = null;
    }

    IEnumerator LookoutCautiousCoroutine()
    {
        Vector3 origin = this.transform.position;
        Vector3 target = targetPositions[1];
        float elapsed = 0f;
        float progress = 0f;
        while (progress < 1.0f)
        {
            elapsed += Time.deltaTime;
            progress = Mathf.Clamp01(elapsed / ANIMATION_DURATION_SECONDS);
            this.transform.position = Vector3.Lerp(origin, target, progress);
            yield return null;
        }


        this.transform.position = targetPositions[1];
        // Task buttons are refreshed only after the move finishes, so they match where the prey
        // ended up.
        chef.Gui.HandleTaskButtons();
        moleAudiosource.clip = moleSounds[0];
        moleAudiosource.Play();

    }

    IEnumerator ComeOutCoroutine()
    {
        Vector3 origin = this.transform.position;
        Vector3 target = targetPositions[2];
        float elapsed = 0f;
        float progress = 0f;
        while (progress < 1.0f)
        {
            elapsed += Time.deltaTime;
            progress = Mathf.Clamp01(elapsed / ANIMATION_DURATION_SECONDS);
            this.transform.position = Vector3.Lerp(origin, target, progress);
            yield return null;
        }

        // Ensure that animation completes by enforcing target position
        this.transform.position = targetPositions[2];
        chef.Gui.HandleTaskButtons();
        moleAudiosource.clip = moleSounds[0];
        moleAudiosource.Play();
    }

    // Use this for initialization
    public void Start () {


        // Needs at least one colour in furColors; Random.Range with ints excludes the upper bound,
        // so every index can be picked.
        myModel.GetComponent<Renderer>().material.color = furColors[Random.Range(0, furColors.Count)]; //assign random fur color


        chef = GameObject.Find("GameChef").GetComponent<GameChef>();
        // Registered with the environment, whose allMoles list then holds every mole.
        chef.Environment.allMoles.Add(this);

        myField = myBurrow.field;
        // Faces a random one of six hex directions and takes the neighbouring field there as the
        // field it watches.
        mySightField = UpdateSightField(myField);

        isCautious = false;

        hasBeenKilled = false;

        // Starts out in view, so its field offers it from the beginning.
        myField.preyOnMe = this.gameObject;

        //Assign target positions
        Vector3 currentPosition = this.transform.position;
        targetPositions = new List<Vector3>();
        // Heights relative to the spawn point: 0.5 below when hidden, 0.25 below when peeking, and
        // spawn height when fully out.
        targetPositions.Add(new Vector3(this.transform.position.x, this.transform.position.y - 0.5f, this.transform.position.z)); //tunnel position
        targetPositions.Add(new Vector3(this.transform.position.x, this.transform.position.y - 0.25f, this.transform.position.z)); //lookout cautious position
        targetPositions.Add(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z)); //come out position

        chef.Gui.HandleTaskButtons();
    }

    /// <summary>
    /// Each call while dead adds one, and Die resets the count to 0. So the count goes 0→1→2→3, and
    /// the fourth call after death respawns it, hidden first and then rising.
    /// </summary>
    public void CheckIfRespawn()
    {

        if (this.hasBeenKilled)
        {
            if (respawnCounter >= respawnAfterDays)
            {
                this.hasBeenKilled = false;

                // Placed at the hidden height before activation, so the come-out animation starts
                // from underground.
                this.transform.position = targetPositions[0];

                this.gameObject.SetActive(true);

                UpdateSightField(myField);

                StartCoroutine(ComeOutCoroutine());

                this.isCautious = false;
                this.hidding = false;
                this.feelingSave = true;

                if (myField != null)
                {
                    myField.preyOnMe = this.gameObject;
                }
            }
            else
            {
                respawnCounter++;
            }
        }
        else if (!hidding)
        {
            // While alive and out, each call starts the come-out move; a hiding prey keeps to its
            // hide, peek and come-out steps.
            StartCoroutine(ComeOutCoroutine());
        }
    }

    public Field UpdateSightField(Field inField)
    {
        //get random angle value
        int randomAngle = Random.Range(1, 7);
        // randomAngle 1..6 gives 30°, 90°, … 330°, one per hex edge, and the same value picks the
        // neighbour below.
        this.transform.eulerAngles = new Vector3(0, (randomAngle *60) - 30, 0);

        //convert and check integer values for collection
        int intCoordFromMyField_X = Mathf.RoundToInt(inField.fieldCoordinate.x);
        int intCoordFromMyField_Y = Mathf.RoundToInt(inField.fieldCoordinate.y);

        //assign sightField according to the angle
        Field sightField = new Field();
        // Rows are offset, so the column of a diagonal neighbour depends on row parity. For
        // example, at (4,3) the 30° case keeps x for odd y and returns (4,2), while the 330° case
        // shifts x to 5 and returns (5,2). If a bounds check fails, the freshly made Field is
        // returned unchanged.
        switch (randomAngle * 60 - 30)
        {
            case 30: //oben rechts
                if (intCoordFromMyField_Y - 1 > 0 && intCoordFromMyField_X - 1 > 0)
                {
                    if ((intCoordFromMyField_Y % 2) == 0)
                    {
                        intCoordFromMyField_X -= 1;
                    }

                    sightField = chef.Environment.GetFieldFromFieldMap(intCoordFromMyField_X, intCoordFromMyField_Y - 1);
                }
                break;
            case 90: //rechts
                if (intCoordFromMyField_X - 1 > 0 && intCoordFromMyField_Y > 0)
                {
                    sightField = chef.Environment.GetFieldFromFieldMap(intCoordFromMyField_X-1, intCoordFromMyField_Y);
                }
                
                break;
            case 150: //unten links
                if ((intCoordFromMyField_Y % 2) == 0)
                {
                    intCoordFromMyField_X -= 1;
                }
                if (intCoordFromMyField_Y + 1 < EnvironmentManager.fieldHeight && intCoordFromMyField_X > 0)
                {
                    sightField = chef.Environment.GetFieldFromFieldMap(intCoordFromMyField_X, intCoordFromMyField_Y + 1);
                }
                
                break;
            case 210: //unten rechts
                if ((intCoordFromMyField_Y % 2) == 0)
                {
                    intCoordFromMyField_X -= 1;
                }
                if (intCoordFromMyField_Y + 1 < EnvironmentManager.fieldHeight && intCoordFromMyField_X + 1 < EnvironmentManager.fieldWidth)
                {
                    sightField = chef.Environment.GetFieldFromFieldMap(intCoordFromMyField_X + 1, intCoordFromMyField_Y + 1);
                }
                
                break;
            case 270: //links
                if (intCoordFromMyField_X +1 < EnvironmentManager.fieldWidth)
                {
                    sightField = chef.Environment.GetFieldFromFieldMap(intCoordFromMyField_X + 1, intCoordFromMyField_Y);
                }
                
                break;
            case 330: //oben links
                if ((intCoordFromMyField_Y % 2) == 1)
                {
                    intCoordFromMyField_X += 1;
                }
                if (intCoordFromMyField_Y - 1 > 0 && intCoordFromMyField_X + 1 < EnvironmentManager.fieldWidth)
                {
                    sightField = chef.Environment.GetFieldFromFieldMap(intCoordFromMyField_X, intCoordFromMyField_Y - 1);
                }
                
                break;
        }
        return sightField;
    }

    public void CheckIfFeelingSave()
    {
        if (!this.hasBeenKilled)
        {


            // Danger is any animal or carnivore on the watched field or on the prey's own field.
            bool isDangerInSight = mySightField != null && (mySightField.animalOnMe || mySightField.HasCarnivoreOnIt()); // if no animals in the area show up mole comes out
            bool isDangerInSmell = myField != null && (myField.animalOnMe || myField.HasCarnivoreOnIt()); //if animal or carnivore on my field

            // Successive calls form a ladder: danger hides the prey and sets cautious; the next
            // safe call only peeks and clears cautious; the one after brings it out. After danger
            // it therefore takes two safe calls before it can be hunted again, and new danger at
            // any step hides it again.
            if (isDangerInSight || isDangerInSmell)
            {
                Debug.Log("Mole: I'm in danger!");
                StartCoroutine(HideCoroutine());
                feelingSave = false;
                hidding = true;
                isCautious = true;

                if (myField != null)
                {
                    // While hidden or peeking, it is not listed on its field, so it cannot be
                    // targeted.
                    myField.preyOnMe = null;
                }
            }
            else if (isCautious && hidding)
            {
                StartCoroutine(LookoutCautiousCoroutine());
                isCautious = false;
                feelingSave = false;
                hidding = true;

                if (myField != null)
                {
                    myField.preyOnMe = null;
                }
            }
            else if (hidding)
            {
                StartCoroutine(ComeOutCoroutine());
                hidding = false;
                feelingSave = true;

                if (myField != null)
                {
                    myField.preyOnMe = this.gameObject;
                }
            }
            else
            {
                hidding = false;
                feelingSave = true;

                if (myField != null)
                {
                    myField.preyOnMe = this.gameObject;
                }
            }

            // Refreshed after every state change, so the hunt options match the prey's new state.
            chef.Gui.HandleTaskButtons();

        }

    }

    public void TakeDamage(int inDamage)
    {

        // Any hit of 2 or more kills it; lower damage has no effect.
        if(inDamage >= 2)
        {
            Die();
        }
    }

    public void Die()
    {
        moleAudiosource.clip = moleSounds[1];
        moleAudiosource.Play();

        chef.Animals.defeatedMolesCount += 1;
        // Drops 5 meat at the model's position through a newly spawned food spawner.
        GameObject objectSpawner = Instantiate(chef.Ressources.foodSpawner, myModel.transform.position, Quaternion.identity) as GameObject;
        objectSpawner.GetComponent<ObjectSpawner>().SpawnObject(5, myModel.transform.position, chef, ObjectType.Meat);

        myField.preyOnMe = null;
        // Deactivated rather than destroyed, so CheckIfRespawn can bring it back with its stored
        // positions.
        this.gameObject.SetActive(false);

        hasBeenKilled = true;
        respawnCounter = 0;

        // With a null sight field, the sight part of the danger check in CheckIfFeelingSave is
        // always false.
        mySightField = null;
    }

}
