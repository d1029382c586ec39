/*
 * Runs the day cycle as a chain of phase objects. The constructor registers day-start, tasks and
 * night phases under string keys and starts the day-start phase. LoopPhase, called each frame by
 * GameChef, advances the current phase until its Loop reports that it is done. EndPhase then turns
 * the Disk and starts the phase returned by the ending phase's End. When the animal list is empty,
 * the round ends with a game over message.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhasesManager
{
    public Phase currentPhase;
    public Disk disk;
    float startTime;
    bool loopPhase;
    public ChangeDaycycle changeDaycycle;
    public Transform dayCycleReferencePoint;

    public Dictionary<string, Phase> phasesDict = new Dictionary<string, Phase>();

    Color lightColorPreviousPhase;

    public static bool gameOver;
    public static int daysSurvived;
    
    public PhasesManager( GameChef inChef )
    {
        chef = inChef;
        gameOver = false;
		daysSurvived = 0;

        Phase newDayStart = new PhaseDayStart(this, chef.Ressources.phasesLightColors[0]);
        // Color is a struct, so the tasks phase receives the temperature colour as it is at
        // construction; later updates in RessourcesManager do not reach it through this argument.
        Phase newTasksPhase = new PhaseTasks( this, chef.Ressources.currentTemperatureLight );
        Phase newNightPhase = new PhaseNight( this, chef.Ressources.phasesLightColors[3]);
        
        phasesDict.Add( "DayStartPhase", newDayStart );
        phasesDict.Add( "TasksPhase", newTasksPhase );
        // The night phase is stored under the key "EventPhase", so lookups for it must use that
        // string.
        phasesDict.Add( "EventPhase", newNightPhase );
        
        currentPhase = phasesDict[ "DayStartPhase" ];
        disk = Object.FindObjectOfType<Disk>();

        StartPhase();
    }

	public GameChef chef
    {
        get; private set; 
    }

    public void StartPhase()
    {
        Debug.Log( this.currentPhase + " start" );
        this.startTime = Time.time;
        this.currentPhase.Begin();
        this.loopPhase = true;
    }

    public void LoopPhase()
    {

        // GameOver sets the static gameOver flag, which stops GameChef from calling LoopPhase
        // again; the phase check below still runs once in this frame.
        if (chef.Animals.allAnimalsList.Count == 0)
        {
            GameOver();
        }
        if ( this.loopPhase == true && this.currentPhase.Loop() == true )
        {
            // Cleared before EndPhase, then set again by StartPhase for the next phase.
            this.loopPhase = false;
            EndPhase();
        }
    }

    public void EndPhase()
    {
        Debug.Log( this.currentPhase + " end" );
        disk.Turn();
        this.currentPhase = this.currentPhase.End();
        this.StartPhase();
    }

    public void EndRound()
    {
		gameOver = true;
		// Iterates over a copy so the loop does not depend on whether DeleteAnimal changes
		// allAnimalsList.
		Animal[] animalsToDestroy = chef.Animals.allAnimalsList.ToArray ();
		foreach (Animal currentAnimal in animalsToDestroy) {
			chef.Animals.DeleteAnimal (currentAnimal);
		}
        chef.Animals.allAnimalsList.Clear();
    }

    public void GameOver()
    {
        // Counts finished rounds across the whole session, because the field is static.
        GameChef.playRound++;
        gameOver = true;
        EndRound();
				
				chef.Gui.imageEvents.gameObject.SetActive(true);
				chef.Gui.textEvents.text = "Game Over";
				chef.Gui.buttonShowNextEvent.gameObject.SetActive(false);
				chef.Gui.buttonCloseEvents.gameObject.SetActive(false);
				chef.Gui.iconEvents.gameObject.SetActive(false);
				
				// A berry count of 0 or less is taken to mean the game was lost to starvation;
				// anything else is reported as no animals left.
				if (chef.Ressources.berryCount <= 0) {
					chef.Gui.textEvents.text += " - No more food";
				} else {
					chef.Gui.textEvents.text += " - No more animals";
				}
				chef.Gui.textEvents.text += "\nYou survived " + daysSurvived + " days";
				chef.Gui.restartGame.gameObject.SetActive(true);
				chef.Gui.buttonCloseEvents.gameObject.SetActive(false);
    }
}
