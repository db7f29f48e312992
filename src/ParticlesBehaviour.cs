/*
 * Animator behaviour that emits the player's surface particles from the current platform's sound
 * set. Init stores the player and the animator. Each base-layer state entry records the platform,
 * starting the MoveParticles coroutine in the grounded state and stopping it in others, and the
 * slide state also emits a slide burst. Systems are instantiated once per AudioMaterial, cached in
 * three dictionaries and reused. While sliding, OnStateUpdate emits single slide particles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParticlesBehaviour : StateMachineBehaviour {
	readonly int ground = Animator.StringToHash("Grounded");
	readonly int sliding = Animator.StringToHash("Slide");

	PlayerDot player;
	Animator anim;

	ParticleSystem move, land, slide;
	Platform lastPlatform;
	bool isSliding;
	float lastSlideTime;
	ParticleSystem.EmissionModule em;
	Dictionary<AudioMaterial, ParticleSystem> moveList = new Dictionary<AudioMaterial, ParticleSystem>(), landList = new Dictionary<AudioMaterial, ParticleSystem>(), slideList = new Dictionary<AudioMaterial, ParticleSystem>();
	Coroutine lastRoutine;

	public float slideDelay;
	public int landBurst = 15, slideBurst = 5;

	public void Init(PlayerDot p, Animator a){
		player = p;
		anim = a;
		MoveParticles();
	}

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(layerIndex == 0){
			lastPlatform = player.platform;
			isSliding = false;
			if(stateInfo.shortNameHash == ground){
				// lastRoutine keeps the coroutine from the latest grounded entry so a later
				// non-grounded entry can halt it before the move particle is detached.
				lastRoutine = player.StartCoroutine(MoveParticles());
			}else{
				player.StopCoroutine(lastRoutine);
				StopMove();
				if(stateInfo.shortNameHash == sliding){
					UpdateSlideParticle();
				}
			}
		}
	}

	IEnumerator MoveParticles(){
		UpdateMoveParticle();
		//give it the time to get assigned or it will return null and stop the ienumerator
		yield return null;
		// Each frame turns move emission on only while the animator's forward value exceeds 0.5,
		// and rebuilds the particle when the player's platform changes.
		while(true){
			if(move){
				em = move.emission;
				if(anim.GetFloat(PlayerDot.HashPara.forward) > 0.5f){
					em.enabled = true;
				}else{
					em.enabled = false;
				}
			}
			yield return new WaitForEndOfFrame();
			//if the platform changed recalculate the particle
			if(player.platform != lastPlatform){
				lastPlatform = player.platform;
				UpdateMoveParticle();
				yield return null;
			}
		}
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// With slideDelay 0.1, at most one particle is emitted per 0.1 s; isSliding is cleared on
		// every base-layer state entry.
		if(isSliding && Time.time - lastSlideTime > slideDelay){
			lastSlideTime = Time.time;
			slide.transform.forward = lastPlatform.transform.right;
			slide.transform.position = player.transform.position + Vector3.up * 0.025f;
			slide.Emit(1);
		}
	}

	void UpdateMoveParticle(){
		StopMove();
		if(!lastPlatform || !lastPlatform.soundSet.MoveParticle)
			return;

		// A cache hit reuses the system built for this sound set; a miss instantiates the prefab,
		// tints it with MoveColor and stores it.
		if(!moveList.TryGetValue(lastPlatform.soundSet, out move)){
			move = Instantiate(lastPlatform.soundSet.MoveParticle).GetComponent<ParticleSystem>();
			var main = move.main;
			main.startColor = lastPlatform.soundSet.MoveColor;
			moveList.Add(lastPlatform.soundSet, move);
		}

		//set it up
		move.transform.parent = player.transform;
		move.transform.localPosition = Vector3.zero;
		move.transform.localRotation = lastPlatform.soundSet.MoveParticle.transform.rotation;

		move.Play();
		em = move.emission;
		em.enabled = false;
	}

	public void UpdateLandParticle(Platform platform){
		if(land){
			em = land.emission;
			em.enabled = false;

			// The previous land system is muted and dropped here but stays cached for reuse.
			land = null;
		}



		if(!platform || !platform.soundSet.LandParticle)
			return;

		if(!landList.TryGetValue(platform.soundSet, out land)){
			land = Instantiate(platform.soundSet.LandParticle).GetComponent<ParticleSystem>();
			var main = land.main;
			main.startColor = platform.soundSet.LandColor;
			landList.Add(platform.soundSet, land);

			// Land and slide systems sit under RuntimeObjectHolder and are placed by world
			// position instead of following the player.
			land.transform.parent = RuntimeObjectHolder.instance;
		}

		land.transform.position = player.rig.position;
		em = land.emission;
		em.enabled = true;
		land.Emit(landBurst);
	}


	void UpdateSlideParticle(){
		if(slide){
			em = slide.emission;
			em.enabled = false;

			slide = null;
		}
		
		if(!lastPlatform || !lastPlatform.soundSet.SlideParticle)
			return;

		if(!slideList.TryGetValue(lastPlatform.soundSet, out slide)){
			slide = Instantiate(lastPlatform.soundSet.SlideParticle).GetComponent<ParticleSystem>();
			var main = slide.main;
			main.startColor = lastPlatform.soundSet.SlideColor;
			slideList.Add(lastPlatform.soundSet, slide);

			slide.transform.parent = RuntimeObjectHolder.instance;
		}

		
		slide.transform.forward = lastPlatform.transform.right;
		slide.transform.position = player.transform.position + Vector3.up * 0.025f;
		slide.Emit(slideBurst);

		isSliding = true;
	}

	void StopMove(){
		if(move){
			move.Stop();
			// Stopped move systems are parked under RuntimeObjectHolder and stay in moveList for
			// reuse.
			move.transform.parent = RuntimeObjectHolder.instance;

			move = null;
		}
	}
}
