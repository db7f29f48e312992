/*
 * Fades an AudioSource between silence and baseVolume over fadeTime seconds. Play sets the
 * direction up, enables the component and starts the source if it is idle. Stop sets the direction
 * down only when the source is playing. Update moves currentVolume each frame while the component
 * is enabled. A layer 9 trigger entry or the IActivable calls choose between Play and Stop through
 * their flags.
 */
using UnityEngine;
using System;

public class SoundFader : MonoBehaviour, IActivable {

    public AudioSource source;
    public float fadeTime;
    public float baseVolume;
    public bool fadeIn, fadeOut;

    [Header("On Activator Enter")]
    public bool iActivable;
    public bool fadeInEnter = true;
    public bool fadeOutEnter;
    public bool muteOnAwake = true;
    public bool fadeOutRestart = true;
    public bool fadeInRestart;

    [Header("On Trigger Enter")]
    public bool onTriggerEnter;

    public bool disable;

	float currentVolume;
    bool stop;

    float dir = 1;

    /// <summary>
    /// Reset runs in the editor when the component is added or reset, so a new fader starts
    /// disabled and Update stays idle until Play or Stop enables it.
    /// </summary>
    void Reset() 
    {
        enabled = false;
    }

    void Awake()
    {
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }
        if (muteOnAwake)
        {
			source.volume = 0;
			currentVolume = 0;
        }
    }

    public void Play()
    {
        dir = 1;
        enabled = true;
        if (!source.isPlaying)
        {
            Utiles.ApplySoundMods(source);
            source.Play();
        }
        stop = false;
    }

    public void Stop()
    {
        if (source.isPlaying)
        {
            dir = -1;
            enabled = true;
        }
        // Called on a silent source, this only sets stop; dir and enabled stay as they were.
        stop = true;
    }

    void Update()
    {
        // With fadeTime 2, a fade out subtracts deltaTime/2 each frame, so it drops from 1 to 0 in
        // two seconds. A fadeTime of 0 gives an infinite step, which the clamp turns into an
        // instant jump.
        currentVolume += (Time.deltaTime / (fadeTime*dir));
        currentVolume = Mathf.Clamp01(currentVolume);
		// baseVolume scales the whole fade, so a change to it takes effect on the next frame.
		source.volume = currentVolume * baseVolume;
        // Once a stop has brought the volume to 0, the fader disables itself and halts the source.
        if (stop && source.volume <= 0)
        {
            enabled = false;
            if(source.volume <= 0)
                source.Stop();
        }
        if(disable)
        {
            // The object is deactivated at full fade (baseVolume) on a fade in, or at 0 on a fade out.
            if((currentVolume >= 1 && dir > 0) ||
                (source.volume <= 0 && dir < 0))
                gameObject.SetActive(false);
        }
    }

	public float LerpBaseVolume {
		set {
			// Each assignment moves baseVolume 20% of the way to the value. From 0.5 toward 1 it
			// gives 0.6, then 0.68, and so on, approaching the value without a jump.
			baseVolume = Mathf.Lerp (baseVolume, value, 0.2f);
		}
	}

    void OnTriggerEnter(Collider c)
    {
        if (!onTriggerEnter)
            return;
        if(c.gameObject.layer == 9)
        {
            if(fadeIn)
            {
                Play();
            }
            else if(fadeOut)
            {
                Stop();
            }
        }
    }

    public void OnActivatorEnter()
    {
        if(!iActivable)
            return;
        // fadeInEnter wins when both it and fadeOutEnter are set.
        if(fadeInEnter)
        {
            Play();
            return;
        }
        if(fadeOutEnter)
        {
            Stop();
            return;
        }
    }

    public void OnActivatorRestart()
    {
        if (!iActivable)
            return;
        // fadeInRestart wins when both it and fadeOutRestart are set.
        if (fadeInRestart)
        {
            Play();
            return;
        }
        if (fadeOutRestart)
        {
            Stop();
            return;
        }
    }
}
