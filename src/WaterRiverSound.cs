/*
 * Each frame keeps a looping sound playing only while a parent WaterRiver exists and its
 * connection test passes. The sound stops when the river is missing or destroyed, or its
 * connection fails.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WaterRiverSound : MonoBehaviour {

    private AudioSource source;
    private WaterRiver river;

    void Awake()
    {
        river = GetComponentInParent<WaterRiver>();
        source = GetComponent<AudioSource>();
        source.loop = true;
    }

    void Update()
    {
        if (river)
        {
            if (river.connection)
            {
                if (source.isPlaying == false)
                    source.Play();
            }
            else if (source.isPlaying)
            {
                source.Stop();
            }
        }
        else if (source.isPlaying)
        {
            source.Stop();
        }
    }
}
