/*
 * Transitions to every snapshot in Snapshots over OverTime seconds, in Awake when onAwake is set
 * and whenever a layer 9 collider enters the trigger. Trigger entries wait in a coroutine until
 * Start has run.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;

public class TTSOnPlayerEnter : MonoBehaviour {

	public List<AudioMixerSnapshot> Snapshots;
	public float OverTime;
	public bool onAwake;

	private bool started;

	void Awake()
	{
		enabled = true;
		if (onAwake)
			TransitionTo ();
	}

	void Start()
	{
		started = true;
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.layer != 9)
			return;

		// Cancels any wait still pending, so repeated entries leave only one transition queued.
		StopAllCoroutines ();
		StartCoroutine (WaitForTransition ());
	}

	IEnumerator WaitForTransition () 
	{
		while (!started)
			yield return null;

		TransitionTo ();
	}

	void TransitionTo()
	{
		foreach (AudioMixerSnapshot snapshot in Snapshots)
		{
			snapshot.TransitionTo(OverTime);
		}
	}
}
