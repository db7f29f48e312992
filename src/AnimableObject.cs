using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimableObject : MonoBehaviour, IActivable
{
    private static readonly int activeHash = Animator.StringToHash("Active");

    private Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    // The first call shows, the next hides, and so on.
    public void OnActivatorEnter()
    {
        anim.SetBool(activeHash, !anim.GetBool(activeHash));
    }

    public void OnActivatorRestart()
    {
        anim.SetBool(activeHash, false);
    }
}
