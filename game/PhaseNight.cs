/*
 * Plays out the night. Begin picks the day-start phase as successor and runs each carnivore's AI
 * once, with its daily task count reset. Loop is polled until it returns true: it first waits for
 * the animal manager to report the carnivores done. It then ends at once when no events are
 * pending, or starts event execution and waits for the events manager to flag them finished. End
 * fires the end-of-night event hook and refilters the event scroll list before returning the
 * successor.
 */
using UnityEngine;

public class PhaseNight : MonoBehaviour, Phase
{
    private PhasesManager manager;

    public Phase nextPhase;

    public Color lightColor;

    bool eventsHappening;

    AnimalManager animMgr;

    bool eventsStarted;

    public PhaseNight (PhasesManager inManager, Color inLightColor)
    {
        manager = inManager;
        lightColor = inLightColor;
        // The animal manager is found through the scene object named AnimalManager, and Loop asks
        // its component whether the carnivores are done.
        animMgr = GameObject.Find ("AnimalManager").GetComponent<AnimalManager>();
    }

    public void Begin ()
    {
        nextPhase = manager.phasesDict["DayStartPhase"];
        eventsStarted = false;
        handleCarnivores ();
    }

    public bool Loop ()
    {
        if (eventsStarted) {
            if (manager.chef.Events.eventsFinished) {
                Debug.Log ("Night should end now");
                return true;
            } else {
                return false;
            }
        } else {
            if (!animMgr.CheckCarnivoresDone ()) {
                Debug.Log ("Running carnivore update");
                return false;
            }
            eventsHappening = manager.chef.Events.CheckIfEventsAreHappening ();
            if (eventsHappening) {
                Debug.Log ("Carnivores done");
                manager.chef.Events.StartExecutingEvents ();
                eventsStarted = true;
                return false;
            } else {
                Debug.Log ("No events happening");
                return true;
            }
        }
    }

    public Phase End ()
    {
        Debug.Log ("The night ends");
        EventsManager.EventCallerOnEndPhaseNight ();
        manager.chef.Events.eventScrollList.FilterEvents (manager.chef.Events);
        return nextPhase;
    }

    public Color ReturnLightColor ()
    {
        return lightColor;
    }

    public void handleCarnivores ()
    {
        foreach (Carnivore hunter in manager.chef.Animals.allCarnivoresList)
        {
            hunter.tasksPerformedToday = 0;
            hunter.handleAI ();
        }
    }
}
