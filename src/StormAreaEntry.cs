/*
 * Starts the storm sound when a layer 9 collider enters this trigger.
 */
using UnityEngine;

public class StormAreaEntry : MonoBehaviour {
    public StormSoundController soundController;

    private void OnTriggerEnter(Collider c)
    {
		if (c.gameObject.layer == 9) 
		{
            soundController.StartStorm();
        }
    }
}
