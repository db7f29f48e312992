/*
 * Keeps the assigned Rigidbody awake every frame while a layer 9 object is inside this object's
 * trigger.
 */
using UnityEngine;

public class WakeRigidbody : MonoBehaviour
{
	public Rigidbody rig;
	private Transform player;

	
	void LateUpdate()
	{
		if (rig && player)
		{
			rig.WakeUp();
		}
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.layer == 9)
			player = c.transform;
	}

	void OnTriggerExit(Collider c)
	{
		if (c.gameObject.layer == 9)
			player = null;
	}
}
