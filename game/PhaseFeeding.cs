/*
 * One phase of the phase cycle; it stays active until no grown-up animal still needs food. Begin
 * must run before End, because it looks up the event phase that End returns as the next phase.
 */
using UnityEngine;

public class PhaseFeeding : Phase
{
    //reference variables: hand in by constructor
    private PhasesManager manager;

    //phase order variables: assigned in Begin
    public Color lightColor;
    Phase nextPhase;

    /// <summary>
    /// Not set by the constructor, so it stays false unless assigned from outside.
    /// </summary>
    public bool automatedPhase; //true if phase can end automatically
    bool allAnimalsDoneEating;


    public PhaseFeeding(PhasesManager inManager, Color inLightColor)
    {
        this.manager = inManager;
        this.lightColor = inLightColor;
    }

    public void Begin()
    {
        Debug.Log("Feeding Phase started");

        //assign nextPhase
        nextPhase = manager.phasesDict["EventPhase"];
    }

    /// <summary>
    /// Polled repeatedly; an empty animal list counts as everyone fed, so it returns true at once.
    /// </summary>
    public bool Loop()
    {
        allAnimalsDoneEating = true;
        foreach (Animal animal in manager.chef.Animals.allGrownUpAnimalsList)
        {
            if (animal.GetAnimalState() == AnimalState.NeedsFood)
            {
                allAnimalsDoneEating = false;
                break;
            }
        }
        if (allAnimalsDoneEating)
        {
            return true;
        }
        return false;
    }

    public Phase End()
    {
        //perform last actions before ending the phase
        return nextPhase;
    }

    public Color ReturnLightColor()
    {
        return lightColor;
    }

    public bool CheckIfAutomated()
    {
        return automatedPhase;
    }

}
