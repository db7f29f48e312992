/*
 * Plays the whirlpool death clip as a one-shot on the AudioSource that RequireComponent keeps on
 * this object.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BoatSound : MonoBehaviour
{
    public AudioClip whirlpoolDeathClip;

    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void PlayWhirlpoolDeathSound()
    {
        source.PlayOneShot(whirlpoolDeathClip);
    }
}
