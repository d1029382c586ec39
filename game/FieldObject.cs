/*
 * Base component for anything placed on a Field, such as bushes and dug-up spots. Awake attaches a
 * HidingPlace when the function type is Hidder. Start resolves the shared chef reference, and
 * subclasses put their own setup in the StartManuell override. Field.GetWalkable asks every object
 * through CheckIfWalkable whether it blocks movement.
 */
using UnityEngine;

public class FieldObject : MonoBehaviour {
    public FieldObjectType objectType;
    public FieldFunctionType functionType;
    public Field field;
    protected GameChef chef;
    
    void Awake()
    {
        // Runs in Awake, so the HidingPlace exists and has been set up before any Start method
        // runs.
        if (functionType == FieldFunctionType.Hidder)
        {
            HidingPlace myHidingPlace = gameObject.AddComponent<HidingPlace>();
            myHidingPlace.fieldObject = this;
            
            myHidingPlace.StartManuell();
        }
    }

    // Use this for initialization
    void Start()
    {
        chef = GameObject.Find("GameChef").GetComponent<GameChef>();
    }

    public virtual void StartManuell() {}

    /// <summary>
    /// Hidder and Obstacle objects block movement, as do all three berry bush types and the cactus.
    /// Every other object can be walked over.
    /// </summary>
    public bool CheckIfWalkable()
    {
        if (functionType == FieldFunctionType.Hidder
            || functionType == FieldFunctionType.Obstacle)
            return false;
        
        if (objectType == FieldObjectType.BerryBushGrass)
            return false;
        
        if (objectType == FieldObjectType.BerryBushDesert)
            return false;
        
        if (objectType == FieldObjectType.BerryBushTundra)
            return false;
        
        if (objectType == FieldObjectType.Cactus)
            return false;

        return true;

    }
}
