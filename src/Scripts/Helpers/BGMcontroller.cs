/*
 * Plays looping background music through two AudioSources on the same GameObject, cross-fading
 * between them whenever the track changes. Callers reach the scene object through the static
 * Instance, pick a track by AudioTrack value with SwapMusic, return to the previous track with
 * SwapBack, set the level with ChangeVolume and halt playback with StopMusic. The isPlayingTrack1
 * flag names the audible source. Each swap loads the new clip into the other source, runs
 * FadeTrack over one second, then flips the flag so the two sources trade roles. The previous clip
 * stays loaded on the silent source, and SwapBack fades back to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGMcontroller : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to whichever instance woke last, and nothing in this class clears it when
    /// the object is destroyed.
    /// </summary>
    private static BGMcontroller instance;

    public AudioClip mainMenu;
    public AudioClip overview;
    public AudioClip heroes;
    public AudioClip inventory;
    public AudioClip fortress;
    public AudioClip market;
    public AudioClip blacksmith;
    public AudioClip artifacts;
    public AudioClip exped;
    public AudioClip research;
    public AudioClip blessings;
    public AudioClip dungeonDive;
    public AudioClip library;
    public AudioClip garden;
    public AudioClip dojo;
    public AudioClip relics;
    public AudioClip settings;
    public AudioClip mapSelection;
    public AudioClip overworld;
    public AudioClip dungeon;
    public AudioClip secret;
    public AudioClip infinity;
    public AudioClip trial;
    public AudioClip tunnel;
    public AudioClip tavern;
    public AudioClip portals;
    public AudioClip factions;
    public AudioClip bestiary;
    public AudioClip resupply;
    public AudioClip boss;
    public AudioClip wipeout;

    /// <summary>
    /// Both sources are created in Start, so every public method throws if it is called before this
    /// object's Start has run.
    /// </summary>
    private AudioSource audioSource1;
    private AudioSource audioSource2;

    public static BGMcontroller Instance { get { return instance; } }

    /// <summary>
    /// True while audioSource1 is the audible or fading-in source. It is inverted each time a fade
    /// is started.
    /// </summary>
    public bool isPlayingTrack1 = false;


    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        audioSource1 = gameObject.AddComponent<AudioSource>();
        audioSource2 = gameObject.AddComponent<AudioSource>();
        audioSource1.loop = true;
        audioSource2.loop = true;
        isPlayingTrack1 = true;
    }

    public void ChangeVolume(float volume)
    {
        // Only the active source is set. During a cross-fade, FadeTrack rewrites both volumes
        // every frame, so the fade overwrites this value until it ends.
        if(isPlayingTrack1)
        {
            audioSource1.volume = volume;
        }
        else
        {
            audioSource2.volume = volume;
        }
    }

    public void SwapBack(float volume)
    {
        // Cancels any fade in progress so that two coroutines never drive the same sources. The
        // interrupted fade leaves both volumes where they were and never stops its outgoing
        // source.
        StopAllCoroutines();
        if (isPlayingTrack1)
        {
            // Fades back to the clip that the last swap left on the inactive source. Unlike
            // SwapMusic, there is no check for that clip already playing.
            StartCoroutine(FadeTrack(audioSource2.clip, volume));
        }
        else
        {
            StartCoroutine(FadeTrack(audioSource1.clip, volume));
        }
        isPlayingTrack1 = !isPlayingTrack1;
    }

    public void SwapMusic(AudioTrack clipID, float volume)
    {
        AudioClip newClip = null;
        switch(clipID)
        {
            case AudioTrack.mainMenu:
                newClip = mainMenu;
                break;
            case AudioTrack.overview:
                newClip = overview;
                break;
            case AudioTrack.settings:
                newClip = settings;
                break;
            case AudioTrack.heroes:
                newClip = heroes;
                break;
            case AudioTrack.inventory:
                newClip = inventory;
                break;
            case AudioTrack.fortress:
                newClip = fortress;
                break;
            case AudioTrack.marketplace:
                newClip = market;
                break;
            case AudioTrack.blacksmith:
                newClip = blacksmith;
                break;
            case AudioTrack.artifacts:
                newClip = artifacts;
                break;
            case AudioTrack.expedition:
                newClip = exped;
                break;
            case AudioTrack.research:
                newClip = research;
                break;
            case AudioTrack.blessings:
                newClip = blessings;
                break;
            case AudioTrack.dungeonDiving:
                newClip = dungeonDive;
                break;
            case AudioTrack.library:
                newClip = library;
                break;
            case AudioTrack.garden:
                newClip = garden;
                break;
            case AudioTrack.dojo:
                newClip = dojo;
                break;
            case AudioTrack.mapSelection:
                newClip = mapSelection;
                break;
            case AudioTrack.overworld:
                newClip = overworld;
                break;
            case AudioTrack.dungeon:
                newClip = dungeon;
                break;
            case AudioTrack.secret:
                newClip = secret;
                break;
            case AudioTrack.tunnel:
                newClip = tunnel;
                break;
            case AudioTrack.infinity:
                newClip = infinity;
                break;
            case AudioTrack.trial:
                newClip = trial;
                break;
            case AudioTrack.tavern:
                newClip = tavern;
                break;
            case AudioTrack.portals:
                newClip = portals;
                break;
            case AudioTrack.faction:
                newClip = factions;
                break;
            case AudioTrack.beastiary:
                newClip = bestiary;
                break;
            case AudioTrack.resupply:
                newClip = resupply;
                break;
            case AudioTrack.boss:
                newClip = boss;
                break;
            case AudioTrack.wipeout:
                newClip = wipeout;
                break;
            // AudioTrack values without a case leave the current music untouched.
            default:
                return;
        }
        // Asking for the clip the active source is already playing does nothing, so repeated calls
        // for the same screen do not restart the track.
        if (this.isPlayingTrack1 && audioSource1.clip == newClip && audioSource1.isPlaying)
        {
            return;
        }
        else if (!this.isPlayingTrack1 && audioSource2.clip == newClip && audioSource2.isPlaying)
        {
            return;
        }
        StopAllCoroutines();
        // StartCoroutine runs FadeTrack up to its first yield straight away, so FadeTrack reads
        // isPlayingTrack1 before the flip below. Flipping first would load the new clip into the
        // audible source and fade out the silent one.
        StartCoroutine(FadeTrack(newClip, volume));
        isPlayingTrack1 = !isPlayingTrack1;
    }

    private IEnumerator FadeTrack(AudioClip newClip, float volume)
    {
        // The fade lasts this many seconds. For example, with volume 0.8, once 0.25 s have passed
        // t is 0.25, so the incoming source is at 0.2 and the outgoing source is at 0.6.
        float timeToFade = 1f;
        float timeElapsed = 0f;

        if (isPlayingTrack1)
        {
            audioSource2.clip = newClip;
            audioSource2.Play();

            while (timeElapsed < timeToFade)
            {
                audioSource2.volume = Mathf.Lerp(0, volume, timeElapsed / timeToFade);
                audioSource1.volume = Mathf.Lerp(volume, 0, timeElapsed / timeToFade);
                // Time.deltaTime is scaled time, so changing Time.timeScale stretches or shortens
                // the fade.
                timeElapsed += Time.deltaTime;
                yield return null;
            }

            // The outgoing source is stopped only after the fade completes. Its clip stays
            // assigned, which is what SwapBack relies on.
            audioSource1.Stop();
        }
        else
        {
            audioSource1.clip = newClip;
            audioSource1.Play();

            while (timeElapsed < timeToFade)
            {
                audioSource1.volume = Mathf.Lerp(0, volume, (timeElapsed / timeToFade));
                audioSource2.volume = Mathf.Lerp(volume, 0, timeElapsed / timeToFade);
                timeElapsed += Time.deltaTime;
                yield return null;
            }

            audioSource2.Stop();
        }
    }

    public void StopMusic()
    {
        // Stops both sources but leaves any running fade coroutine alive, and that coroutine keeps
        // setting volumes until its loop ends.
        if(audioSource1.isPlaying)
        {
            audioSource1.Stop();
        }
        if(audioSource2.isPlaying)
        {
            audioSource2.Stop();
        }
    }
}
