/*
 * Sound modifier that sets a random stereo pan on ApplyModifications and restores the pan read in
 * Awake on ResetModifications.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomPan : MonoBehaviour, ISoundModifier {

    public float minPan = -1;
    public float maxPan = 1;
    
    private float originalPan;

    private AudioSource source;

	void Awake () 
    {
        source = GetComponent<AudioSource>();
        originalPan = source.panStereo;
	}
	
    public void ApplyModifications()
    {
        // -1 is full left and 1 is full right, so the defaults allow any pan.
        source.panStereo = Random.Range(minPan, maxPan);
    }

    public void ResetModifications()
    {
        source.panStereo = originalPan;
    }
}
