/*
 * Drives the player's task phase. Begin resets the daily task count of movable animals, fires the
 * start-of-tasks event and enables the end-day button. During the find-animal tutorial step it
 * also puts the start animal in hand. Loop ends the phase in two stages: once every movable animal
 * reports TaskDone, it starts the day-to-night music and the dusk light coroutine and clears the
 * hand and the task buttons. It then waits for the lights to flag the sunset finished, and End
 * hides the mate button and returns the event phase.
 */
using UnityEngine;

public class PhaseTasks : Phase
{
    private PhasesManager manager;

    public Color lightColor;

    public Phase nextPhase;

    public bool automatedPhase = false;

    bool allActionPointsUsed;

    Color currentAmbientColor;

    bool routineStarted;

    public PhaseTasks (PhasesManager inManager, Color inLightColor)
    {
        manager = inManager;
        lightColor = inLightColor;
    }

    public void Begin ()
    {
        foreach (Animal animal in manager.chef.Animals.allAnimalsList)
        {
            // reset tasksPerformedToday for all moveable animals
            if (animal.canMove)
            {
                animal.tasksPerformedToday = 0;
            }
        }
        EventsManager.EventCallerOnStartTasks();
        nextPhase = manager.phasesDict["EventPhase"];
        allActionPointsUsed = false;
        routineStarted = false;
        // Cleared here so that Loop's second stage waits for this evening's sunset instead of
        // seeing a flag left over from the day before.
        manager.chef.Lights.sunSetCoroutineFinished = false;
        manager.chef.Gui.buttonEndDay.interactable = true;
        if (!AchievementManager.tutorialFinished && AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialFindAnimal) {
            Debug.Log ("Select start animal");
            AnimalManager.animalInHand = manager.chef.Animals.startAnimal;
            AnimalManager.animalInHand.lightSelected.enabled = true;
			manager.chef.Gui.HandleTaskButtons ();
        }
    }

    public bool Loop ()
    {
        // Starts true and flips on the first movable animal not in TaskDone, so an empty list of
        // movable animals counts as all done.
        allActionPointsUsed = true;

        foreach (Animal animal in manager.chef.Animals.allMoveableAnimalsList)
        {
            if (animal.GetAnimalState () != AnimalState.TaskDone) {
                allActionPointsUsed = false;
                break;
            }
        }

        if (allActionPointsUsed) {
            if (!routineStarted) {
				manager.chef.Sound.MakeMusicTransition (MusicTransitionType.DayToNight);
                Debug.Log ("Start Routine after all action points used");
                manager.chef.Lights.StartALightCoroutine ("LetDawnCome");
                routineStarted = true;
                AnimalManager.animalInHand = null;
				manager.chef.Gui.RemoveAllTaskButtons ();
                return false;
            } else {
                if (manager.chef.Lights.sunSetCoroutineFinished) {
                    return true;
                } else {
                    return false;
                }
            }

        } else {
            return false;
        }
    }

    public Phase End ()
    {
        Debug.Log ("Task phase done, light coroutine over");
        manager.chef.Gui.HideMateButton ();
        return nextPhase;
    }

    public Color ReturnLightColor ()
    {
        return lightColor;
    }
}
