/*
 * Berry bush variant that, on Start, caches GameChef and its AudioSource and increments
 * Environment.cactiCount.
 */
using UnityEngine;

public class Cactus : BerryBush
{
	public Cactus ()
	{
	}
	
	void Start ()
	{
		GameChef gameChef = GameObject.Find ("GameChef").GetComponent<GameChef> ();
		chef = gameChef;
		gameChef.Environment.cactiCount++;
		berryAudioSource = GetComponent<AudioSource> ();
	}
}
