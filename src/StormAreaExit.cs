/*
 * Stops the storm sound when a layer 9 collider enters this trigger.
 */
using UnityEngine;

public class StormAreaExit : MonoBehaviour {

    public StormSoundController soundController;

    void OnTriggerEnter(Collider c)
    {
		if (c.gameObject.layer == 9) 
		{
            soundController.StopStorm();
        }
    }

}
