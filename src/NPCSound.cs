/*
 * Plays footstep one-shots while the NPC follows a path and its base-layer state is "Run". It
 * plays a walk-set clip near the middle of each animation loop and a run-set clip near the end.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class NPCSound : MonoBehaviour
{
    public AudioMaterial soundsSet;

    private NPC npc;
    private Animator anim;
    private AudioSource source;
    private SoundCharacter.LastPlayed last;
    private int runHash = Animator.StringToHash("Run");

    void Awake()
    {
        npc = GetComponent<NPC>();
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (npc.enabled == false)
            return;

        var state = anim.GetCurrentAnimatorStateInfo(0);

        if (state.shortNameHash == runHash)
        {
            // Repeat keeps only the fraction of the looping state's time.
            float normalizedTime = Mathf.Repeat(anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 1);

            // Each sound fires in the 0.1 before its mark, between 0.4 and 0.5 or after 0.9.
            // Because last alternates, each plays once per loop and not on every frame in its
            // window.
            if (normalizedTime < 0.5f && normalizedTime + 0.1f > 0.5f && last != SoundCharacter.LastPlayed.Middle)
            {
                last = SoundCharacter.LastPlayed.Middle;
                source.PlayOneShot(soundsSet.WalkSounds[Random.Range(0, soundsSet.WalkSounds.Length)]);
            }
            else if (normalizedTime > 0.5f && normalizedTime + 0.1f > 1 && last != SoundCharacter.LastPlayed.Last)
            {
                last = SoundCharacter.LastPlayed.Last;
                source.PlayOneShot(soundsSet.RunSounds[Random.Range(0, soundsSet.RunSounds.Length)]);
            }
        }
    }
}
