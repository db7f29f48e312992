/*
 * Makes a character look at, and optionally turn toward, the PlayerDot instance during the
 * Animator's IK pass, but only while its NPC component is disabled. The turn keeps only yaw and
 * blends 20% of the way per call. Rotate applies the same turn outside the IK pass.
 */
using UnityEngine;

public class NPCIK : MonoBehaviour
{
    public bool lookAtPlayer;
    public bool rotateTowardsPlayer;
    public bool instantTurn;
    [Range(0.0f, 1.0f)]
    public float lookWeight;

    private NPC npc;
    private Animator anim;

    void Awake()
    {
        npc = GetComponent<NPC>();
        anim = GetComponent<Animator>();
    }

    void OnAnimatorIK(int layerIndex)
    {
        // Returning for other layers keeps the work to the base layer's IK pass.
        if (!lookAtPlayer || layerIndex != 0)
            return;

        // While the NPC walks its path, the look weight is zero so the animation drives the head.
        if (npc.enabled == true)
        {
            anim.SetLookAtWeight(0.0f);
        }
        else
        {
            anim.SetLookAtWeight(lookWeight);
            anim.SetLookAtPosition(PlayerDot.instance.transform.position);

            if (rotateTowardsPlayer)
            {
                Vector3 origin = transform.eulerAngles;

                transform.LookAt(PlayerDot.instance.transform.position);

                Vector3 final = transform.eulerAngles;
                // Dropping pitch and roll keeps the character upright when the player is above or
                // below.
                final.x = final.z = 0;

                // instantTurn lerps from final to final, which is a full turn. Otherwise the NPC
                // turns 20% of the way per call, the short way round.
                transform.rotation = Quaternion.Slerp(Quaternion.Euler(instantTurn == true ? final : origin), Quaternion.Euler(final), 0.2f);
            }
        }
    }

    public void Rotate()
    {
        if (npc != null && npc.enabled == false && rotateTowardsPlayer)
        {
            Vector3 origin = transform.eulerAngles;

            transform.LookAt(PlayerDot.instance.transform.position);

            Vector3 final = transform.eulerAngles;
            final.x = final.z = 0;

            transform.rotation = Quaternion.Slerp(Quaternion.Euler(instantTurn == true ? final : origin), Quaternion.Euler(final), 0.2f);
        }
    }
}
