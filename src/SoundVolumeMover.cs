/*
 * Ties a SoundFader to an ObjectMover, so the sound fades in over the mover's moveTime and fades
 * out over its return time (moveTime / returnSpeed). With stopAt1, Update waits until the source
 * reaches the fader's baseVolume, then starts a fade out and disables itself. The fade out takes
 * 0.25 s after a start, or the return time less 0.25 s after a return. Notify OnStart behaves like
 * activator enter, and OnEnd cuts the sound with a 0.25 s fade.
 */
using UnityEngine;

public class SoundVolumeMover : MonoBehaviour, IActivable, INotify {

    public ObjectMover mover;
    public AudioSource source;
    public SoundFader soundFader;

    public bool stopAt1;

    bool starting, returning;

    void Awake()
    {
        if (mover == null)
            mover = GetComponent<ObjectMover>();
        if (source == null)
            source = GetComponent<AudioSource>();
        if (soundFader == null)
            soundFader = GetComponent<SoundFader>();
    }

    void Update()
    {
        // Runs only once a stopAt1 fade in has reached the fader's full volume, then fades it out
        // and disables itself.
        if((starting || returning) && source.volume >= soundFader.baseVolume)
        {
            if (starting)
                soundFader.fadeTime = 0.25f;
            else if (returning)
                soundFader.fadeTime = Mathf.Clamp(mover.moveTime / mover.returnSpeed - 0.25f, 0.1f , float.MaxValue);
            starting = false;
            returning = false;

            soundFader.Stop();
            enabled = false;
        }
    }

    public void OnActivatorEnter()
    {
        soundFader.fadeTime = mover.moveTime;
        soundFader.Play();

        if (stopAt1)
        {
            enabled = true;
            starting = true;
        }
    }

    public void OnActivatorRestart()
    {
        soundFader.fadeTime = mover.moveTime / mover.returnSpeed;
        soundFader.Stop();
    }

    public void OnStart()
    {
        OnActivatorEnter();
    }

    public void OnEnd()
    {
        soundFader.fadeTime = 0.25f;
        soundFader.Stop();
        enabled = false;
    }

    public void OnReturn()
    {
        if (stopAt1)
        {
            soundFader.fadeTime = 0.25f;
            soundFader.Play();
            enabled = true;
            returning = true;
        }
        else
            OnActivatorRestart();
    }

    public void OnCancel() { }

    public void OnExit() { }
}
