/*
 * Each frame checks whether point1 and point2 line up on screen. When the result changes, it swaps
 * the two particle emissions, toggles the kill collider and the tube animators, and fades the
 * sound out on connect or in on disconnect. The fader calls do nothing unless the fader's
 * iActivable is set. Awake sets up the disconnected state.
 */
using UnityEngine;

public class TubeConection : MonoBehaviour {

	public Transform point1;
	public Transform point2;
	public Collider killCollider;
	public ParticleSystem particle;
	public ParticleSystem connectedParticle;
	public Animator[] tubesAnimations;

	public SoundFader fader;

	public float connectDistance = 2;
	public float disconnectDistance = 4;


	ParticleSystem.EmissionModule em;
	ParticleSystem.EmissionModule emCP;

	Camera cam;
	bool connected;

	void Awake () 
	{
		em = particle.emission;
		em.enabled = true;
		emCP = connectedParticle.emission;
		emCP.enabled = false;
		cam = Camera.main;
		fader.OnActivatorEnter ();
	}

	void Update () 
	{
		CheckConnection ();
		CheckEmision ();
	}

	void CheckConnection ()
	{
		Vector3 screenOriginal = cam.WorldToScreenPoint (point1.position);
		// Projects point1 to the screen and back into the world at point2's depth along the
		// camera's view, so the distance measures their on-screen alignment.
		screenOriginal.z = cam.transform.InverseTransformPoint (point2.position).z;
		Vector3 posOriginal = cam.ScreenToWorldPoint (screenOriginal);
		// Vector2.Distance compares only the x and y of the two world positions.
		float dist = Vector2.Distance (posOriginal, point2.position);
		// The two thresholds keep the state from flickering at the edge. With 2 and 4, a distance
		// of 3 keeps whichever state is already set.
		if ((!connected && dist > connectDistance) || (connected && dist > disconnectDistance))
			connected = false;
		else
			connected = true;
	}

	void CheckEmision ()
	{
		if (connected) 
		{
			// em.enabled records the state last applied, so each branch runs once per change
			// rather than every frame.
			if (em.enabled == true) 
			{
				em.enabled = false;
				emCP.enabled = true;
				killCollider.enabled = false;
                fader.OnActivatorRestart();

				foreach (Animator anim in tubesAnimations)
					anim.enabled = false;
			}
		} else 
		{
			if (em.enabled == false) 
			{
				em.enabled = true;
				emCP.enabled = false;
				killCollider.enabled = true;
                fader.OnActivatorEnter();

				foreach (Animator anim in tubesAnimations)
					anim.enabled = true;
			}
		}
	}
}
