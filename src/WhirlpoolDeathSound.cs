/*
 * Asks soundManager to play the whirlpool death sound when a layer 9 collider enters.
 */
using UnityEngine;

public class WhirlpoolDeathSound : MonoBehaviour {

    public BoatSound soundManager;

    void OnTriggerEnter(Collider c)
    {
		if (c.gameObject.layer == 9) 
		{
            soundManager.PlayWhirlpoolDeathSound();
        }
    }
}
