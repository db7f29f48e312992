/*
 * Cross-fades the Animator into "Crash" on Animate and back to "Idle" three seconds later.
 */
using UnityEngine;

public class BoatAnimationController : MonoBehaviour
{
    public Animator anim;

    public void Animate()
    {
        anim.CrossFade("Crash", 0.1f);
        Invoke("ReturnToIdle", 3f);
    }

    void ReturnToIdle()
    {
        anim.CrossFade("Idle", 0.1f);
    }
}
