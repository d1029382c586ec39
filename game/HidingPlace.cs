/*
 * Makes a hiding spot shake and play a sound while something hides in it. StartManuell resets the
 * hiding flags and picks up the audio source and animator from fieldObject.
 * StartCoroutineAnimalIsHidding records the parent's position and starts a coroutine. Every 10
 * seconds while eventSomethingHidding is true, the coroutine plays the sound and starts a shake.
 * Loop then moves the parent for 100 calls and puts it back at the recorded position.
 */
using UnityEngine;
using System.Collections;

public class HidingPlace : MonoBehaviour
{
    public bool eventSomethingHidding;
    public bool wildAnimalHidding;
    public bool carnivoreHidding;
    protected bool grasRuetternGestartet;
    protected AudioSource myAudio;
    public GameObject grass;
    protected Animator grassAni;

    private float wackelZeit;

    public FieldObject fieldObject;
    private Field field;
    private GameObject fieldGO;

    private bool moveGras;
    private float grasTimer;

    private Transform myParent;
    private Vector3 parentStartPos;

    private bool coroutineWasStarted;
    private bool grassMoved;

    private bool audioPlayed;
    // --------------------------------------------------------------------------
    public virtual void StartManuell()
    {
        // fieldObject must be assigned before this call, because its AudioSource and child
        // Animator are read below.
        if (fieldObject == null)
        {
            Debug.LogError("fieldObject has to be set before calling StartManuell in HidingPlace!");
        }

        grasRuetternGestartet = false;

		wildAnimalHidding = false;
		carnivoreHidding = false;

        myAudio = fieldObject.GetComponent<AudioSource>();
        audioPlayed = false;

        grassAni = fieldObject.GetComponentInChildren<Animator>();
        moveGras = false;
        grasTimer = 0;
        grassMoved = false;
    }

    // -------------------------------------------------------------------------
    public void StartCoroutineAnimalIsHidding()
    {
        // Guard so a second call cannot start a second coroutine while one runs; the flag is
        // cleared when it ends.
        if (!coroutineWasStarted)
        {
            // The start position is taken once per coroutine run and is where every shake returns
            // the parent.
            myParent = gameObject.transform.parent;
            parentStartPos = myParent.position;
            coroutineWasStarted = true;
            StartCoroutine(this.AnimalHiddingCoroutine());
        }


    }
    // --------------------------------------------------------------------------
    private IEnumerator AnimalHiddingCoroutine()
    {
        // The flag is only tested when the loop starts and after each 10-second wait, so clearing
        // it ends the coroutine up to 10 seconds later. coroutineWasStarted is then cleared so
        // that a new call can start another run.
        while (eventSomethingHidding)
        {
            Debug.Log("<b>Hiding</b>");


            myAudio.Play();

            moveGras = true;
            grasTimer = 0;

            yield return new WaitForSeconds(10);
        }
        coroutineWasStarted = false;
    }
    // -------------------------------------------------------------------------
    public void Loop()
    {
        if(grassMoved && !moveGras && this != null)
        {
            transform.position = parentStartPos;
            grassMoved = false;
        }

        if (moveGras)
        {
            // grasTimer counts Loop calls, not seconds, so the length of a shake depends on how
            // often Loop is called.
            if (grasTimer < 100)
            {
                // Each call adds sin(Time.time * 12) * 0.08 to the parent's y position, so the
                // offsets build up over the 100 calls, with each step moving at most 0.08.
                myParent.position = new Vector3(myParent.position.x, myParent.position.y + (Mathf.Sin(Time.time * 12) * 0.08f), myParent.position.z);

                grasTimer++;
            }
            else
            {
                myParent.position = parentStartPos;
                moveGras = false;
                grassMoved = true;
            }
        }

        
    }


}
