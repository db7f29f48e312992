/*
 * Animator state-machine behaviours that share an Animator passed in through Init, which must run
 * before IdleBehaviour uses anim. CustomState records whether its sub-state machine is active.
 * IdleBehaviour sets a random IdleInt on entry and clears it on exit, and whenever Update is
 * called it re-enters itself after waitForIdle seconds outside.
 */
using UnityEngine;

public class CustomBehaviour : StateMachineBehaviour {
	protected Animator anim;

	public void Init(Animator a){
		anim = a;
	}
}

public class CustomState : CustomBehaviour{
	public bool inside;
	public override void OnStateMachineEnter (Animator animator, int stateMachinePathHash)
	{
		inside = true;
	}
	public override void OnStateMachineExit (Animator animator, int stateMachinePathHash)
	{
		inside = false;
	}
}


public class IdleBehaviour : CustomBehaviour {
	readonly int m_HashRandomIdlePara = Animator.StringToHash("IdleInt");
	public int numberOfStates = 6;
	public float waitForIdle = 5;

	int lastIdle = -1;
	float idleTime;
	bool inside;
	
	public override void OnStateMachineEnter (Animator animator, int stateMachinePathHash)
	{
		if(inside)
			return;
		
		inside = true;
		// The int overload of Range excludes its maximum, so picks run from 1 to numberOfStates,
		// and never repeat the previous pick when more than one state exists; exit writes 0.
		var randomInt = Random.Range(1,numberOfStates+1);
		while(randomInt == lastIdle && numberOfStates > 1)
			randomInt = Random.Range(1,numberOfStates+1);
		anim.SetInteger(m_HashRandomIdlePara, randomInt);
		lastIdle = randomInt;
	}
	public override void OnStateMachineExit (Animator animator, int stateMachinePathHash)
	{
		inside = false;
		idleTime = 0;
		anim.SetInteger(m_HashRandomIdlePara, 0);
	}
	public void Update(){
		if(!inside){
			idleTime += Time.deltaTime;
			if(idleTime >= waitForIdle){
				OnStateMachineEnter(anim, -1);
			}
		}
	}

	public void RestartIdle(){
		if(!anim.isInitialized)
			return;
		inside = false;
		idleTime = 0;
		anim.SetInteger(m_HashRandomIdlePara, 0);
	}
}
