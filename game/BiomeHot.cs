/*
 * Sets desert defaults at Start; temperaturRange must already hold two elements.
 */
using UnityEngine;

public class BiomeHot : Biome
{
	void Start ()
	{
		fieldDensity = 0;
		animalDensity = 0;
		temperaturRange [0] = 25;
		temperaturRange [1] = 45;
		type = BiomeType.Desert;
	}
}
