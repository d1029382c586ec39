/*
 * Models a bush whose berry child objects animals harvest and which regrow each day. StartManuell
 * trims listAllBerries to a random size and sets amountBerriesCollectable to what is left. That
 * count also works as a boundary in the list: entries below it are ripe, and entries at or above
 * it have been harvested. RecalculateBush starts CoroutineCollectBerries, which credits
 * chef.Ressources.berryCount, darkens berries from the top of the list down and flies a copy of
 * each along a collect path. BerryBushRegrow restores berry materials from the boundary upward.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BerryBush : FieldObject
{
    public int maxAmountBerries;
    public int amountBerriesCollectable;

    private int amountBerriesRegrow;

    public AudioSource berryAudioSource;

    public List<GameObject> listAllBerries = new List<GameObject>();

    // Use this for initialization
    public override void StartManuell()
    {
        berryAudioSource = GetComponent<AudioSource>();

        //random amount of collectable berries
        int randAmountOfBerries = UnityEngine.Random.Range(2, 8);
        // The integer Random.Range excludes its upper bound, so the maximum is between 2 and 7.
        maxAmountBerries = randAmountOfBerries;
        int countBerries = 0;

        amountBerriesRegrow = 1;

        // Removal starts once the running count exceeds the maximum, so maximum + 1 berries stay.
        // For example, maximum 3 with 6 children keeps indices 0 to 3. The i-- lets the loop
        // revisit the index that the next item slid into.
        for(int i = 0; i < listAllBerries.Count; i++)
        {
            if(countBerries > maxAmountBerries)
            {
                GameObject childObject = listAllBerries[i];
                listAllBerries.Remove(childObject);
                Destroy(childObject);
                i--;
            }
            countBerries++;
        }

        // The collectable count starts at the number of berries that survived the trim.
        amountBerriesCollectable = listAllBerries.Count;
        
    }

    //recalculate how many berries are left 
    public void RecalculateBush(int inValueCollecting)
    {
        Debug.Log("Recalculate Bush");

        if(chef == null)
        {
            chef = GameObject.Find("GameChef").GetComponent<GameChef>();
        }

        // Resets the pitch that rises by 0.1 per collected berry, so each harvest's sound sequence
        // starts from normal pitch.
        berryAudioSource.pitch = 1;

        Debug.Log(chef.Gui.berryImage);
        Debug.Log(inValueCollecting);
        // A coroutine runs synchronously up to its first yield. The collectable count is therefore
        // already reduced and clamped when StartCoroutine returns.
        StartCoroutine(CoroutineCollectBerries(Camera.main.ViewportToWorldPoint(chef.Gui.berryImage.transform.position), inValueCollecting));
        


        if (amountBerriesCollectable < 0)
        {
            amountBerriesCollectable = 0;
        }
    }
    //drop food berries on spot
    public void BeDestroyed()
    {
        // Relies on chef having been set by FieldObject.Start or by an earlier RecalculateBush. It
        // passes 5 and the Berry type to the spawner.
        GameObject objectSpawner = Instantiate(chef.Ressources.foodSpawner, transform.position, Quaternion.identity) as GameObject;
        objectSpawner.GetComponent<ObjectSpawner>().SpawnObject(5, transform.position, chef, ObjectType.Berry);
    }

    //collecting berries out of bush function, calls coroutine
    public IEnumerator CoroutineCollectBerries(Vector3 inTarget, int inAmountBerries)
    {
        // Credits the smaller of the requested amount and what is left. With 3 left and 5
        // requested, 3 are added.
        if(amountBerriesCollectable < inAmountBerries)
        {
            chef.Ressources.berryCount = chef.Ressources.berryCount + amountBerriesCollectable;
        }
        else
        {
            chef.Ressources.berryCount = chef.Ressources.berryCount + inAmountBerries;
        }

        // Snapshot of the count before the decrement. The loop uses it both to cap how many
        // berries animate and to pick which berry to darken.
        int tempAmountCollectable = amountBerriesCollectable;

        amountBerriesCollectable -= inAmountBerries;

        if(amountBerriesCollectable < 0)
        {
            amountBerriesCollectable = 0;
        }
        Debug.Log("Start Coroutine CollectBerries");

        // Runs once per requested berry, but only as many iterations as the snapshot allows do
        // anything. With 3 left and 5 requested, three berries fly and two iterations are skipped.
        for (int i = 0; i < inAmountBerries; i++)
        {
            if (tempAmountCollectable > 0)
            {
                GameObject tempBerry = Instantiate(chef.Ressources.berry, listAllBerries[i].transform.position, Quaternion.identity) as GameObject;

                // Darkens berries from the highest ripe index downward, matching BerryBushRegrow,
                // which restores from amountBerriesCollectable upward.
                listAllBerries[tempAmountCollectable - 1].GetComponent<Renderer>().material.color = Color.black;
                tempAmountCollectable--;


                List<Vector3> collectPath = new List<Vector3>();
                
                GameObject allCollectPaths = GameObject.Find("collectPaths");
                
                CollectPath randPath = null;
                
                if (allCollectPaths != null && allCollectPaths.transform.childCount > 0)
                {
                    Transform randPathT = allCollectPaths.transform.GetChild(0);
                    randPath = randPathT.gameObject.GetComponent(typeof(CollectPath)) as CollectPath;
                }
                
                // Moves the path's first control point onto the bush so that every flight starts
                // here.
                randPath.points[0].transform.position = transform.position;
                
                var emergencyBreak = 0;
                var percOnPath = 0.0f;
                var startTime = Time.time;
                float speed = 1.25f;

                while (randPath)
                {
                    // Progress grows by the speed each second, so a berry reaches the end after
                    // 0.8 s; the frame counter stops it after 1000 frames.
                    percOnPath = (Time.time - startTime) * speed;

                    Vector3 pathPos = randPath.GetPositionOnPath(percOnPath);

                    float tempLerp = (Time.time - startTime) * speed % (1.0f / speed) / 4;
                    
                    // Vector3.Lerp clamps t to 1, so the berry is placed exactly at the path
                    // position each frame.
                    tempBerry.transform.position = Vector3.Lerp(tempBerry.transform.position, pathPos, 4f);
                    
                    // Waits a frame inside the per-berry loop, so berries fly one after another
                    // rather than together.
                    yield return null;
                    
                    if (percOnPath >= 1.0f)
                    {
                        break;
                    }

                    emergencyBreak++;
                    if (emergencyBreak > 1000)
                    {
                        break;
                    }
                }
                
                Animator berryAnimator = chef.Gui.berryAnimator;
                berryAnimator.Play("GetABerry");

                chef.Ressources.allBerriesList.Add(tempBerry);
                
                Destroy(tempBerry);
                
                berryAudioSource.Play();
                // Each collected berry raises the pitch by 0.1, so the third berry plays at 1.3
                // after the reset in RecalculateBush.
                berryAudioSource.pitch += 0.1f;
                
                StopCoroutine("CoroutineCollectBerries");
            }
        }
    }

    //berry bush regorw function called from gamechef after new day
    public void BerryBushRegrow(bool inRainComing)
    {
        //if rain is incoming all berries are back next morning
        if (inRainComing)
        {
            // Rain allows a regrow step for every berry in the list, which fully refills the bush.
            // Otherwise only one berry returns per day.
            amountBerriesRegrow = listAllBerries.Count;
        }
        else
        {
            amountBerriesRegrow = 1;
        }

        for (int i = 0;  i < amountBerriesRegrow; i++)
        {
            // Stops once the collectable count reaches the list size. A full bush is left
            // unchanged.
            if (amountBerriesCollectable < listAllBerries.Count)
            {
                // A null entry does not advance the count, so later iterations of this call keep
                // hitting the same index.
                if(listAllBerries[amountBerriesCollectable] != null)
                {

                    Debug.Log("Has renderer? " + GetComponent<Renderer>());
                    // Restores the ripe material on the first harvested berry, which sits at index
                    // amountBerriesCollectable.
                    listAllBerries[amountBerriesCollectable].GetComponent<Renderer>().material = chef.Ressources.materialBerry;

                    amountBerriesCollectable++;
                }
            }
            else
            {
                break;
            }
        }
    }
}
