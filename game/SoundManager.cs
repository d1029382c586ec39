/*
 * Plays a click on each left mouse press and crossfades background music layers between day, night
 * and tension states. MakeMusicTransition starts one FadeMusic coroutine for each affected source.
 * tensionOn records whether the tension tracks are playing so the day melody is not brought back
 * over them at dawn. The night and tension tracks start silent in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	public AudioSource eventSoundSource;
    public AudioSource clickSoundSource;
    public AudioSource musicDay;
    public AudioSource musicDayMelody;
    public AudioSource musicNight;
    public AudioSource musicTension1;
    public AudioSource musicTension2;
    private bool tensionOn;

    public AudioSource soundRain;
    public AudioSource soundWind;

    public List<AudioClip> eventSoundClips = new List<AudioClip>();

    /// <summary>
    /// Direction of a fade: off ends at volume 0, on at volume 1.
    /// </summary>
    private enum TransitionType
    {
        off, on
    }

    public void Awake()
    {
        musicNight.volume = 0;
        musicTension1.volume = 0;
        musicTension2.volume = 0;
        tensionOn = false;
    }

    public void Loop()
    {
        // GetMouseButtonDown is true only in the frame the button is pressed, so one press gives
        // one click.
        if ( Input.GetMouseButtonDown( 0 ) )
        {
            clickSoundSource.Play();
        }
    }

    public void MakeMusicTransition(MusicTransitionType inType)
    {
        switch (inType)
        {
            case MusicTransitionType.DayToNight:             
                StartCoroutine(FadeMusic(musicDay, TransitionType.off));
                StartCoroutine(FadeMusic(musicDayMelody, TransitionType.off));
                StartCoroutine(FadeMusic(musicNight, TransitionType.on));
                break;
            case MusicTransitionType.NightToDay:
                // While tension is on, the melody stays down at dawn, as the tension tracks left
                // it, so it is not mixed with them.
                StartCoroutine(FadeMusic(musicDay, TransitionType.on));
                if(!tensionOn)
                {
                    StartCoroutine(FadeMusic(musicDayMelody, TransitionType.on));
                }
                StartCoroutine(FadeMusic(musicNight, TransitionType.off));
                break;
            case MusicTransitionType.PeacefulToTension:
                // Until the tutorial is finished, tension requests are ignored and tensionOn stays
                // unchanged.
                if (AchievementManager.tutorialFinished)
                {
                    tensionOn = true;
                    StartCoroutine(FadeMusic(musicDayMelody, TransitionType.off));
                    StartCoroutine(FadeMusic(musicTension1, TransitionType.on));
                    StartCoroutine(FadeMusic(musicTension2, TransitionType.on));
                }
                break;
            // The day melody is not faded back in here; it returns at the next NightToDay
            // transition.
            case MusicTransitionType.TensionToPeaceful:
                if (AchievementManager.tutorialFinished)
                {
                    tensionOn = false;
                    StartCoroutine(FadeMusic(musicTension1, TransitionType.off));
                    StartCoroutine(FadeMusic(musicTension2, TransitionType.off));
                }
                break;
        }
    }

    /// <summary>
    /// Fades run over about half a second from the source's volume when the fade starts, and end
    /// at full or at silence. Fades started together on one source overlap.
    /// </summary>
    IEnumerator FadeMusic(AudioSource inSource, TransitionType inTransition, float inFadeTime = .5f)
    {
        float startTime = Time.time;
        float startVolume = inSource.volume;
        while (startTime + inFadeTime > Time.time)
        {
            if (inTransition == TransitionType.on)
            {
                // Lerp clamps its factor to 0..1. For example, starting at 0.2 with the default
                // 0.5 s, after 0.25 s the factor is 0.5 and the volume is 0.6.
                inSource.volume = Mathf.Lerp(startVolume, 1, (Time.time - startTime) / inFadeTime);
            }
            else if (inTransition == TransitionType.off)
            {
                inSource.volume = Mathf.Lerp(startVolume, 0, (Time.time - startTime) / inFadeTime);
            }
            yield return null;
        }
        // The last frame inside the loop can stop short of the target, so the volume is set to
        // exactly 1 or 0 at the end.
        inSource.volume = inTransition == TransitionType.on ? 1 : 0;
    }
}
