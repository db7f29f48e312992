/*
 * Plays and stops a looping wind sound. The source property fetches the AudioSource on first use,
 * so the public methods work even if they are called before Awake.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WindSoundcontroller : MonoBehaviour {

	
	private AudioSource _source;
	private AudioSource source
	{
		get
		{
			if (_source == null)
			{
				_source = GetComponent<AudioSource>();
			}
			
			return _source;
		}
	}
	
	void Awake()
	{
		source.loop = true;
	}
	
	public void PlayWindSound()
	{
		source.Play();
	}
	
	public void StopSound()
	{
		source.Stop();
	}

}
