/*
 * When a layer 9 collider leaves the trigger, transitions to each snapshot over OverTime seconds.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

public class TTSOnPlayerExit : MonoBehaviour
{
	public List<AudioMixerSnapshot> Snapshots;
	public float OverTime;

	void OnTriggerExit(Collider c)
	{
		if (c.gameObject.layer != 9)
			return;

		foreach (AudioMixerSnapshot snapshot in Snapshots)
		{
			snapshot.TransitionTo(OverTime);
		}
	}
}
