using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TetrisSoundController : MonoBehaviour {

	public AudioClip InsertClip;
	public AudioClip RestartClip;
	public AudioClip MoveClip;

	// This is to know if the Move sound should be played each tetris piece
	private bool movementPlayed;

	private AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	// Plays the InsertCube sound
	public void PlayInsertSound()
	{
		// Anything still playing on the source is stopped so the new cue starts cleanly.
		if (source.isPlaying)
		{
			source.Stop();
		}

		source.PlayOneShot(InsertClip, 1);
	}

	// Plays the Scramble sound
	public void PlayRestartSound()
	{
		if (source.isPlaying)
		{
			source.Stop();
		}

		source.PlayOneShot(RestartClip, 1);
	}

	// Plays the Movement sound
	public void PlayMovementPiece()
	{
		// The move sound plays at most once per piece, until StartNewPiece clears the flag.
		if (!movementPlayed)
		{
			source.PlayOneShot(MoveClip, 1);
			movementPlayed = true;
		}
	}

	// Allows the controller to play the Movement sound again
	public void StartNewPiece()
	{
		movementPlayed = false;
	}
}
