/*
 * Stops the given AudioSource when a layer 9 collider leaves this trigger.
 */
using UnityEngine;

public class StopSoundExit : MonoBehaviour {

	public AudioSource source;

	void OnTriggerExit(Collider c)
	{
		if (c.gameObject.layer == 9) 
		{
			source.Stop();
		}
	}
}
