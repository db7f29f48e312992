/*
 * Each frame keeps a looping sound in step with the parent WaterRiver's planes: it starts while
 * the list has entries and stops when the list is empty.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WaterCascadeSound: MonoBehaviour {

    private AudioSource source;
    private WaterRiver waterRiver;

    void Awake()
    {
        waterRiver = GetComponentInParent<WaterRiver>();
        source = GetComponent<AudioSource>();
        source.loop = true;
    }

    void Update()
    {
        int numPlanes = waterRiver.planes.Count;
        if (numPlanes > 0 && source.isPlaying == false)
        {
            source.Play();
        }
        if (numPlanes <= 0 && source.isPlaying)
        {
            source.Stop();
        }
    }
}
