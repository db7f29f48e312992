/*
 * Detaches from its parent at start, then each frame eases toward that former parent's position,
 * snapping once within one unit.
 */
using UnityEngine;

public class AudioListenerLerp : MonoBehaviour {
	Transform target;
	public float lerpSpeed = 0.2f;
	void Start () {
		target = transform.parent;
		transform.parent = null;
	}
	
	
	void Update () {
		var dist = (transform.position - target.position).sqrMagnitude;
		if(dist <= 1){
			transform.position = target.position;
		}else{
			transform.position = Vector3.Lerp(transform.position, target.position, lerpSpeed);
		}
	}

}
