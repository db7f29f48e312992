using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomPitch : MonoBehaviour, ISoundModifier {

    public float minPitch = 0.75f;
    public float maxPitch = 1.25f;
    public float minDiff = 0;

    private float originalPitch;

    private AudioSource source;

	void Awake ()
    {
        source = GetComponent<AudioSource>();
        originalPitch = source.pitch;
	}

    public void ApplyModifications()
    {
        float pitch = Random.Range(minPitch, maxPitch);
        // Draws again, up to 100 times, until the pitch differs from the current one by at least
        // minDiff, so consecutive plays sound different.
        for (int tries = 0; tries < 100 && Mathf.Abs(source.pitch - pitch) < minDiff; tries++)
        {
            pitch = Random.Range(minPitch, maxPitch);
        }
        source.pitch = pitch;
    }

    public void ResetModifications()
    {
        // Restores the pitch that was read in Awake.
        source.pitch = originalPitch;
    }
}
