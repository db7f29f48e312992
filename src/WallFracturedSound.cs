/*
 * Plays the fracture sound once, on the first frame the parent WallFractured reports activated.
 * canPlay blocks replays until ReInit, registered with Respawn in Awake, re-arms it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WallFracturedSound : MonoBehaviour, IRespawn{

    private AudioSource source;

    private WallFractured wallController;

    private bool canPlay;

    void Awake()
    {
		Respawn.AddToRespawnList (this);
		canPlay = true;
        wallController = GetComponentInParent<WallFractured>();
        source = GetComponent<AudioSource>();
        source.loop = false;
    }

    void Update()
    {
        if (canPlay && wallController.activated)
        {
            canPlay = false;
            source.Play();
        }
    }

    public void ReInit()
    {
        canPlay = true;
    }
}
