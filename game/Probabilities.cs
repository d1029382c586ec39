/*
 * Holds weighted tables that decide which object a map field gets next. Awake first maps each
 * function type to the object types found among the environment manager's field object prefabs,
 * then fills the per-biome weights for function types and object types. getFutureFieldObjectType
 * draws a function type for the field's biome by roulette wheel. It then draws an object type,
 * weighted by the biome's object weights, among those the prefab map links to that function type.
 * The tables are built only in Awake, so it must run before any draw.
 */
using UnityEngine;
using System.Collections.Generic;
using URandom;

public class Probabilities : MonoBehaviour {

	public EnvironmentManager envMgr;

	//Dictionary that uses the Biome as key and gives you another dictionary for the FloorType probability.
	public Dictionary<BiomeType, Dictionary<FieldFloorType, int>> dictBiomeFloorType;
    //Dictionary that uses the Biome as key and gives you another dictionary for the FunctionType probability.
    public Dictionary<BiomeType, Dictionary<FieldFunctionType, int>> dictBiomeFunctionType;
    //Dictionary that uses the FunctionType as key and gives you another dictionary for the ObjectType probability.
    public Dictionary<FieldFunctionType, Dictionary<FieldObjectType, int>> dictFunctionTypeObjectType;
    //Dictionary that uses the BiomeType as key and gives you another dictionary for the ObjectType probability.
    public Dictionary<BiomeType, Dictionary<FieldObjectType, int>> dictBiomeObjectType;

	private int defaultWeightBiomeFloorType, defaultWeightFloorTypeFunctionType, defaultWeightFunctionTypeObjectType, defaultWeightBiomeTypeObjectType;

    //Maps all the FunctionTypes of the FOs to a list of the objectTypes that are of this FunctionType
    //(Hidder->RabbiHole, GrassHigh, GrassLow, Stone; Empty->None, Obstacle->TreeOak, TreeFir, Stone, ...)
    private Dictionary<FieldFunctionType,List<FieldObjectType>> mapFunctionTypeObject;

