/*
 * Plays a sound once activated, by whichever sources are enabled: a delayed call from Awake, a
 * trigger entered by a layer 9 object or a chosen collider, notify OnStart/OnEnd, or activator
 * enter. Activate runs once unless reActivate is set, and ReInit re-arms it on respawn when
 * respawn is set. The first play comes after a random delay between minTime and maxTime, unless
 * playOnActivate plays at once, and loop schedules each further play the same way.
 */
using UnityEngine;

public class RandomSoundTimer : MonoBehaviour, INotify, IRespawn, IActivable {

    public AudioSource source;
    public AudioClip[] clips;

    [Tooltip("Ignore min and max time the first time.")]
    public bool playOnActivate;

    public float minTime, maxTime;

    [Tooltip("Plays clip whitout stopping the last one")]
    public bool playOneShot = true;
    [Tooltip("Plays the sound again after min-max time")]
    public bool loop;
    [Tooltip("Can be activated again when player dies?")]
    public bool respawn = false;
    [Tooltip("Can be activated again?")]
    public bool reActivate = false;

    [Header("On Awake")]
    public bool playOnAwake;
    public float awakeDelay;

    [Header("On Trigger Enter")]
    public bool playOnTriggerEnter;
    public bool byPlayer = true;
    public bool byCollider = false;
    public Collider collider;

    [Header("On Notify (ObjectActivator)")]
    public bool playOnNotify;
    public bool onStart;
    public bool onEnd = true;

    [Header("On Activator Enter")]
    public bool playOnActivatorEnter;
    
    public bool debug;
    bool activated;

    void Awake()
    {
        if(source == null)
        {
            source = GetComponent<AudioSource>();
        }
        if (playOnAwake)
            Invoke("Activate", awakeDelay);
        Respawn.AddToRespawnList(this);
    }

    void Activate()
    {
        if (source == null || (activated && !reActivate))
            return;
        activated = true;
        if(playOnActivate)
        {
            Play();
            return;
        }
        else
            Invoke("Play", Random.Range(minTime, maxTime));
    }

    void Play()
    {
        Utiles.ApplySoundMods(source);
        // A non-empty clips array takes priority and is always played as a one-shot, whatever
        // playOneShot says. source.clip is used only when clips is empty.
        if(clips.Length > 0)
            source.PlayOneShot(clips[Random.Range(0, clips.Length)]);
        else if(source.clip != null)
        {
            if (playOneShot)
                source.PlayOneShot(source.clip);
            else if (!source.isPlaying)
                source.Play();
        }
        if (loop)
            Invoke("Play", Random.Range(minTime, maxTime));
    }

    void OnTriggerEnter(Collider c)
    {
        if(playOnTriggerEnter)
        {
            // Objects on layer 9 count as the player for byPlayer. byCollider matches only the
            // single assigned collider.
            if(byPlayer && c.gameObject.layer == 9)
                Activate();
            else if(byCollider && c.Equals(collider))
                Activate();
        }
    }

    public void OnStart()
    {
        if (playOnNotify && onStart)
            Activate();
    }

    public void OnEnd()
    {
        if (playOnNotify && onEnd)
            Activate();
    }

    public void OnReturn() { }

    public void OnCancel() { }

    public void OnExit() { }

    public void ReInit()
    {
        if(respawn)
            activated = false;
    }

    public void OnActivatorEnter()
    {
        if(playOnActivatorEnter)
            Activate();
    }
    public void OnActivatorRestart() { }
}
