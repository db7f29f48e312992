/*
 * Plays clip as a one-shot on activator enter and stops the source on activator restart.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SwitchSound : MonoBehaviour, IActivable {

	private AudioSource source;
	public AudioClip clip;

	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	public void OnActivatorEnter()
	{
		source.PlayOneShot(clip);
	}

	public void OnActivatorRestart()
	{
		source.Stop ();
	}
}
