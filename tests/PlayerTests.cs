/*
 * Checks the player's animator behaviours and IK scripts on a Player object that carries a
 * Rigidbody, an Animator, PlayerDot and the two FinalIK components. Time moves in 0.1 s frames, so
 * Step() is one frame, and rigidbody velocity and animator state are set by hand to steer the
 * behaviours.
 */
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    static T Make<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();
    static void Step(float seconds = 0.1f) => Run(seconds, 0.1f);
    static GameObject Ps() => Host.Prefab("ps").AddComponent<ParticleSystem>().gameObject;
    static Animator Dot(params StateMachineBehaviour[] b)
    {
        var p = Obj("Player");
        p.AddComponent<Rigidbody>();
        var a = p.AddComponent<Animator>();
        a.behaviours = b;
        p.AddComponent<PlayerDot>();
        p.AddComponent<FullBodyBipedIK>();
        p.AddComponent<LookAtIK>();
        return a;
    }

    [Fact]
    public void ParticlesBehaviourEmitsLandMoveAndSlideParticles()
    {
        var pb = Make<ParticlesBehaviour>();
        pb.slideDelay = 0.25f;
        var anim = Dot(pb);
        var set = Make<AudioMaterial>();
        set.MoveParticle = Ps();
        set.LandParticle = Ps();
        set.SlideParticle = Ps();
        var plat = Obj("plat");
        plat.AddComponent<Platform>().soundSet = set;
        // Landing on a platform whose sound set holds the particle prefabs puts a land burst of 15
        // under RuntimeObjectHolder.
        anim.SendMessage("OnCollisionEnter", new Collision { gameObject = plat });
        var held = RuntimeObjectHolder.instance;
        Assert.Equal(15, held.GetChild(0).GetComponent<ParticleSystem>().particleCount);
        anim.Play("Grounded");
        var move = anim.transform.GetChild(0).GetComponent<ParticleSystem>();
        var rig = anim.GetComponent<Rigidbody>();
        // While Grounded, a horizontal velocity of (0.3, 0, 0.6) makes the move particles, a child
        // of the player, play and emit; a downward y of -5 then turns their emission off.
        rig.velocity = new Vector3(0.3f, 0, 0.6f);
        Step(0.2f);
        Assert.True(move.isPlaying && move.emission.enabled);
        rig.velocity = new Vector3(0.4f, -5, 0);
        Step(0.2f);
        Assert.False(move.emission.enabled);
        anim.Play("Slide");
        Assert.False(move.isPlaying);
        // Sliding stops the move particles and starts a slide burst of 5; 0.5 s at a slideDelay of
        // 0.25 matches the 2 more that follow.
        var slide = held.GetChild(2).GetComponent<ParticleSystem>();
        Assert.Equal(5, slide.particleCount);
        Step(0.5f);
        Assert.Equal(7, slide.particleCount);
    }

    [Fact]
    public void IdleBehaviourNeverRepeatsAndRollsAgainAfterWaiting()
    {
        var idle = Make<IdleBehaviour>();
        idle.numberOfStates = 2;
        idle.waitForIdle = 1;
        var anim = Dot(idle);
        int h = Animator.StringToHash("IdleInt");
        // With two states the roll is 1 or 2, and 3 - first is the other one: a repeated enter
        // keeps the value, exit clears it to 0, and the next enter picks the other.
        idle.OnStateMachineEnter(anim, 0);
        int first = anim.GetInteger(h);
        idle.OnStateMachineEnter(anim, 0);
        Assert.Equal(first, anim.GetInteger(h));
        idle.OnStateMachineExit(anim, 0);
        Assert.Equal(0, anim.GetInteger(h));
        idle.OnStateMachineEnter(anim, 0);
        Assert.Equal(3 - first, anim.GetInteger(h));
        idle.OnStateMachineExit(anim, 0);
        // After exit the state rolls again only once idle for more than waitForIdle, 1 s: 0.8 s is
        // too soon, 1.2 s is not.
        Step(0.8f);
        Assert.Equal(0, anim.GetInteger(h));
        Step(0.4f);
        Assert.Equal(first, anim.GetInteger(h));
        var rig = anim.GetComponent<Rigidbody>();
        rig.velocity = new Vector3(3, 0, 0);
        // At a rigidbody speed of 3 it reads 0 after 6 s, and 1.2 s after coming to rest it rolls
        // the other value.
        Step(6);
        Assert.Equal(0, anim.GetInteger(h));
        rig.velocity = Vector3.zero;
        Step(1.2f);
        Assert.Equal(3 - first, anim.GetInteger(h));
    }

    [Fact]
    public void TransitionToGroundHoldsTtgOnlyWhileInsideCustomState()
    {
        var ttg = Make<TransitionToGround>();
        var cs = ttg.custom = Make<CustomState>();
        var anim = Add<Animator>();
        anim.behaviours = new StateMachineBehaviour[] { ttg };
        anim.transitionUserNameHash = PlayerDot.HashPara.ttg;
        // A cross-fade tagged with the ttg hash sets the flag; inside the custom state it holds
        // past the 0.3 s fade, and it reads false one step after exit.
        anim.CrossFade("Land", 0.3f);
        Step();
        Assert.True(ttg.ttg);
        cs.OnStateMachineEnter(anim, 0);
        Step(0.4f);
        Assert.True(ttg.ttg);
        cs.OnStateMachineExit(anim, 0);
        Step();
        Assert.False(ttg.ttg);
        anim.transitionUserNameHash = 1;
        anim.CrossFade("Land", 0.3f);
        Step();
        Assert.False(ttg.ttg);
    }

    [Fact]
    public void PlayerIKSetsUpSolversAndDrivesIKGoalsWhileActivated()
    {
        var head = Obj("Head").transform;
        head.parent = Obj("Armature").transform;
        // LookAtIK's head is expected to be this Head, found under Armature under the
        // ModelSelectorSystem object.
        head.parent.parent = Add<ModelSelectorSystem>().transform;
        var anim = Dot();
        var ik = anim.gameObject.AddComponent<PlayerIK>();
        var hand = ik.leftHand = Obj("hand").transform;
        hand.position = Vector3.one;
        var fb = anim.GetComponent<FullBodyBipedIK>().solver;
        Assert.Equal(0, fb.iterations);
        Assert.Equal(1, fb.headMapping.maintainRotationWeight);
        Assert.Same(head, anim.GetComponent<LookAtIK>().solver.head.transform);
        Step();
        Assert.Equal(Vector3.one, anim.GetIKPosition(AvatarIKGoal.LeftHand));
        // Before activation the left-hand goal follows the hand; after OnActivatorEnter, moving
        // the hand to zero leaves the goal at one.
        ik.OnActivatorEnter();
        hand.position = Vector3.zero;
        Step();
        Assert.Equal(Vector3.one, anim.GetIKPosition(AvatarIKGoal.LeftHand));
    }

    [Fact]
    public void NotifyIKControllerRampsWeightsWithTheMoverAndClearsOnExit()
    {
        var anim = Dot();
        var m = Add<ObjectMover>();
        var n = m.gameObject.AddComponent<NotifyIKController>();
        var t = n.lookAtTarget = Obj("t").transform;
        n.effectors = new[] { new MyIKEffector { effectorType = FullBodyBipedEffector.LeftHand, target = t, positionWeight = 1 } };
        n.useTime = n.headEffector = true;
        n.timeWeight = n.lookWeight = 1;
        Step();
        m.OnActivatorEnter();
        // Half a second after the mover starts, the effector has the target and both weights are
        // halfway to their 1.
        Step(0.5f);
        var e = anim.GetComponent<FullBodyBipedIK>().solver.GetEffector(FullBodyBipedEffector.LeftHand);
        var look = anim.GetComponent<LookAtIK>().solver;
        Assert.Same(t, e.target);
        Assert.Equal(0.5f, e.positionWeight, 3);
        Assert.Equal(0.5f, look.IKPositionWeight, 3);
        m.OnActivatorRestart();
        // After a restart and 1.1 s the target is cleared, both weights are 0 and the controller
        // has disabled itself.
        Step(1.1f);
        Assert.Null(e.target);
        Assert.Equal(0, e.positionWeight + look.IKPositionWeight);
        Assert.False(n.enabled);
    }
}
