/*
 * Fires the "One" or "Zero" trigger on an Animator through two public methods, using trigger names
 * hashed once into shared static fields.
 */
using UnityEngine;

public class AlphaController : MonoBehaviour
{
    public Animator anim;

    public static int oneHash = Animator.StringToHash("One"),
                       zeroHash = Animator.StringToHash("Zero");

    void Reset()
    {
        anim = GetComponent<Animator>();
    }

    public void AlphaOne()
    {
        anim.SetTrigger(oneHash);
    }

    public void AlphaZero()
    {
        anim.SetTrigger(zeroHash);
    }
}
