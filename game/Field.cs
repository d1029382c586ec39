/*
 * Represents one map tile. It tracks which animal, prey, task and field objects are on it, works
 * out a temperature from its own biome and neighbouring biomes, and decides whether animals may
 * walk onto it. A carnivore counts as being on a field only while it is a child of that field's
 * transform; AddCarnivore, HasCarnivoreOnIt and both walkability checks rely on this. Exploration
 * is read from the field objects: a field holding a Hidder object counts as unexplored. Hovering
 * lifts the tile and shows information through chef.Gui, leaving the tile restores it, and
 * UncoverFog turns off the fog particle child.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;


public class Field : MonoBehaviour
{
    public Animal animalOnMe;
    public AnimalTasks taskOnMe;
    public GameObject preyOnMe;
    public Vector2 fieldCoordinate;
    protected GameChef chef;
    protected bool walkOn;
    /// <summary>
    /// Resting position recorded in Start. The hover lift and the reset on mouse exit both work
    /// from it, so the tile never drifts over repeated hovers.
    /// </summary>
    public Vector3 origPos;
    public Biome biome;
    public bool isBiomeCenter = false;
    public bool isBiomeBorder = false;
    public bool isPath = false;
    public int fieldTemperatur = 0;
    public Button myTaskButton;
    public List<GameObject> taskButtonList = new List<GameObject>();
    public int possibleTaskCount;
    public FieldObjectType futureFieldObjectType;
    public FieldFloorType floorType;
    /// <summary>
    /// Only the first entry decides the hover text and the object and function type getters. The
    /// walkability and search methods check every entry.
    /// </summary>
    public List<FieldObject> fieldObjects;
    
    private EnvironmentManager envMgr;

    private List<Field> fieldNeighbors = new List<Field>();

    /// <summary>
    /// Name of the child transform that GetPrimaryFogOfWar looks up.
    /// </summary>
    public static readonly string FOG_OF_WAR_PRIMARY_NAME = "FogOfWar_Fog";

    /// <summary>
    /// Overwritten by GetCarnivoreOnIt for each child it inspects, and cleared by RemoveCarnivore.
    /// </summary>
    public Carnivore debugCarnivoreOnMe;

    // Use this for initialization
    void Start()
    {
        chef = GameObject.Find("GameChef").GetComponent<GameChef>();

        origPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        CalculateFieldTemperature();

	    possibleTaskCount = 0;

        // Check initial exploration of field, by checking something thats hidden inside.
        if (IsExplored())
        {
            // Unexplored fields are not registered here.
            gameObject.GetComponentInParent<EnvironmentManager>().allExploredFields.Add(this);
        }
    }

    public void StartManuell()
    {
    }

    /// <summary>
    /// Base value comes from the biome: Grass uses the world temperature, Desert adds 20 and Tundra
    /// subtracts 20. Each neighbour of a different biome type then adds 10 for Desert or subtracts
    /// 10 for Tundra, at most once each. For example, with a world temperature of 15, a Grass field
    /// with two Desert neighbours and one Tundra neighbour gives 15 + 10 - 10 = 15. A Desert field
    /// next to Tundra gives 15 + 20 - 10 = 25.
    /// </summary>
    public void CalculateFieldTemperature()
    {
        // Any exception is logged and swallowed, so fieldTemperatur keeps whatever value it had
        // reached.
        try
        {
            if (biome != null)
            {
                if (biome.type == BiomeType.Grass)
                {
                    fieldTemperatur = EnvironmentManager.worldTemperatur;
                }
                else if (biome.type == BiomeType.Desert)
                {
                    fieldTemperatur = EnvironmentManager.worldTemperatur + 20;
                }
                else if (biome.type == BiomeType.Tundra)
                {
                    fieldTemperatur = EnvironmentManager.worldTemperatur - 20;
                }
            }

            // These flags stop several neighbours of the same biome from stacking the adjustment.
            var alreadyPlusDesert = false;
            var alreadyMinusTundra = false;
            
            if (fieldNeighbors == null)
            {
                fieldNeighbors = new List<Field>();
            }

            for (var i = 0; i < fieldNeighbors.Count; i++)
            {
                var neighbour = fieldNeighbors[i];
                
                if (neighbour == null)
                {
                    Debug.LogWarning("CalculateFieldTemperature behaves strange, neighbour field is null!");
                    continue;
                }
                
                // With no biome on this field, every neighbour is skipped and the value from the
                // last calculation remains.
                if (neighbour.biome == null || biome == null)
                {
                    Debug.LogWarning("CalculateFieldTemperature behaves strange, biome info missing, neighbour biome: " + neighbour.biome + " this biome " + biome);
                    continue;
                }
                
                if (neighbour.biome.type != biome.type)
                {
                    if (neighbour.biome.type == BiomeType.Desert && !alreadyPlusDesert)
                    {
                        fieldTemperatur = fieldTemperatur + 10;
                        alreadyPlusDesert = true;
                    }
                    if (neighbour.biome.type == BiomeType.Tundra && !alreadyMinusTundra)
                    {
                        fieldTemperatur = fieldTemperatur - 10;
                        alreadyMinusTundra = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("CalculateFieldTemperature goes crazy :( " + ex + " stack " + ex.StackTrace);
        }
    }

    //this function calculates current field temperature
    int GetFieldTemp()
    {
        // Recalculates each call so the hover display follows the current world temperature.
        CalculateFieldTemperature();
        
        return fieldTemperatur;
    }
    
    /// <summary>
    /// Unlike SetWalkable, this also checks field objects. An empty object list leaves the
    /// carnivore check as the only test.
    /// </summary>
    public bool GetWalkable()
    {
        foreach(FieldObject fO in fieldObjects)
        {
            if (fO.CheckIfWalkable() == false)
            {
                return false;
            }
        }

        if (HasCarnivoreOnIt() == true)
        {
            return false;
        }

        return true;

    }

    public void SetWalkable()
    {
        // preyOnMe relies on Unity's object-to-bool conversion, so a destroyed prey object counts
        // as absent.
        if (preyOnMe || HasCarnivoreOnIt())
        {

            walkOn = false;

        }
        else
        {
            walkOn = true;
        }
    }

    //destoy the fieldobject (trees, berrybush etc..)
    //this function is used from the animal class
    public void DestroyFieldObject()
    {
        // Clears the list of references and resets the task to Move. The object GameObjects
        // themselves are not destroyed here.
        walkOn = true;

        taskOnMe = AnimalTasks.Move;

        fieldObjects.Clear();
    }

    void OnMouseEnter()
    {
        // Lifts the tile by 0.1 above its resting position. OnMouseExit puts it back.
        transform.position = new Vector3(origPos.x, origPos.y + 0.1f, origPos.z);
        chef.Environment.mouseOverField = this;
        chef.Gui.imageTemperatureInfo.text = "" + GetFieldTemp();
        
        //check if we got a task button on this spot
        if (myTaskButton != null && myTaskButton.GetComponent<ButtonTask>().myTask != AnimalTasks.DigUpFood && myTaskButton.GetComponent<ButtonTask>().myTask != AnimalTasks.Mate)
        {
            ColorBlock cb = myTaskButton.colors;
            cb.normalColor = new Color(1, 1, 1, 1f);
            myTaskButton.colors = cb;

        }

        if (fieldObjects.Count != 0)
        {
            // Info is shown only when the pointer is not over UI, and only for the first field
            // object.
            if (!chef.Gui.CheckIfMouseOverUI())
            {
                if (fieldObjects[0].objectType == FieldObjectType.BerryBushGrass)
                {
                    chef.Gui.DisplayObjectInfo("Berry bush", "Food + ability gathering, Strength 3 required to destroy");
                }

                if (fieldObjects[0].objectType == FieldObjectType.BerryBushDesert)
                {
                    chef.Gui.DisplayObjectInfo("Berry bush", "Food + ability gathering, Strength 3 required to destroy");
                }

                if (fieldObjects[0].objectType == FieldObjectType.BerryBushTundra)
                {
                    chef.Gui.DisplayObjectInfo("Berry bush", "Food + ability gathering, Strength 3 required to destroy");
                }

                if (fieldObjects[0].objectType == FieldObjectType.Cactus)
                {
                    chef.Gui.DisplayObjectInfo("Cactus", "Food + ability gathering, Strength 3 required to destroy");
                }
            }
        }
    }
    void OnMouseOver()
    {
        if (!chef.Gui.CheckIfMouseOverUI())
        {
            //switch field on C
            if (Input.GetMouseButtonDown(0) && Input.GetKeyDown("c"))
            {
                chef.Environment.SwitchField(this, FieldObjectType.None, false);
            }

            if (Input.GetMouseButtonDown(0) && AnimalManager.animalInHand && AnimalManager.animalInHand.GetAnimalState() == AnimalState.TaskWant && myTaskButton != null)
            {
                Debug.Log("Click on field");

                AnimalTasks tempTask = AnimalTasks.Nothing;
            }
        }
    }
	void OnMouseExit () {

        chef.Gui.HideObjectInfo();

        Vector3 tempPos = transform.position;
        // Restores the resting height that OnMouseEnter raised.
        transform.position = new Vector3(origPos.x, origPos.y, origPos.z);
        chef.Environment.mouseOverField = null;

        if (animalOnMe)
        {
            // Snaps the standing animal's height back to the resting tile height, keeping its x
            // and z.
            animalOnMe.transform.position = new Vector3(animalOnMe.transform.position.x, origPos.y, animalOnMe.transform.position.z);
        }

        if (myTaskButton != null)
        {
            ColorBlock cb = myTaskButton.colors;
            cb.normalColor = new Color(1, 1, 1, 0.5f);
            myTaskButton.colors = cb;
        }
    }

    public FieldObjectType getFieldObjectType()
    {
        try
        {
            // An empty list throws here, and the catch turns that into None.
            return fieldObjects[0].objectType;
        }
        catch(System.Exception)
        {
            return FieldObjectType.None;
        }
    }

    public FieldFunctionType getFieldFunctionType()
    {
        try
        {
            return fieldObjects[0].functionType;
        }
        catch (System.Exception)
        {
            return FieldFunctionType.None;
        }
    }

	//
    //	FIELD OBJECT
    //


    public bool IsUnexplored()
    {
        // Hidder objects double as the marker for unexplored fields, so a field counts as explored
        // once it no longer holds one.
        return HasObjectOfFunctionType(FieldFunctionType.Hidder);
    }
    
    public bool IsExplored()
    {
        return !IsUnexplored();
    }



    public FieldObject GiveObjectOfFunctionType(FieldFunctionType fieldFuncObjType)
    {
        // Linear scan that returns the first match in list order, or null.
        foreach (FieldObject fO in fieldObjects)
        {
            if(fO.functionType == fieldFuncObjType)
            {
                return fO;
            }
        }

        return null;
    }
    public bool HasObjectOfFunctionType(FieldFunctionType fieldFuncObjType)
    {
        return GiveObjectOfFunctionType(fieldFuncObjType) != null;
    }

    public FieldObject GiveObjectOfType(FieldObjectType fieldObjType)
    {
        foreach (FieldObject fO in fieldObjects)
        {
            if(fO.objectType == fieldObjType)
            {
                return fO;
            }
        }

        return null;
    }
    public bool HasObjectOfType(FieldObjectType fieldObjType)
    {
        return GiveObjectOfType(fieldObjType) != null;
    }

    public HidingPlace GetHidingPlace()
    {
        try
        {
            // When no Hidder object exists, GetComponent is called on null. The resulting
            // exception is caught and becomes null.
            return GiveObjectOfFunctionType(FieldFunctionType.Hidder).GetComponent < HidingPlace>();
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    public Nest GetNest()
    {
        try
        {
            return GiveObjectOfFunctionType(FieldFunctionType.BirthPlace).GetComponent<Nest>();
        }
        catch (System.Exception)
        {
            Debug.LogWarning("no nest place!, return null");
            return null;
        }
    }

    public BerryBush GetBerryBush()
    {
        try
        {
            // Looks for the bush type that matches the floor. On Savanna a desert bush is
            // preferred and a cactus is the fallback. A matching object that is not a BerryBush
            // fails the cast, which the catch turns into null.
            if (floorType == FieldFloorType.Gras)
                return (BerryBush) GiveObjectOfType(FieldObjectType.BerryBushGrass);

            if (floorType == FieldFloorType.Savanna)
            {
                if (GiveObjectOfType(FieldObjectType.BerryBushDesert) != null)
                    return (BerryBush) GiveObjectOfType(FieldObjectType.BerryBushDesert);
                
                if (GiveObjectOfType(FieldObjectType.Cactus) != null)
                    return (Cactus) GiveObjectOfType(FieldObjectType.Cactus);

                return null;
            }
            
            if (floorType == FieldFloorType.Tundra)
                return (BerryBush) GiveObjectOfType(FieldObjectType.BerryBushTundra);
            
            return null;
        }
        catch (System.Exception)
        {
            Debug.LogWarning("no berry bush!, return null");
            return null;
        }
    }

    public DugUp GetDigUp()
    {
        try
        {
            return (DugUp) (GiveObjectOfType(FieldObjectType.DugUp));
        }
        catch (System.Exception)
        {
            Debug.LogWarning("no DugUp!, return null");
            return null;
        }
    }

    public Rabbit GetRabbitBurrow()
    {
        try
        {
            return (Rabbit) GiveObjectOfType(FieldObjectType.RabbitBurrow);
        }
        catch (System.Exception)
        {
            Debug.LogWarning("no Rabbit!, return null");
            return null;
        }
    }


	//
	// 	CARNIVORES
	//
	
	public void RemoveCarnivore() {
	    // Calls GetHidingPlace twice, and each call repeats the object search.
	    if (GetHidingPlace() != null) {
	        GetHidingPlace().eventSomethingHidding = false;
        }


        debugCarnivoreOnMe = null;


        // Run after the carnivore has already been reparented away, so the field reads as free
        // unless prey is present.
        SetWalkable();
	}

	/// <summary>
	/// Moving the carnivore under this transform is what makes HasCarnivoreOnIt see it; the old
	/// field then no longer holds it when it updates its own walkability.
	/// </summary>
	public void AddCarnivore(Carnivore carni) {

	    if (carni == null)
	        return;

        Field oldField = carni.myField;
        carni.transform.parent = this.transform;
        Debug.LogWarning("just set carnivore parent to new field");

        if (oldField != null)
        {
            oldField.RemoveCarnivore();
        }

        // The field reference is updated only after the old field has released the carnivore, so
        // RemoveCarnivore sees the old state.
        carni.myField = this;
        Debug.LogWarning("just set carnivore field reference to new field");



        SetWalkable();
    }
    
    
    public bool HasCarnivoreOnIt()
    {
        if (GetCarnivoreOnIt() != null)
            return true;
        
        return false;
    }
    
    public Carnivore GetCarnivoreOnIt()
    {
	    // The this == null test uses Unity's overloaded equality, which is true for a destroyed
	    // field.
	    if (this == null || transform == null || transform.childCount == 0) {
        	// sometimes field is null
	        return null;
	    }
	        
        // Checks direct children only and returns the first Carnivore found.
        foreach (Transform child in transform)
        {
            Carnivore animal = child.gameObject.GetComponent<Carnivore>();

            debugCarnivoreOnMe = animal;
	        if (animal != null)
            {
                return animal;
            }
        }

        return null;
    }

    /// <summary>
    /// Creates the list if needed, and ignores null and already-present neighbours, so repeated
    /// setup calls do not double-count neighbours in the temperature calculation.
    /// </summary>
    public void AddFieldNeighbor(Field _nfield) {
        if (fieldNeighbors == null) {
            fieldNeighbors = new List<Field>();
        }
        
        if (_nfield == null) {
            return ;
        }

        if (fieldNeighbors.Contains(_nfield)) {
            // we already have that nfield
            return;
        }
        
        fieldNeighbors.Add(_nfield);
    }

    public List<Field> GetCurrentFieldNeighbors() {
        if (fieldNeighbors == null) {
            fieldNeighbors = new List<Field>();
        }
        
        // Returns the live list, not a copy, so a caller that changes it changes this field's
        // neighbours.
        return fieldNeighbors;
    }

    public void ClearCurrentFieldNeighbors() {
        if (fieldNeighbors == null) {
            fieldNeighbors = new List<Field>();
        }
        
        fieldNeighbors.Clear();
    }




    public Transform GetPrimaryFogOfWar() {
        // Searches direct children by name and returns null if the fog child is absent.
        return transform.Find(FOG_OF_WAR_PRIMARY_NAME);
    }
    
    public void UncoverFog() {
        UncoverFog(false);
    }

    public void UncoverFog(bool shouldUncoverDirectNeighbours) {
        Transform primaryFogTransform = GetPrimaryFogOfWar();
		if (primaryFogTransform && primaryFogTransform.gameObject) {
		    EllipsoidParticleEmitter fogEmitter = primaryFogTransform.gameObject.GetComponentInChildren<EllipsoidParticleEmitter>();
		    
		    if (fogEmitter) {
		        // Stops the fog emitter from emitting new particles. A field without the fog child
		        // or emitter is skipped silently.
		        fogEmitter.emit = false;
            }
   		}

        if (shouldUncoverDirectNeighbours) {
            var envMgr = GetEnvMgr();
            
            var dirNeighbours = envMgr.GetDirectFieldNeighbours(this);

            for (int i = 0; i < dirNeighbours.Count; i++) {
                Field dirNeighbour = dirNeighbours[i];
                
                // Neighbours are uncovered without their own neighbours, so the reveal reaches
                // exactly one ring.
                dirNeighbour.UncoverFog();
            }
        }
    }
    
    private EnvironmentManager GetEnvMgr() {
        if (envMgr == null) {
            // Found by GameObject name on first use and cached afterwards.
            envMgr = GameObject.Find("EnvironmentManager").GetComponent<EnvironmentManager>();
        }
        return envMgr;
    }

}
