/*
 * Scene component holding shared game resources: prefabs, colour and decoration lists assigned
 * elsewhere, lights, the berry stock and the static gene point balance. Awake starts each game
 * with 20 berries and 0 gene points. Update maps the world temperature to a light colour that
 * other code reads from currentTemperatureLight.
 */
using UnityEngine;
using System.Collections.Generic;

public class RessourcesManager : MonoBehaviour {

    public int berryCount { get; set; }
    public GameObject berry;
    public GameObject foodMeat;
    public GameObject genePointCollectObject;
    public GameObject foodSpawner;
    public Transform berryStackTransform;
    public List<GameObject> allBerriesList = new List <GameObject>() ;
    /// <summary>
    /// Static, so one balance is shared by all code; it is reset in Awake and spent by
    /// GeneManager.UnlockNewGene.
    /// </summary>
    public static int genePoints;
	public ParticleSystem particlesSnow;

    public List<Color> textColors = new List<Color>();
    public List<GameObject> decoList = new List<GameObject>();
    public List<GameObject> decoListSavanne = new List<GameObject>();
    public List<GameObject> decoListSnow = new List<GameObject>();
    public List<Color> phasesLightColors = new List<Color>();
    public List<Color> temperatureLightColors = new List<Color>();
    public List<Color> animalFurColors = new List<Color>();
    public List<Color> actionPointColor = new List<Color>();
	public Material materialBerry;
    public Light light;
	public Light backLight;

    public bool foodHasBeenCollected;
	public Color currentTemperatureLight;
    public Color pregnancyColor;
    public Color geneColor;

    void Awake()
	{
		berryCount = 20;

        genePoints = 0;
	}

	void Update()
    {
        // Only exact multiples of 5 from 5 to 35 select a colour, at index temperature / 5 - 1 (20
        // gives index 3). Any other value keeps the previous colour, and the list needs at least
        // seven entries.
        if(EnvironmentManager.worldTemperatur == 5)
        {
            currentTemperatureLight = temperatureLightColors[0];
        }
        else if (EnvironmentManager.worldTemperatur == 10)
        {
            currentTemperatureLight = temperatureLightColors[1];
        }
        else if (EnvironmentManager.worldTemperatur == 15)
        {
            currentTemperatureLight = temperatureLightColors[2];
        }
        else if (EnvironmentManager.worldTemperatur == 20)
        {
            currentTemperatureLight = temperatureLightColors[3];
        }
        else if (EnvironmentManager.worldTemperatur == 25)
        {
            currentTemperatureLight = temperatureLightColors[4];
        }
        else if (EnvironmentManager.worldTemperatur == 30)
        {
            currentTemperatureLight = temperatureLightColors[5];
        }
        else if (EnvironmentManager.worldTemperatur == 35)
        {
            currentTemperatureLight = temperatureLightColors[6];
        }
    }
}
