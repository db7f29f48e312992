/*
 * Sets ttg during base-layer transitions that use the ttg transition, then keeps it only while
 * custom reports being inside.
 */
using UnityEngine;

public class TransitionToGround : CustomBehaviour {
	public bool ttg;
	public CustomState custom;

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (animator.IsInTransition(0))
		{
			ttg = animator.GetAnimatorTransitionInfo(0).userNameHash == PlayerDot.HashPara.ttg;
		}else{
			ttg = custom.inside && ttg;
		}
	}
}
