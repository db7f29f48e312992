using UnityEngine;

// The sounds and particles of one kind of surface.
public class AudioMaterial : ScriptableObject
{
    public AudioClip[] WalkSounds, RunSounds;
    public GameObject MoveParticle, LandParticle, SlideParticle;
    public Color MoveColor, LandColor, SlideColor;
}
