/*
 * Plays the attached storm sound. StartStorm leaves a sound that is already playing running rather
 * than restarting it, and StopStorm halts it at once.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class StormSoundController : MonoBehaviour {

    private AudioSource source;

	public AudioClip[] clips;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void StartStorm()
    {
        if (source.isPlaying == false)
            source.Play();
    }

    public void StopStorm()
    {
        source.Stop();
    }
}
