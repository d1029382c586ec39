/*
 * Sets tundra defaults at Start; temperaturRange must already hold two elements.
 */
using UnityEngine;

public class BiomeCold : Biome
{
	void Start ()
	{
		fieldDensity = 0;
		animalDensity = 0;
		temperaturRange [0] = 0;
		temperaturRange [1] = 10;
		type = BiomeType.Tundra;
	}
}
