/*
 * Sets grassland defaults at Start; temperaturRange must already hold two elements.
 */
using UnityEngine;

public class BiomeModerate : Biome
{
	void Start ()
	{
		fieldDensity = 0;
		animalDensity = 0;
		temperaturRange [0] = 15;
		temperaturRange [1] = 25;
		type = BiomeType.Grass;
	}
}
