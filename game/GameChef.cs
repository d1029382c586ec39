/*
 * Central scene component that connects the game's managers and drives them. In Awake it gives
 * itself to the animal and GUI managers and builds the achievement, event and phase managers, plus
 * the exhibition manager when exhibitionBuild is set. It also starts a coroutine that polls
 * achievements and creates the saved gene point key if it is absent. Each frame Update runs the
 * GUI, sound and exhibition loops, and runs the phase, animal and environment loops only while the
 * game is not over.
 */
using UnityEngine;
using System.Collections;

public class GameChef : MonoBehaviour {

    public static int sprache = 1;

    public GUIManager Gui;
    public PhasesManager Phases;
    public SoundManager Sound;
    public AnimalManager Animals;
    public RessourcesManager Ressources;
    public EnvironmentManager Environment;
    public AchievementManager Achievements;
    public EventManager Events;
    public ExhibitionManager Exhibition;
    public LightManager Lights;

    public Camera kamera;
    public static int playRound;

    public bool exhibitionBuild;

    void Awake() 
    {
        Animals.chef = this;
        Gui.chef = this;
        Achievements = new AchievementManager(this);
        Events = new EventManager(this);
        // The PhasesManager constructor reads light colours from Ressources and starts its first
        // phase at once, so Ressources and its colour lists must already be assigned in the
        // inspector at this point.
        Phases = new PhasesManager( this );
        Debug.Log( "Coroutine starten" );
        StartCoroutine( LoopAchievements() );
        if (exhibitionBuild)
        {
            Exhibition = new ExhibitionManager(this);
        }
        if (!PlayerPrefs.HasKey("CollectedGenePoints"))
        {
            PlayerPrefs.SetInt("CollectedGenePoints", 0);
        }	
	}
    IEnumerator LoopAchievements()
    {
        while (true)
        {
            Achievements.UpdateAchievements();
            if (!AchievementManager.tutorialFinished)
            {
                // Until the tutorial is finished, achievements are checked about once per frame;
                // after that, only every 0.3 seconds.
                yield return new WaitForSeconds( 0 );
            }
            else
            {
                yield return new WaitForSeconds(0.3f);
            }
        }
    }
    void Update()
    {
        Gui.Loop();
        Sound.Loop();
        if (Exhibition != null)
        {
            Exhibition.Loop();
        }
        // After game over, the GUI, sound and exhibition loops keep running so the game over
        // screen and its restart button still work.
        if (PhasesManager.gameOver == false)
        {
            Phases.LoopPhase();
            Animals.Loop();
            Environment.Loop();
        }
    }
}
