/*
 * Loops the attached AudioSource; PlaySound starts it from the beginning and StopSound halts it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VaporSound : MonoBehaviour {

    private AudioSource source;

    void Awake() {
        source = GetComponent<AudioSource>();
        source.loop = true;
    }
	
    public void PlaySound()
    {
        source.Play();
    }

    public void StopSound()
    {
        source.Stop();
    }
}
