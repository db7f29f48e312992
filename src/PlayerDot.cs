using UnityEngine;

public class PlayerDot : MonoBehaviour
{
    public static PlayerDot instance;

    public static class HashPara
    {
        public static readonly int forward = Animator.StringToHash("Forward"), ttg = Animator.StringToHash("ttg");
    }

    // The platform last landed on; null after landing on something that is not one.
    public Platform platform;
    public Rigidbody rig;

    private Animator anim;
    private ParticlesBehaviour particles;
    private IdleBehaviour idle;

    void Awake()
    {
        instance = this;
        rig = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();

        foreach (CustomBehaviour behaviour in anim.GetBehaviours<CustomBehaviour>())
            behaviour.Init(anim);

        particles = anim.GetBehaviour<ParticlesBehaviour>();
        if (particles)
            particles.Init(this, anim);

        idle = anim.GetBehaviour<IdleBehaviour>();
    }

    void Update()
    {
        // Horizontal speed only, so falling does not count as moving forward.
        Vector3 velocity = rig.velocity;
        float forward = Mathf.Sqrt(velocity.x * velocity.x + velocity.z * velocity.z);
        anim.SetFloat(HashPara.forward, forward);

        // Unity does not update a StateMachineBehaviour by itself; a moving player does not idle.
        if (idle && forward > 0)
            idle.RestartIdle();
        else if (idle)
            idle.Update();
    }

    void OnCollisionEnter(Collision c)
    {
        platform = c.gameObject.GetComponent<Platform>();
        if (particles)
            particles.UpdateLandParticle(platform);
    }
}
