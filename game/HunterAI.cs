/*
 * Drives a carnivore's turn-based hunting on the field grid. executeAI is the entry coroutine: it
 * first drops currentTarget if no short path to it remains, then runs one turn per task until the
 * Animal's daily tasks reach its constitution, sending IDLE turns to handleIdleState and ATTACK
 * turns to handleAttackState. The idle handler scans nearby fields for non-carnivore prey and
 * switches to ATTACK, and otherwise may wander one field. The attack handler bites adjacent prey
 * or steps along an A* path from EnvironmentManager. Both move through MoveToField, which updates
 * field occupancy before animating, while Update separately fades the model whenever the carnivore
 * stands on a hiding field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HunterAI : MonoBehaviour {
	//Detectradius
	public int detectRadius = 3;
	/// <summary>
	/// Only IDLE and ATTACK have handlers in executeAI; a turn spent in any other state is counted
	/// but does nothing.
	/// </summary>
	public AIState currentState;
	public enum AIState
	{
		IDLE,
		DETECT,
		ATTACK,
		SEARCH,
		ESCAPE
	}

	/// <summary>
	/// handleIdleState uses STAY and MOVE to record its wander decision.
	/// </summary>
	public enum AIAction
	{
		MOVE,
		STAY,
		ATTACK
	}

    /// <summary>
    /// Assigned in Start from the same GameObject; supplies myField, the daily task counters and
    /// the strength used for damage.
    /// </summary>
    public Animal animal;

    /// <summary>
    /// Compared against Random.Range(0, 1) on idle turns without chosen prey, so the default 0.2
    /// wanders on roughly one such turn in five.
    /// </summary>
    public float chanceToMoveWhenIdle = 0.2f;
    /// <summary>
    /// Found by GameObject name in Start; all neighbour lookups and pathfinding go through it.
    /// </summary>
    EnvironmentManager envMgr;
    /// <summary>
    /// Set when prey is picked in handleIdleState; cleared by ChangeToIdle, by the reachability
    /// check at the start of executeAI, or in handleAttackState.
    /// </summary>
    public Animal currentTarget;
    public bool isInAttackMode = false;
    public GameObject model;
    /// <summary>
    /// A path counts as reachable only if it has fewer entries than this, so with 8 the path list
    /// may hold at most 7 fields.
    /// </summary>
    public int rangeGiveUp = 8;
    /// <summary>
    /// This and targetFieldPathTest record the last chosen next field and path; this class only
    /// writes them.
    /// </summary>
    public GameObject targetFieldTest;
    public List<Field> targetFieldPathTest;
    /// <summary>
    /// When set, Update uses debugInHidderOverrideValue instead of the field's hider check.
    /// </summary>
    public bool debugInHidderOverride;
    public bool debugInHidderOverrideValue;

	// Use this for initialization
	void Start () {
        // Requires an AudioSource on the same GameObject.
        GetComponent<AudioSource>().Play();
        // Requires a scene object named exactly EnvironmentManager.
        envMgr = GameObject.Find("EnvironmentManager").GetComponent<EnvironmentManager>();
        animal = gameObject.GetComponent<Animal>();
        isInAttackMode = false;
        currentTarget = null;

        // Takes the first direct child named Model; if there is none, model keeps its Inspector
        // value and Update skips fading when that is null.
        foreach (Transform child in transform)
        {
            if (child.name == "Model")
            {
                model = child.gameObject;
                break;
            }
        }
	}

    void Update()
    {
        bool inHidder = false;

        // Only UnityException is caught and logged, leaving the model treated as not hidden; other
        // exceptions, such as from a null myField, propagate.
        try
        {
            inHidder = animal.myField.HasObjectOfFunctionType(FieldFunctionType.Hidder);
        }
        catch (UnityEngine.UnityException e )
        {
            Debug.LogError("Carnivore could not hide! Error! " + e);
        }

        
        if (model != null)
        {
            // Passed unchanged as the fade speed in both directions.
            float fadingSpeed = 0.95f;

            if (this.debugInHidderOverride)
                inHidder = this.debugInHidderOverrideValue;

            // Runs every frame, so the model keeps fading toward transparency target 0 while on a
            // hider and back toward 1 once off it.
            if (inHidder)
            {
                model.ChangeTransparency(0f, fadingSpeed);
            }
            else
            {
                model.ChangeTransparency(1f, fadingSpeed);
            }
        }
    }

    public IEnumerator executeAI()
    {
        Debug.Log("Start AI");

        // Re-validates a target carried over from an earlier run with a full path search; an
        // unreachable target is dropped but currentState is kept, so a following ATTACK turn falls
        // to ChangeToIdle.
        if (currentTarget != null)
        {
            bool targetIsStillAvailable = this.CheckIfCurrentTargetStillAvailable(currentTarget);

            if (!targetIsStillAvailable)
            {
                currentTarget = null;
                Debug.Log("My target got away!");
            }
            else
            {
                Debug.Log("Still got a target!");
            }
        }
        else
        {
            Debug.Log("I don't have a target yet");
        }
        // Each pass is one turn: with tasksPerformedToday 0 and valueConstitution 3 the loop runs
        // three turns; if the counter already reached the constitution, no turn runs.
        while (animal.tasksPerformedToday < animal.valueConstitution)
        {
            yield return new WaitForSeconds(Random.Range(0f,0.2f));
            if (currentState == AIState.IDLE)
            {
                // Waiting on the nested coroutine lets each turn, including its movement
                // animation, finish before the counter increments.
                yield return StartCoroutine(this.handleIdleState());
            }
            else if (currentState == AIState.ATTACK)
            {
                yield return StartCoroutine(this.handleAttackState());
            }
            animal.tasksPerformedToday++;
            Debug.LogWarning("this.tasksPerformedToday is now: " + animal.tasksPerformedToday);
        }
        Debug.LogWarning("Enough hunted for today, Stop Coroutine executeAI");
        StopCoroutine("executeAI");
    }

    /// <summary>
    /// Resets target, state and attack mode together whenever the hunt is abandoned.
    /// </summary>
    public void ChangeToIdle()
    {
        this.currentState = AIState.IDLE;
        this.currentTarget = null;
        this.isInAttackMode = false;
    }

    /// <summary>
    /// Handles the attack state
    /// </summary>
    /// <returns>;)</returns>
    public IEnumerator handleAttackState()
    {
        // With no target the turn only switches back to IDLE; nothing moves.
        if (currentTarget == null)
        {
            this.ChangeToIdle();
        }
        else
        {
            // Prey must be on a direct neighbour field to be bitten.
            List<Field> neighbourFieldList = envMgr.GetDirectFieldNeighbours(animal.myField);

            //check if still in range and then attack!
            if (neighbourFieldList.Contains(currentTarget.myField))
            {
                //attack!!
                Animal tempAnimal = currentTarget;

                // The target reference is cleared when valueMaxAge - myAgeDamage + myAge is at
                // most zero, computed before damage; TakeDamage still runs this turn.
                if (tempAnimal.valueMaxAge - tempAnimal.myAgeDamage + tempAnimal.myAge <= 0)
                {
                    currentTarget = null;
                }

                tempAnimal.TakeDamage(this.animal.valueStrength, DamageReason.Predator);
            }
                //if still target is in reach
            else if (this.CheckIfTargetIsReachable(currentTarget) != null)
            {
                // Moves exactly one field along the path per turn, so prey further away takes
                // several turns to reach.
                yield return StartCoroutine(this.MoveToField(this.CheckIfTargetIsReachable(this.currentTarget)));
            }
            else
            {
                // No path shorter than rangeGiveUp remains, so the hunt is abandoned.
                this.ChangeToIdle();
            }
        }
    }
    /// <summary>
    /// Calculates the way to the target animal, returns the next field on the path if target is reachable. Else returns null.
    /// </summary>
    /// <param name="inTarget">The target animal</param>
    /// <returns>The next (reachable!) Field on the way to the target</returns>
    private Field CheckIfTargetIsReachable(Animal inTarget)
    {
        // The wide A* range with animals as walls only bounds the search; rangeGiveUp below
        // decides what is close enough.
        int range = 200; //Search radius
        bool ignoreNotWalkable = true;
        bool animalsAreWalls = true;
        List<Field> pathToTarget = envMgr.StartAStar(animal.myField, range, ignoreNotWalkable, animalsAreWalls, inTarget);
        // A null path means no route; a path with rangeGiveUp or more entries counts as
        // unreachable too.
        if (pathToTarget != null && pathToTarget.Count < this.rangeGiveUp)
        {
            Debug.Log("HUNTERAI found path to target! let's go!");
            this.targetFieldPathTest = pathToTarget;
            // The entry at Count - 2 is taken as the next step, so the path is read from its end;
            // a 3-entry path yields index 1.
            Field firstField = pathToTarget[pathToTarget.Count - 2];
            this.targetFieldTest = firstField.gameObject;
            if (firstField != null)
            {
                return firstField;
            }
            return null;
        }
        else
        {
            return null;
        } 
    }

    /// <summary>
    /// Handles the idle state
    /// </summary>
    public IEnumerator handleIdleState()
    {
        Debug.LogWarning("handleIdleState");
        bool ignoreNotWalkable = false;

        Animal tempAnimal = gameObject.GetComponent<Animal>();
        List<Field> neighbourFieldsDetect = envMgr.GetFieldNeighbours(tempAnimal.myField, detectRadius - 1, false);

        Debug.Log("!!! Searching for prey animal on " + neighbourFieldsDetect.Count + " fields");

        List<Animal> possibleTargets = new List<Animal>();
        foreach (Field neigbourFieldDetect in neighbourFieldsDetect)
        {
            // Only animals without a Carnivore component count as prey, so hunters never target
            // one another.
            if (neigbourFieldDetect.animalOnMe && neigbourFieldDetect.animalOnMe.gameObject.GetComponent<Carnivore>() == null)
            {
                possibleTargets.Add(neigbourFieldDetect.animalOnMe);
            }
        }

        //DETECT!
        if (possibleTargets.Count > 0)
        {
            // Keeps only prey with a short enough path, running one A* search per candidate.
            possibleTargets = this.ChooseTarget(possibleTargets);
            if (possibleTargets.Count > 0)
            {
                // Uniform random pick among reachable prey, not the nearest one.
                int tempRandom = Random.Range(0, possibleTargets.Count);

                this.currentTarget = possibleTargets[tempRandom];
                if (this.currentTarget.GetComponent<Animal>() != null)
                {
                    this.currentState = AIState.ATTACK;
                    this.isInAttackMode = true;
                    Debug.LogWarning("HUNTERAI go to ATTACK state!");
                    // After switching to ATTACK the hunter does not wander this turn.
                    yield break;
                }
                else
                {
                    this.ChangeToIdle();
                }
            }
        }

        //DECIDE: STAY or MOVE?
        AIAction decAction = AIAction.STAY;
        // Reached only when no prey was chosen this turn.
        if (Random.Range(0.0f, 1.0f) < this.chanceToMoveWhenIdle)
        {
            Debug.Log("<color=blue>HUNTERAI idle, decided to move");
            decAction = AIAction.MOVE;
            // A random wander also clears attack mode.
            this.isInAttackMode = false;
        }

        if (decAction == AIAction.MOVE)
        {
            //get Neighbours that are walkable
            List<Field> neighborFields = envMgr.GetDirectFieldNeighbours(animal.myField, false);
            List<Field> neighborFieldsWalkable = new List<Field>();
            foreach (Field neigborField in neighborFields)
            {
                // Ordinary fields must be walkable and hold neither an animal nor a carnivore.
                bool isWalkable = false;

                //is Hidder? Is it walkbable? Is there already an animal? is there already a carnivore on it?
                if (neigborField.HasObjectOfFunctionType(FieldFunctionType.Hidder))
                {
                    // A hiding field is accepted when its determined future object type is
                    // walkable and nothing is hiding there; its animal and carnivore occupancy are
                    // not checked.
                    envMgr.DetermineFutureFieldObject(neigborField);

                    if (envMgr.CheckIfFieldObjectTypeIsWalkable(neigborField.futureFieldObjectType))
                    {
                        if (!neigborField.GetHidingPlace().eventSomethingHidding)
                        {
                            isWalkable = true;
                        }
                    }
                }
                else if (neigborField.GetWalkable() && !neigborField.animalOnMe && !neigborField.HasCarnivoreOnIt())
                {
                    //if not hider:
                    isWalkable = true;
                }

                if (isWalkable)
                {
                    neighborFieldsWalkable.Add(neigborField);
                }
            }

            //choose random wlakbale field and move there ;)
            if (neighborFieldsWalkable.Count > 0)
            {
                // Picks uniformly among accepted neighbours; with none, the turn passes without
                // movement.
                Field decField = neighborFieldsWalkable[Random.Range(0, neighborFieldsWalkable.Count)];
                yield return StartCoroutine(this.MoveToField(decField));
            }
            else
            {
                Debug.LogWarning("HUNTERAI wanted to move, but there was no walkable field around ;( ");
            }
        }
    }

    public IEnumerator MoveToField(Field decField)
    {
        // Occupancy moves to the destination before the animation starts, so later checks see the
        // carnivore on decField at once.
        animal.myField.RemoveCarnivore();
        decField.AddCarnivore(GetComponent<Carnivore>());

        Debug.Log("HUNTERAI move carnivore");
        this.targetFieldTest = decField.gameObject;

        bool lerp = true;

        if (!lerp)
        {
            this.transform.position = decField.transform.position;
        }
        else
        {
            Vector3 targetPosition = decField.transform.position;
            int nr_of_tries = 0;
            int max_tries = 200;
            // Each frame covers deltaTime * 5 of the remaining gap, about 0.083 at 60 fps, so a
            // distance of 1 drops below 0.01 after about 53 frames; max_tries caps the loop at 200
            // frames.
            while (Vector3.Distance(this.transform.position, targetPosition) > 0.01f && nr_of_tries < max_tries)
            {
                float time = Time.deltaTime * 5f;
                this.transform.position = Vector3.Lerp(this.transform.position, targetPosition, time);
                yield return null;
                nr_of_tries += 1;
            }
            // Snaps to the exact field position, since the loop may stop at the tolerance or the
            // frame cap.
            this.transform.position = decField.transform.position;

            Debug.Log("HUNTERAI carnivore reached target");
        }
    }




    private void DetectTarget()
    {
    }
    /// <summary>
    /// Determines if the current target is available (still in range)
    /// </summary>
    /// <param name="inAnimal"> The current target</param>
    /// <returns>False if target is now unavailable</returns>
    private bool CheckIfCurrentTargetStillAvailable(Animal inAnimal)
    {
        // Available means reachable by a path shorter than rangeGiveUp, not merely within the
        // detect radius.
        if (this.CheckIfTargetIsReachable(inAnimal) != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Keeps only the targets that are reachable
    /// </summary>
    /// <param name="inTargets"> The targets to choose from</param>
    /// <returns>A list of the reachable targets</returns>
    private List<Animal> ChooseTarget(List<Animal> inTargets)
    {
        // Input order is kept; unreachable candidates are dropped.
        List<Animal> possibleTargets = new List<Animal>();
        foreach (Animal tempTarget in inTargets)
        {
            if (this.CheckIfTargetIsReachable(tempTarget)!= null)
            {
                possibleTargets.Add(tempTarget);
            }
        }
        return possibleTargets;
    }
}
