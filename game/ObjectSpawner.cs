/*
 * Animates collected items flying from a spawn point along a path, then removes the spawner.
 * SpawnObject starts the coroutine for berries, meat or gene points, and any other type starts
 * nothing. The coroutine credits food to berryCount at once, then sends each unit along a child of
 * collectPaths in turn, plays a GUI animation and a sound for each food unit, and finally destroys
 * its own game object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectSpawner : MonoBehaviour {

	public AudioSource objectSpawnerAudioSource;

	public void SpawnObject(int inAmount, Vector3 inPos, GameChef inChef, ObjectType inObjectType) 
	{
		// Pitch is reset here and raised by 0.1 for each arriving food unit, so every run rises
		// again from 1.
		objectSpawnerAudioSource.pitch = 1;
		if (inObjectType == ObjectType.Berry || inObjectType == ObjectType.Meat)
		{
			StartCoroutine (CoroutineCollectFood (Camera.main.ViewportToWorldPoint (inChef.Gui.berryImage.transform.position), inPos, inAmount, inChef, inObjectType));
			
		} else if (inObjectType == ObjectType.GenePoint)
		{
			Vector3 genePointGuiPos = GameObject.Find("ui_button_gene_menu").transform.position;
			StartCoroutine (CoroutineCollectFood (Camera.main.ViewportToWorldPoint (genePointGuiPos), inPos, inAmount, inChef, inObjectType));
		}
		
		
	}
	public IEnumerator CoroutineCollectFood(Vector3 inTarget, Vector3 inStart, int inFoodAmount, GameChef inChef, ObjectType inObjectType)
	{
		if (inObjectType == ObjectType.Berry || inObjectType == ObjectType.Meat)
		{
			inChef.Ressources.berryCount += inFoodAmount;
		}
		Debug.Log("Start Coroutine CollectFood " + inFoodAmount + ", " + inChef.Ressources.berryCount);
		
		// Units travel one after another, and the next unit is created only after the previous
		// one's path loop ends.
		for (int i = 0; i < inFoodAmount; i++)
		{
			GameObject tempBerry = null;
			if (inObjectType == ObjectType.Meat)
			{
				tempBerry = Instantiate(inChef.Ressources.foodMeat, inStart, Quaternion.identity) as GameObject;
			} else if (inObjectType == ObjectType.Berry)
			{
				tempBerry = Instantiate(inChef.Ressources.berry, inStart, Quaternion.identity) as GameObject;
			}  else if (inObjectType == ObjectType.GenePoint)
			{
				tempBerry = Instantiate(inChef.Ressources.genePointCollectObject, inStart, Quaternion.identity) as GameObject;
			}
			
			
			List<Vector3> collectPath = new List<Vector3>();

			GameObject allCollectPaths = GameObject.Find("collectPaths");
			CollectPath randPath = null;
			if (allCollectPaths != null && allCollectPaths.transform.childCount > 0)
			{
				if (inObjectType == ObjectType.Berry || inObjectType == ObjectType.Meat)
				{
					Transform randPathT = allCollectPaths.transform.GetChild(0);
					randPath = randPathT.gameObject.GetComponent<CollectPath>();
				} else if (inObjectType == ObjectType.GenePoint) {
					// Gene points use the third child, so collectPaths needs at least three
					// children for them.
					Transform randPathT = allCollectPaths.transform.GetChild(2);
					randPath = randPathT.gameObject.GetComponent<CollectPath>();
				}
			}

			//startpunkt = Gameobjektposition
			randPath.points[0].transform.position = transform.position;
			
			int emergencyBreak = 0;
			float percOnPath = 0;
			float startTime = Time.time;
			float speed = 1.25f;
			while(randPath)
			{
				// At speed 1.25, percOnPath reaches 1 after 0.8 seconds, which ends the loop;
				// otherwise the frame cap stops it after 1001 frames.
				percOnPath = (Time.time - startTime) * speed ;
				Vector3 pathPos = randPath.GetPositionOnPath(percOnPath);
				float t = ((Time.time - startTime) * speed)%(1 / speed)/4;
				// Vector3.Lerp clamps t to 1, so the item is placed exactly on pathPos each frame.
				tempBerry.transform.position = Vector3.Lerp(tempBerry.transform.position, pathPos, 4);
				yield return null;
				
				if(percOnPath >= 1)
				{
					break;
				}
				emergencyBreak++;
				if (emergencyBreak > 1000)
				{
					break;
				}
			}
			if (inObjectType == ObjectType.Berry || inObjectType == ObjectType.Meat)
			{
				Animator tempAnimator = inChef.Gui.berryAnimator;
				tempAnimator.Play("GetABerry");
				objectSpawnerAudioSource.Play();
				objectSpawnerAudioSource.pitch += 0.1f;
			}

			Destroy(tempBerry);
		}
		// Destroying the spawner after all units ends its coroutines, so each spawner serves one
		// run.
		Destroy(gameObject);
	}
	
}
