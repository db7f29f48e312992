/*
 * Drives the player's FullBodyBipedIK effectors and LookAtIK toward scene targets while this
 * notifier is active. Start waits until the end of the frame, then caches the player's IK
 * components and binds each MyIKEffector to its solver effector and chain. Between OnStart and
 * OnExit, Update computes one blend factor, lerp, from distance, elapsed time or facing and scales
 * every configured weight by it. OnExit zeroes those weights and clears the targets before
 * disabling.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;

/// <summary>
/// Inspector settings for one effector; effector and chain are filled from the solver at setup, and
/// the chain values are written only when useChain is set.
/// </summary>
[System.Serializable]
public class MyIKEffector{
	public FullBodyBipedEffector effectorType;
	public Transform target;
	[Range(0,1)]public float positionWeight;
	[Range(0,1)]public float rotationWeight;
	[HideInInspector]public IKEffector effector;
	[HideInInspector]public FullBodyBipedEffector lastEffectorType;
	[HideInInspector]public string name = "Body";
	//only if anyone is not ready to use the full fledged IK, with custom position and weight
	public bool useChain;
	[Range(0,1)]public float pull;
	[Range(0,1)]public float reach;
	[Range(0,1)]public float push;
	[Range(-1,1)]public float pushParent;
	[HideInInspector]public FBIKChain chain;
}

public class NotifyIKController : MonoBehaviour, INotify {
	public bool useDistance, useTime, sameDirection, leftOrRight;
	public float timeWeight;
	public MyIKEffector[] effectors;

	public bool headEffector;
	public Transform lookAtTarget;
	[Range(0, 1)] public float lookWeight;

	FullBodyBipedIK ik;
	LookAtIK lookIK;
	Transform player;
	float currentTime, dist, lerp;

	IEnumerator Start(){
		//if the gameobject gets active. enable the code
		enabled = false;
		//wait for the ik to be initialized or it wont be able to find the effectors
		yield return new WaitForEndOfFrame();

		player = PlayerDot.instance.transform;
		ik = player.GetComponent<FullBodyBipedIK>();
		lookIK = player.GetComponent<LookAtIK>();
		//while the IK get setup the script wont do anything
		SetupEffectors();
	}

	void SetupEffectors(){
		for(int i = 0, s = effectors.Length; i < s; i++){
			SetupEffector(effectors[i]);
		}
	}

	void SetupEffector(MyIKEffector effector){
		var n = string.Empty;
		// The name is only a label, and an effector type not listed here leaves it empty.
		switch(effector.effectorType){
		case FullBodyBipedEffector.Body:
			n = "Body";
			break;
		case FullBodyBipedEffector.LeftHand:
			n = "Left Hand";
			break;
		case FullBodyBipedEffector.LeftFoot:
			n = "Left Foot";
			break;
		case FullBodyBipedEffector.LeftThigh:
			n = "Left Thigh";
			break;
		case FullBodyBipedEffector.LeftShoulder:
			n = "Left Shoulder";
			break;
		case FullBodyBipedEffector.RightHand:
			n = "Right Hand";
			break;
		case FullBodyBipedEffector.RightFoot:
			n = "Right Foot";
			break;
		case FullBodyBipedEffector.RightThigh:
			n = "Right Thigh";
			break;
		case FullBodyBipedEffector.RightShoulder:
			n = "Right Shoulder";
			break;
		}

		effector.name = n;

		// Binding is skipped when the IK component or its solver is missing, which leaves effector
		// unset.
		if(ik && ik.solver != null){
			effector.effector = ik.solver.GetEffector(effector.effectorType);
			effector.chain = ik.solver.GetChain(effector.effectorType);
		}
	}

	void Update(){
		// Only one mode applies, distance first; when neither is set, lerp keeps its last value.
		if(useDistance){
			var pos = transform.InverseTransformPoint(player.position);
			// Horizontal distance in this transform's local space; the weight falls linearly to
			// zero at 0.5 units, so 0.2 gives 0.6.
			dist = Mathf.Sqrt(pos.x*pos.x + pos.z*pos.z);
			 lerp = Mathf.Clamp01(1f- Mathf.Abs(dist/0.5f));
		}else if(useTime){
			currentTime += Time.deltaTime;
			// Ramps from 0 to 1 over timeWeight seconds, e.g. 1.5 s into a 3 s ramp gives 0.5,
			// then holds at 1.
			lerp = Mathf.Min(currentTime, timeWeight)/timeWeight;
		}

		if(sameDirection){
			// When the player faces away from this object the dot is negative, which clamps to
			// zero and removes the weight.
			lerp *= Mathf.Clamp01(Vector3.Dot(player.transform.forward, transform.forward));
		}

		for(int i = 0, s = effectors.Length; i < s; i++){
			CopyEffector(effectors[i]);
		}

		//lerp the look at weight
		if(headEffector && lookIK && lookIK.solver != null){
			lookIK.solver.target = lookAtTarget;
			lookIK.solver.IKPositionWeight = Mathf.Lerp(0, lookWeight, lerp);
		}
	}

	public void OnStart(){
		enabled = true;
		currentTime = 0;
	}
	public void OnExit(){
		for(int i = 0, s = effectors.Length; i < s; i++){
			ResetEffector(effectors[i]);
		}

		if(lookIK && lookIK.solver != null){
			lookIK.solver.IKPositionWeight = 0f;
			lookIK.solver.target = null;
		}
		enabled = false;
	}

	void CopyEffector(MyIKEffector e){
		if(e == null){
			return;
		}

		//check if the effector isnt the same as the effector in the ik
		if(leftOrRight){
			// Uses the left hand when the player faces the same way as this object and the right
			// hand otherwise, releasing the previously bound effector before it switches.
			var dot = Vector3.Dot(player.transform.forward, transform.forward);
			if(dot > 0){
				if(e.effector != ik.solver.effectors[(int)FullBodyBipedEffector.LeftHand]){
					ResetEffector(e);
					e.effector = ik.solver.effectors[(int)FullBodyBipedEffector.LeftHand];
				}
			}else{
				if(e.effector != ik.solver.effectors[(int)FullBodyBipedEffector.RightHand]){
					ResetEffector(e);
					e.effector = ik.solver.effectors[(int)FullBodyBipedEffector.RightHand];
				}
			}
		}

		e.effector.target = e.target;
		e.effector.positionWeight = Mathf.Lerp(0, e.positionWeight, lerp);
		e.effector.rotationWeight = Mathf.Lerp(0, e.rotationWeight, lerp);

		if(e.useChain && e.chain != null){
			e.chain.pull = e.pull;
			e.chain.reach = e.reach;
			e.chain.push = e.push;
			e.chain.pushParent = e.pushParent;
		}
	}

	void ResetEffector(MyIKEffector e){
		e.effector.target = null;
		e.effector.positionWeight = 0f;
		e.effector.rotationWeight = 0f;
	}


	public void OnEnd(){}
	public void OnReturn(){}
	public void OnCancel(){}

}
