/*
 * Sets up the player's full-body and look-at IK and feeds hand and foot targets to the Animator's
 * built-in IK. Awake fills in the biped references when they are incomplete, using the transform
 * from ModelSelectorSystem.GetCachedTransform. It applies them with the configured solver
 * iteration count and points the look-at head at the same head bone. OnAnimatorIK then writes
 * base-layer position and rotation goals for each assigned limb target, and OnActivatorEnter
 * switches this on or off.
 */
using UnityEngine;
using RootMotion;
using RootMotion.FinalIK;

public class PlayerIK : MonoBehaviour , IActivable{
	[Header("Hands")]
	public Transform leftHand;	public Transform rightHand;
	[Header("Feet")]
	public Transform leftFoot;	public Transform rightFoot;

	public bool activated = true;
	Animator anim;
	public int solverIterations;
	FullBodyBipedIK ik;
	LookAtIK lookIK;

	public float leftHandPositionWeight = 1;
	public float leftHandRotationWeight = 1;

	public float rightHandPositionWeight = 1;

	public float rightHandRotationWeight = 1;

	public float leftFootPositionWeight = 1;

	public float leftFootRotationWeight = 1;

	public float rightFootPositionWeight = 1;

	public float rightFootRotationWeight = 1;

	public float maintainHeadRotationWeight = 1;
	
	void Awake () {
		anim = GetComponent<Animator>();
		ik = GetComponent<FullBodyBipedIK>();
		//init at the start if not index error, en playerIK para referencia de ambos
		if(!ik.references.isFilled)
			BipedReferences.AutoDetectReferences(ref ik.references,
			                                     ModelSelectorSystem.GetCachedTransform(), BipedReferences.AutoDetectParams.Default);
		ik.SetReferences(ik.references, null);
		// solverIterations is read only here, so later changes to the field do not reach the
		// solver.
		ik.solver.iterations = solverIterations;

		//overwrite the references of the look
		lookIK = GetComponent<LookAtIK>();
		// The look-at solver shares the full-body head reference, so both act on one bone.
		lookIK.solver.head.transform = ik.references.head;
		ik.solver.headMapping.maintainRotationWeight = maintainHeadRotationWeight;
	}

	void OnAnimatorIK(int layerIndex){
		if(!activated)
			return;
		
		if(layerIndex == 0){
			// Only limbs with an assigned target Transform receive IK goals, each weighted by its
			// matching fields.
			if(leftHand){
				anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftHandPositionWeight);
				anim.SetIKPosition(AvatarIKGoal.LeftHand, leftHand.position);
				anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftHandRotationWeight);
				anim.SetIKRotation(AvatarIKGoal.LeftHand, leftHand.rotation);
			}

			if(rightHand){
				anim.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandPositionWeight);
				anim.SetIKPosition(AvatarIKGoal.RightHand, rightHand.position);
				anim.SetIKRotationWeight(AvatarIKGoal.RightHand, rightHandRotationWeight);
				anim.SetIKRotation(AvatarIKGoal.RightHand, rightHand.rotation);
			}
			
			if(leftFoot){
				anim.SetIKPositionWeight(AvatarIKGoal.LeftFoot, leftFootPositionWeight);
				anim.SetIKPosition(AvatarIKGoal.LeftFoot, leftFoot.position);
				anim.SetIKRotationWeight(AvatarIKGoal.LeftFoot, leftFootRotationWeight);
				anim.SetIKRotation(AvatarIKGoal.LeftFoot, leftFoot.rotation);
			}

			if(rightFoot){
				anim.SetIKPositionWeight(AvatarIKGoal.RightFoot, rightFootPositionWeight);
				anim.SetIKPosition(AvatarIKGoal.RightFoot, rightFoot.position);
				anim.SetIKRotationWeight(AvatarIKGoal.RightFoot, rightFootRotationWeight);
				anim.SetIKRotation(AvatarIKGoal.RightFoot, rightFoot.rotation);
			}
		}
	}

	public void OnActivatorEnter(){
		// Flips the flag instead of setting it, so two activations restore the starting state.
		activated = !activated;
	}

	public void OnActivatorRestart(){
		
	}
}
