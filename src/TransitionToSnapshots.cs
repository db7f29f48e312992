/*
 * changeSnapshots transitions to each snapshot in Snapshots, in list order, over OverTime seconds.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

public class TransitionToSnapshots : MonoBehaviour
{
	public List<AudioMixerSnapshot> Snapshots;
	public float OverTime;

	public void changeSnapshots()
	{
		foreach (AudioMixerSnapshot snapshot in Snapshots)
		{
			snapshot.TransitionTo(OverTime);
		}
	}
}