	// Use this for initialization
	void Awake () {
        // Only dictBiomeFunctionType and dictBiomeObjectType are filled below, and
        // getFutureFieldObjectType reads just those two plus mapFunctionTypeObject.
        dictBiomeFloorType = new Dictionary<BiomeType, Dictionary<FieldFloorType, int>>();
        dictBiomeFunctionType = new Dictionary<BiomeType, Dictionary<FieldFunctionType, int>>();
        dictFunctionTypeObjectType = new Dictionary<FieldFunctionType, Dictionary<FieldObjectType, int>>();
        dictBiomeObjectType = new Dictionary<BiomeType, Dictionary<FieldObjectType, int>>();
        mapFunctionTypeObject = new Dictionary<FieldFunctionType, List<FieldObjectType>>();

        //Initialise fieldObjectFunctionType based on prefabs
        foreach(GameObject go in envMgr.possibleFieldObjects){
            // Each prefab is expected to carry a FieldObject component, and each function type and
            // object type pair is recorded once even when several prefabs share it.
            FieldObject fo = go.GetComponent<FieldObject>();
            FieldFunctionType fft = fo.functionType;
            FieldObjectType fot = fo.objectType;
            //if dictionary does not yet contain this fft yet -> create it
            if(!mapFunctionTypeObject.ContainsKey(fft)){
                mapFunctionTypeObject.Add(fft,new List<FieldObjectType>());
            }
            //if dictionary does not yet contain  this fot yet -> add it
            if(!mapFunctionTypeObject[fft].Contains(fot)){
                mapFunctionTypeObject[fft].Add(fot);
            }
        }
             
        // Weights are relative, not percentages: Grass sums to 12+100+65+0+25 = 202, so Empty is
        // drawn with chance 100/202, about 49.5%, while Desert sums to 110 and Tundra to 127. A
        // weight of 0 keeps Hidder out of every biome's draw.
        dictBiomeFunctionType.Add (BiomeType.Grass, new Dictionary<FieldFunctionType, int>());
        dictBiomeFunctionType.Add (BiomeType.Desert, new Dictionary<FieldFunctionType, int>());
        dictBiomeFunctionType.Add (BiomeType.Tundra, new Dictionary<FieldFunctionType, int>());
        dictBiomeFunctionType [BiomeType.Grass].Add(FieldFunctionType.BirthPlace,12);
		dictBiomeFunctionType [BiomeType.Grass].Add(FieldFunctionType.Empty,100);
		dictBiomeFunctionType [BiomeType.Grass].Add(FieldFunctionType.FoodSource,65);
		dictBiomeFunctionType [BiomeType.Grass].Add(FieldFunctionType.Hidder,0);
		dictBiomeFunctionType [BiomeType.Grass].Add(FieldFunctionType.Obstacle,25);
		dictBiomeFunctionType [BiomeType.Desert].Add(FieldFunctionType.BirthPlace,5);
		dictBiomeFunctionType [BiomeType.Desert].Add(FieldFunctionType.Empty,70);
		dictBiomeFunctionType [BiomeType.Desert].Add(FieldFunctionType.FoodSource,15);
		dictBiomeFunctionType [BiomeType.Desert].Add(FieldFunctionType.Hidder,0);
		dictBiomeFunctionType [BiomeType.Desert].Add(FieldFunctionType.Obstacle,20);
		dictBiomeFunctionType [BiomeType.Tundra].Add(FieldFunctionType.BirthPlace,7);
		dictBiomeFunctionType [BiomeType.Tundra].Add(FieldFunctionType.Empty,50);
		dictBiomeFunctionType [BiomeType.Tundra].Add(FieldFunctionType.FoodSource,20);
		dictBiomeFunctionType [BiomeType.Tundra].Add(FieldFunctionType.Hidder,0);
		dictBiomeFunctionType [BiomeType.Tundra].Add(FieldFunctionType.Obstacle,50);

        // An object weight counts only among the object types that the prefab map links to the
        // drawn function type. A weight of 0 excludes a type for that biome, and a type a biome
        // does not list, such as Cactus outside Desert, is never drawn there.
        dictBiomeObjectType.Add (BiomeType.Grass, new Dictionary<FieldObjectType, int>());
        dictBiomeObjectType.Add (BiomeType.Tundra, new Dictionary<FieldObjectType, int>());
        dictBiomeObjectType.Add (BiomeType.Desert, new Dictionary<FieldObjectType, int>());
        dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.BerryBushGrass,60);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.BerryBushDesert,0);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.BerryBushTundra,0);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.RabbitBurrow,20);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.DugUp,50);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.HighGrass,50);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.LowGrass,50);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.Nest,50);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.None,50);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.Snow,50);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.Stone,50);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.TreeOak,0);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.TreeFir,0);
		dictBiomeObjectType [BiomeType.Grass].Add(FieldObjectType.TreeAcacia,0);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.BerryBushGrass,0);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.BerryBushDesert,0);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.BerryBushTundra,40);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.RabbitBurrow,60);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.DugUp,50);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.HighGrass,50);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.LowGrass,50);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.Nest,50);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.None,50);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.Snow,50);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.Stone,50);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.TreeOak,0);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.TreeFir,20);
		dictBiomeObjectType [BiomeType.Tundra].Add(FieldObjectType.TreeAcacia,0);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.BerryBushGrass,0);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.BerryBushDesert,20);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.BerryBushTundra,0);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.Cactus,80);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.RabbitBurrow,60);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.DugUp,50);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.HighGrass,50);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.LowGrass,50);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.Nest,50);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.None,50);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.Snow,50);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.Stone,50);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.TreeOak,0);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.TreeFir,0);
		dictBiomeObjectType [BiomeType.Desert].Add(FieldObjectType.TreeAcacia,0);

        // Runs the shuffle bag helpers once at startup, and the values they draw are discarded.
        TestShuffleBag();
	}

	//Use with nextMap field
	public FieldObjectType getFutureFieldObjectType(Field field){
        // The draw depends only on the field's biome, because the field's current floor, object
        // and function types do not enter the weights.
        BiomeType biome = field.biome.type;
        FieldFloorType floorType = field.floorType;
        FieldObjectType objectType = field.getFieldObjectType();
        FieldFunctionType functionType= field.getFieldFunctionType();
        FieldObjectType result = FieldObjectType.None;

        //Use Roulette Wheel Selection

        Dictionary<FieldFunctionType,int> dictProbFunction = dictBiomeFunctionType[biome];
        Dictionary<FieldObjectType,int> dictProb2Object = dictBiomeObjectType[biome];
        //Fill functionTypesbag for grassBiome e.g. with 12 BirthPlaces, 100 Empty, 65 FoodSource, 0 Hidder, 25 Obstacles
        List<FieldFunctionType> functionTypesBag = new List<FieldFunctionType> ();
        // Roulette wheel by repetition: each key is added as many times as its weight, so a
        // uniform index picks it with probability weight/total, and Grass builds a 202-entry list.
        // A biome whose weights were all zero would leave the list empty, and the lookup below
        // would throw before the try block.
        foreach (var key in dictProbFunction.Keys) {
            int insertion = dictProbFunction [key];
            for (int i = 0; i < insertion; i++) {
                functionTypesBag.Add (key);
            }
        }

        //Get functionType from Bag
        FieldFunctionType fillFunctionType = functionTypesBag[Random.Range(0, functionTypesBag.Count)];

        try {
            // An Empty function type means the field gets no object, so the object draw is skipped
            // entirely.
            if (fillFunctionType == FieldFunctionType.Empty) {
                return FieldObjectType.None;
            } else {
                //Set Default to prevent warning during filling ObjectTypesBag
                result = mapFunctionTypeObject [fillFunctionType] [0];
            }

            //Use dictProb2Object, mapFunctionTypeObject and fillFunctionType  to fill ObjectTypesBag
            Dictionary<FieldObjectType, int> filterObjectTypes = new Dictionary<FieldObjectType,int> ();
            // only add the object types that belong to fillFunctionType according to mapFunctionTypeObject;
            // the rest are filtered out
            foreach (var key in dictProb2Object.Keys) {
                // Keeps the biome's weight only for object types that have a prefab of the drawn
                // function type, and a prefab type the biome does not list is dropped.
                if (mapFunctionTypeObject [fillFunctionType].Contains (key)) {
                    filterObjectTypes.Add (key, dictProb2Object [key]);
                }
            }
            //Fill ObjectTypesBag for the biome with each object type as often as its weight
            List<FieldObjectType> ObjectTypesBag = new List<FieldObjectType>();
            // If every surviving weight is 0, the bag stays empty, indexing slot 0 throws, and the
            // catch leaves the fallback from above as the result.
            foreach (var key in filterObjectTypes.Keys)
            {
                int insertion = filterObjectTypes[key];
                for (int i = 0; i < insertion; i++)
                {
                    ObjectTypesBag.Add(key);
                }
            }

            //Get FutureFieldObjectType
            result = ObjectTypesBag[Random.Range(0, ObjectTypesBag.Count)];

        } catch (System.Exception ex) {
            // Logs and falls through, so the caller always receives a value: the fallback object
            // type, or None if the fallback lookup itself failed.
            Debug.LogWarning ("Could not find FieldObjectType based on FFT " + fillFunctionType + ", BIOME " + biome + ", exception: " + ex);
        }

        return result;

	}

    /// <summary>
    /// Builds a plain shuffle bag and a weighted shuffle bag with UnityRandom and draws once from
    /// each, storing nothing.
    /// </summary>
    public void TestShuffleBag()
    {
        // 0. Create instance
        UnityRandom rand = new UnityRandom();

        // 1. General usage
        float[] array = { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f, 6.0f, 7.0f, 8.0f, 9.0f, 10.0f };
        URandom.ShuffleBagCollection<float> bag = rand.ShuffleBag(array); // Generic method
        float one = bag.Next(); // Pull from the bag randomly

        // 2. Adding probabilities
        Dictionary<float, int> weights = new Dictionary<float, int>();
        weights[1] = 5;
        weights[2] = 45;
        weights[3] = 25;
        weights[4] = 25;
        // Keys are the values and ints their weights, summing to 100.
        bag = rand.ShuffleBag(weights);
        float two = bag.Next();

    }


    public void TestGShuffleBag()
    {
        // Adding 50, 25, 20 and 5 copies grows the default capacity 10 as follows: 10*3/2+1 = 16
        // is still below 50, so the capacity becomes 50. It then becomes 76, then 115 for the
        // final 100 entries, and nothing is drawn.
        var x = new URandom.GShuffleBag<string>();
        x.add("A",50);
        x.add("B",25);
        x.add("C",20);
        x.add("D",5);
    }
}
