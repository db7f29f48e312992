/*
 * Calls fadeController.PlaySound(0.3f) when a layer 9 collider enters this trigger.
 */
using UnityEngine;

public class TriggerConveyorFade : MonoBehaviour {

	public FadeVolumeController fadeController;
	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.layer == 9) 
		{
			fadeController.PlaySound(0.3f);
		}
	}
}
