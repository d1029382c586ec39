/*
 * Builds a fieldWidth by fieldHeight hex grid of Field instances in Awake, gives each field the
 * biome whose centre is nearest, links the fields to their neighbours and seeds every field
 * outside the start area with its biome's hiding object before the first animal is placed on the
 * start field. The explored, unexplored, border, dug-up and hiding-place lists are replaced as a
 * whole by UpdateFieldLists, after generation and after every SwitchField. All grid lookups go
 * through GetFieldFromFieldMap, which returns null off the grid, so neighbour queries and
 * StartAStar simply lose the missing cells at the edges. Loop is the per-frame tick for hiding
 * places, moles and the tension music.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the hex map in Awake (fields are children named Field_X_Y, odd rows shifted right),
/// starts a new game on it and keeps the lists of explored, unexplored and border fields current.
/// </summary>
public class EnvironmentManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; Awake sets it back to 15.
    /// </summary>
    public static int worldTemperatur = 15;
    /// <summary>
    /// Together with fieldHeight this sizes fieldMap and bounds every lookup in
    /// GetFieldFromFieldMap.
    /// </summary>
    public static int fieldWidth = 32;
    public static int fieldHeight = 30;

    // The tutorial's fixed cells (16,17) and (16,13) lie on the territory border around this start.
    private const int startFieldX = 16;
    private const int startFieldY = 15;
    /// <summary>
    /// Spacing between neighbouring field centres, used for both the column step and the row step
    /// of world positions.
    /// </summary>
    public const float fieldDistance = 0.9130435f;

    public GameObject fieldPrefab;
    /// <summary>
    /// Searched in order by objectType, and the first match wins; a type without a prefab logs a
    /// warning and places nothing.
    /// </summary>
    public List<GameObject> possibleFieldObjects = new List<GameObject>();
    public List<Biome> biomes = new List<Biome>();
    public Probabilities probabilities;
    public ParticleSystem rainParticle;
    public ParticleSystem[] snowParticles;
    public GameObject mapGenerationGui;

    /// <summary>
    /// Filled row by row, y outer and x inner, so index y * fieldWidth + x holds field (x, y).
    /// </summary>
    public List<Field> allFields = new List<Field>();
    public List<Field> allExploredFields = new List<Field>();
    public List<Field> allUnexploredFields = new List<Field>();
    /// <summary>
    /// Unexplored fields with at least one explored neighbour, each listed once.
    /// </summary>
    public List<Field> allTerritoryBorderFields = new List<Field>();
    public List<Field> allNestFields = new List<Field>();
    public List<Field> allDugUpFields = new List<Field>();
    public List<Prey_Rabbit> allMoles = new List<Prey_Rabbit>();

    public Field startField;
    public Field mouseOverField;

    public int cactiCount;
    public int exploredSnowFieldCount;
    public int exploredSavannaFieldCount;
    public int exploredGrasFieldCount;

    private Field[,] fieldMap;
    /// <summary>
    /// One entry per unexplored field, which may be null when that field has no hiding place; every
    /// loop over it checks for null.
    /// </summary>
    private List<HidingPlace> allHidingPlaces = new List<HidingPlace>();
    private GameChef chef;
    /// <summary>
    /// The last music state sent to the sound manager; false means peaceful.
    /// </summary>
    private bool tensionMusicOn;

    // Needs the GameChef awake already: Adam's properties reach the environment through AnimalManager.chef.
    void Awake()
    {
        chef = GameObject.Find("GameChef").GetComponent<GameChef>();
        worldTemperatur = 15;

        // Must run before the first animal is made, because it sets startField.
        GenerateMap();

        GeneManager.StartManuell();
        Animal adam = chef.Animals.InstantiateAnimal(startField);
        adam.SetManuellProperties("Adam", Sex.male);
        chef.Animals.startAnimal = adam;
    }

    private void GenerateMap()
    {
        fieldMap = new Field[fieldWidth, fieldHeight];

        for (int y = 0; y < fieldHeight; y++)
        {
            for (int x = 0; x < fieldWidth; x++)
            {
                // The grid's y becomes the world z; fields lie flat at height 0.
                Vector2 pos = CalculateActualFieldPosByGridValues(x, y);
                GameObject fieldGO = Instantiate(fieldPrefab, new Vector3(pos.x, 0f, pos.y), Quaternion.identity) as GameObject;
                fieldGO.name = "Field_" + x + "_" + y;
                fieldGO.transform.SetParent(transform);

                Field field = fieldGO.GetComponent<Field>();
                field.fieldCoordinate = new Vector2(x, y);
                field.fieldObjects = new List<FieldObject>();
                // Needs at least one biome; with none, GetNearestBiome returns null and the next
                // line throws.
                field.biome = GetNearestBiome(x, y);
                field.biome.fields.Add(field);

                if (field.biome.type == BiomeType.Desert)
                {
                    field.floorType = FieldFloorType.Savanna;
                }
                else if (field.biome.type == BiomeType.Tundra)
                {
                    field.floorType = FieldFloorType.Tundra;
                }
                else
                {
                    field.floorType = FieldFloorType.Gras;
                }

                fieldMap[x, y] = field;
                allFields.Add(field);
            }
        }

        // A second pass, because linking needs every field of the map to exist already.
        foreach (Field field in allFields)
        {
            foreach (Field neighbour in GetDirectFieldNeighbours(field))
            {
                field.AddFieldNeighbor(neighbour);
            }
        }

        startField = GetFieldFromFieldMap(startFieldX, startFieldY);
        // The start field and its six neighbours stay free of hiding objects.
        List<Field> startArea = GetDirectFieldNeighbours(startField);
        startArea.Add(startField);

        foreach (Field field in allFields)
        {
            if (!startArea.Contains(field))
            {
                PlaceFieldObject(field, GetHidderType(field.biome.type));
            }
        }

        UpdateFieldLists();
    }

    private Biome GetNearestBiome(int x, int y)
    {
        Biome nearest = null;
        float nearestDistance = float.MaxValue;

        foreach (Biome biome in biomes)
        {
            float dx = biome.center.x - x;
            float dy = biome.center.y - y;
            // Squared distance is enough for comparing; a centre at (10, 5) and cell (13, 9) give
            // 9 + 16 = 25. With the strict less-than below, the earlier biome in the list wins a
            // tie.
            float distance = dx * dx + dy * dy;

            if (distance < nearestDistance)
            {
                nearest = biome;
                nearestDistance = distance;
            }
        }

        return nearest;
    }

    private FieldObjectType GetHidderType(BiomeType biomeType)
    {
        if (biomeType == BiomeType.Desert)
            return FieldObjectType.LowGrass;

        if (biomeType == BiomeType.Tundra)
            return FieldObjectType.Snow;

        return FieldObjectType.HighGrass;
    }

    /// <summary>
    /// Returns world x and z of a grid cell; odd rows are shifted by half a field.
    /// </summary>
    public Vector2 CalculateActualFieldPosByGridValues(int x, int y)
    {
        // Example: x = 2, y = 3 is an odd row and gives world x = 2.5 * fieldDistance - 12 and z =
        // 3 * fieldDistance - 8.
        float shift = (y % 2 == 1) ? 0.5f : 0f;
        return new Vector2((x + shift) * fieldDistance - 12f, y * fieldDistance - 8f);
    }

    public Field GetFieldFromFieldMap(int x, int y)
    {
        // Also null before GenerateMap has allocated the map.
        if (fieldMap == null || x < 0 || y < 0 || x >= fieldWidth || y >= fieldHeight)
        {
            return null;
        }

        return fieldMap[x, y];
    }

    //
    //  FIELD OBJECTS
    //

    /// <summary>
    /// Replaces the field objects of the field. None with ignoreFuture false places the drawn
    /// future object; anything else places the given type (None: no object).
    /// </summary>
    public Field SwitchField(Field field, FieldObjectType type, bool ignoreFuture)
    {
        // Captured before the field's objects are destroyed and replaced below.
        HidingPlace hidingPlace = field.GetHidingPlace();
        bool wildAnimalJoins = hidingPlace != null && hidingPlace.wildAnimalHidding;

        if (type == FieldObjectType.None && !ignoreFuture)
        {
            // Draws a future object only if none has been drawn yet, so an earlier draw is kept.
            DetermineFutureFieldObject(field);
            type = field.futureFieldObjectType;
        }

        foreach (FieldObject fieldObject in field.fieldObjects)
        {
            if (fieldObject != null)
            {
                // Destroy takes effect at the end of the frame, so the list is cleared explicitly
                // rather than waiting for it.
                Destroy(fieldObject.gameObject);
            }
        }
        field.fieldObjects.Clear();

        PlaceFieldObject(field, type);
        // Reset so that the next switch of this field draws afresh.
        field.futureFieldObjectType = FieldObjectType.none;

        // Rebuilt before the wild animal meeting, so that code sees the field's new state.
        UpdateFieldLists();

        if (wildAnimalJoins)
        {
            chef.Animals.MeetWildAnimal(field);
        }

        return field;
    }

    private void PlaceFieldObject(Field field, FieldObjectType type)
    {
        GameObject prefab = GetFieldObjectPrefab(type);

        if (prefab == null)
        {
            return;
        }

        GameObject objectGO = Instantiate(prefab, field.transform.position, Quaternion.identity) as GameObject;
        objectGO.transform.SetParent(field.transform);

        FieldObject fieldObject = objectGO.GetComponent<FieldObject>();
        fieldObject.field = field;
        field.fieldObjects.Add(fieldObject);
        // Initialisation runs only after the object is linked to its field and listed on it.
        fieldObject.StartManuell();
    }

    private GameObject GetFieldObjectPrefab(FieldObjectType type)
    {
        // None means no object; placing it leaves the field empty, and walkability checks treat it
        // as walkable.
        if (type == FieldObjectType.None)
        {
            return null;
        }

        foreach (GameObject prefab in possibleFieldObjects)
        {
            // The lowercase none is not filtered above, so it searches the list and warns unless
            // some prefab has that type.
            if (prefab.GetComponent<FieldObject>().objectType == type)
            {
                return prefab;
            }
        }

        Debug.LogWarning("No field object prefab of type " + type);
        return null;
    }

    private void UpdateFieldLists()
    {
        // New lists each time, so callers looping over an old list while switching fields are not disturbed.
        List<Field> explored = new List<Field>();
        List<Field> unexplored = new List<Field>();
        List<Field> border = new List<Field>();
        List<Field> dugUp = new List<Field>();
        List<HidingPlace> hidingPlaces = new List<HidingPlace>();

        foreach (Field field in allFields)
        {
            if (field.IsExplored())
            {
                explored.Add(field);
            }
            else
            {
                unexplored.Add(field);
                // May add null; the loops over allHidingPlaces skip it.
                hidingPlaces.Add(field.GetHidingPlace());

                // The break keeps a field from entering the border list once per explored
                // neighbour.
                foreach (Field neighbour in field.GetCurrentFieldNeighbors())
                {
                    if (neighbour.IsExplored())
                    {
                        border.Add(field);
                        break;
                    }
                }
            }

            // Checked for every field, explored or not.
            if (field.HasObjectOfType(FieldObjectType.DugUp))
            {
                dugUp.Add(field);
            }
        }

        allExploredFields = explored;
        allUnexploredFields = unexplored;
        allTerritoryBorderFields = border;
        allDugUpFields = dugUp;
        allHidingPlaces = hidingPlaces;
    }

    public FieldObjectType GetFutureFieldObjectType(Field field)
    {
        return probabilities.getFutureFieldObjectType(field);
    }

    public void DetermineFutureFieldObject(Field field)
    {
        // The draw happens only once per field until SwitchField resets it to none.
        if (field.futureFieldObjectType == FieldObjectType.none)
        {
            field.futureFieldObjectType = GetFutureFieldObjectType(field);
        }
    }

    public bool CheckIfFieldObjectTypeIsWalkable(FieldObjectType type)
    {
        GameObject prefab = GetFieldObjectPrefab(type);

        if (prefab == null)
        {
            return true;
        }

        return prefab.GetComponent<FieldObject>().CheckIfWalkable();
    }

    //
    //  PATHS
    //

    public List<Field> GetDirectFieldNeighbours(Field field)
    {
        return GetDirectFieldNeighbours(field, false);
    }

    /// <summary>
    /// The six neighbours on the grid: on an even row the diagonal ones are x-1 and x, on an odd row x and x+1.
    /// </summary>
    public List<Field> GetDirectFieldNeighbours(Field field, bool onlyWalkable)
    {
        // Coordinates are stored as floats in a Vector2 and rounded back to grid indices.
        int x = Mathf.RoundToInt(field.fieldCoordinate.x);
        int y = Mathf.RoundToInt(field.fieldCoordinate.y);
        // Example: field (5, 4) on an even row has diagonal neighbours at x 4 and 5; field (5, 3)
        // on an odd row has them at x 5 and 6, which matches odd rows being shifted right.
        int diagonalX = (y % 2 == 0) ? x - 1 : x;

        Field[] candidates =
        {
            GetFieldFromFieldMap(x - 1, y),
            GetFieldFromFieldMap(x + 1, y),
            GetFieldFromFieldMap(diagonalX, y - 1),
            GetFieldFromFieldMap(diagonalX + 1, y - 1),
            GetFieldFromFieldMap(diagonalX, y + 1),
            GetFieldFromFieldMap(diagonalX + 1, y + 1)
        };

        List<Field> neighbours = new List<Field>();
        foreach (Field candidate in candidates)
        {
            if (candidate != null && (!onlyWalkable || candidate.GetWalkable()))
            {
                neighbours.Add(candidate);
            }
        }

        return neighbours;
    }

    /// <summary>
    /// Every field within radius + 1 steps, without the field itself. With onlyWalkable the
    /// spread passes only through walkable fields.
    /// </summary>
    public List<Field> GetFieldNeighbours(Field field, int radius, bool onlyWalkable)
    {
        List<Field> result = new List<Field>();
        List<Field> visited = new List<Field>();
        visited.Add(field);
        List<Field> ring = new List<Field>();
        ring.Add(field);

        // Runs radius + 1 rings, since step goes from 0 to radius inclusive: radius 0 yields only
        // the six direct neighbours, and radius 1 yields up to 18 fields.
        for (int step = 0; step <= radius; step++)
        {
            List<Field> nextRing = new List<Field>();
            foreach (Field current in ring)
            {
                foreach (Field neighbour in GetDirectFieldNeighbours(current, onlyWalkable))
                {
                    if (!visited.Contains(neighbour))
                    {
                        visited.Add(neighbour);
                        nextRing.Add(neighbour);
                        result.Add(neighbour);
                    }
                }
            }
            ring = nextRing;
        }

        return result;
    }

    /// <summary>
    /// Shortest path from the target's field back to start (both included), or null when none
    /// lies within range steps. Every step costs the same, so the search expands ring by ring.
    /// </summary>
    public List<Field> StartAStar(Field start, int range, bool ignoreNotWalkable, bool animalsAreWalls, Animal target)
    {
        // The target must not be null; a target without a field gives no path.
        Field goal = target.myField;
        if (goal == null)
        {
            return null;
        }

        Dictionary<Field, Field> cameFrom = new Dictionary<Field, Field>();
        // cameFrom doubles as the visited set; start maps to null, which ends the walk back.
        cameFrom.Add(start, null);
        List<Field> ring = new List<Field>();
        ring.Add(start);

        // Expands at most range rings and stops early once the goal is reached or no new field was
        // found.
        for (int step = 0; step < range && ring.Count > 0 && !cameFrom.ContainsKey(goal); step++)
        {
            List<Field> nextRing = new List<Field>();
            foreach (Field current in ring)
            {
                foreach (Field neighbour in GetDirectFieldNeighbours(current))
                {
                    if (cameFrom.ContainsKey(neighbour))
                        continue;

                    // The goal itself may always be entered, even when it is not walkable or holds
                    // an animal, since the target stands there.
                    if (neighbour != goal)
                    {
                        if (ignoreNotWalkable && !neighbour.GetWalkable())
                            continue;

                        if (animalsAreWalls && (neighbour.animalOnMe != null || neighbour.HasCarnivoreOnIt()))
                            continue;
                    }

                    cameFrom.Add(neighbour, current);
                    nextRing.Add(neighbour);
                }
            }
            ring = nextRing;
        }

        if (!cameFrom.ContainsKey(goal))
        {
            return null;
        }

        List<Field> path = new List<Field>();
        // Walks back from goal to start, so path[0] is the goal. A start next to the goal gives
        // [goal, start], and start equal to goal gives [start] even with range 0.
        for (Field f = goal; f != null; f = cameFrom[f])
        {
            path.Add(f);
        }

        return path;
    }

    //
    //  DAY AND FRAME
    //

    public void MolesRotate()
    {
        // Visits every mole, inactive ones included, so a mole can respawn.
        foreach (Prey_Rabbit mole in allMoles)
        {
            mole.CheckIfRespawn();
            mole.mySightField = mole.UpdateSightField(mole.myField);
        }
    }

    public void MolesCheckIfFeelingSafe()
    {
        foreach (Prey_Rabbit mole in allMoles)
        {
            if (mole.gameObject.activeSelf)
            {
                mole.CheckIfFeelingSave();
            }
        }
    }

    public void UpdateHiddingPlaces()
    {
        foreach (HidingPlace hidingPlace in allHidingPlaces)
        {
            if (hidingPlace != null && hidingPlace.eventSomethingHidding)
            {
                hidingPlace.StartCoroutineAnimalIsHidding();
            }
        }
    }

    public void BushesRegrow(bool inRainComing)
    {
        foreach (Field field in allFields)
        {
            foreach (FieldObject fieldObject in field.fieldObjects)
            {
                // Objects that are not berry bushes give null and are skipped; bushes regrow on
                // explored and unexplored fields alike.
                BerryBush bush = fieldObject as BerryBush;
                if (bush != null)
                {
                    bush.BerryBushRegrow(inRainComing);
                }
            }
        }
    }

    public void MeetCarnivore(Field field)
    {
        chef.Animals.InstantiateCarnivore(field);
    }

    public void Loop()
    {
        foreach (HidingPlace hidingPlace in allHidingPlaces)
        {
            if (hidingPlace != null)
            {
                hidingPlace.Loop();
            }
        }

        foreach (Prey_Rabbit mole in allMoles)
        {
            if (mole.gameObject.activeSelf)
            {
                mole.Loop();
            }
        }

        // The sound manager ignores tension changes during the tutorial, so the flag follows only after it.
        bool carnivoreAlive = chef.Animals.allCarnivoresList.Count > 0;
        if (carnivoreAlive != tensionMusicOn && AchievementManager.tutorialFinished)
        {
            // The transition is sent only on a change; for example, the first carnivore after the
            // tutorial switches the flag from false to true and plays PeacefulToTension once.
            tensionMusicOn = carnivoreAlive;
            chef.Sound.MakeMusicTransition(carnivoreAlive ? MusicTransitionType.PeacefulToTension : MusicTransitionType.TensionToPeaceful);
        }
    }

    public void OpenWorldToggleGui()
    {
        // Each call flips the map generation panel between shown and hidden.
        mapGenerationGui.SetActive(!mapGenerationGui.activeSelf);
    }
}
