/*
 * Starts a coroutine that waits the given number of seconds and then logs a message; it has no
 * other effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Waiter : MonoBehaviour {

    public void StartWaiting(float inWait)
    {
        StartCoroutine(Wait(inWait));
    }

	public IEnumerator Wait(float inWait)
    {
        yield return new WaitForSeconds(inWait);
        Debug.Log("DOONE WAITING!");

        StopCoroutine("Wait");


    }
}
