/*
 * Sound modifier that picks a random clip on ApplyModifications and restores the Awake-time clip
 * on ResetModifications.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomClip : MonoBehaviour, ISoundModifier {

    public AudioClip[] clips;

    private AudioSource source;
    private AudioClip originalClip;

    void Awake () 
    {
        source = GetComponent<AudioSource>();
        originalClip = source.clip;
	}

    public void ApplyModifications()
    {
        // The integer Range excludes its maximum, so every index from 0 to Length-1 can be chosen.
        source.clip = clips[Random.Range(0, clips.Length)];
    }

    public void ResetModifications()
    {
        source.clip = originalClip;
    }
}
