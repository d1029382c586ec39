/*
 * Runs the morning of each day. Begin switches the music to day, starts the sunrise light
 * coroutine and counts one more day survived. It also refreshes moles, hiding places, wind and
 * weather. Loop reports done at once, and End hands back the task phase taken from the manager's
 * phase dictionary.
 */
using UnityEngine;

public class PhaseDayStart : Phase
{
    private PhasesManager manager;

    public Color lightColor;

    private float startTime;

    private Phase nextPhase;

    public bool automatedPhase = true;

    public PhaseDayStart (PhasesManager inManager, Color inLightColor)
    {
        manager = inManager;
        lightColor = inLightColor;
    }


    public void Begin ()
    {
		manager.chef.Sound.MakeMusicTransition (MusicTransitionType.NightToDay);
        manager.chef.Lights.StartALightCoroutine ("LetSunRise");
        PhasesManager.daysSurvived++;
        manager.chef.Environment.MolesRotate ();
        manager.chef.Environment.UpdateHiddingPlaces ();
        nextPhase = manager.phasesDict["TasksPhase"];
        if (EnvironmentManager.worldTemperatur <= 10) {
            manager.chef.Sound.soundWind.Play ();
        } else {
            manager.chef.Sound.soundWind.Stop ();
        }
        // A pending drought skips one morning's bush regrowth and particle change, and clearing
        // the flag lets the next morning run normally.
        if (!manager.chef.Events.draughtComing) {
            manager.chef.Environment.BushesRegrow (manager.chef.Events.GetIfRainIsComing ());
            if (!manager.chef.Events.GetIfRainIsComing ()) {
                manager.chef.Environment.rainParticle.Stop ();
                manager.chef.Environment.snowParticles [0].Play ();
            }
        } else {
            manager.chef.Events.draughtComing = false;
        }
    }

    public bool Loop ()
    {
        return true;
    }

    public Phase End ()
    {
        return nextPhase;
    }

    public Color ReturnLightColor ()
    {
        return lightColor;
    }
}
