/*
 * Plays the attached AudioSource from the start on each activator entry; restart leaves the sound
 * alone.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SphereSoundController : MonoBehaviour, IActivable {

    private AudioSource source;

    void Awake() {
        source = GetComponent<AudioSource>();
    }

    void PlaySound() {
        source.Play();
    }

    public void OnActivatorEnter() {
        PlaySound();
    }

    public void OnActivatorRestart() { }
}
