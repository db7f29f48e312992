/*
 * Checks NPC walking, triggering, parking and look-at behaviour, and the path's editor and lookup
 * methods, by stepping frames. Most tests share a two-point path whose first point sits at the
 * origin and whose second lies 10 units along x, turned 90 degrees about y, with speed 1 at both
 * keys.
 */
using UnityEngine;
using Xunit;
using Act = NPCPath.PointActivable;
using Anim = NPCPath.PointAnimation;
using Pf = NPCPath.PointFloat;
using Pt = NPCPath.PointTransform;

public class NpcTests : Play
{
    static readonly Vector3 End = new Vector3(10, 0, 0);
    static readonly Quaternion Turn = Quaternion.Euler(0, 90, 0);

    static NPCPath Path(params Act[] acts)
    {
        var p = Add<NPCPath>(false);
        Transform a = Obj().transform, b = Obj().transform;
        a.parent = b.parent = p.transform;
        b.position = End;
        b.rotation = Turn;
        p.positions = new[] { new Pt(0, a), new Pt(1, b) };
        p.speeds = new[] { new Pf(0, 1), new Pf(1, 1) };
        p.activables = acts;
        p.gameObject.SetActive(true);
        return p;
    }

    static NPC Npc()
    {
        var n = Obj().AddComponent<Animator>().gameObject.AddComponent<NPC>();
        n.enabled = false;
        return n;
    }

    static bool In(NPC n, string state) => n.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash(state);

    [Fact]
    public void NpcWalksItsPathWithSpeedAnimationsAndActivationPoints()
    {
        NPC n = Npc(), other = Npc();
        var t = n.transform;
        n.path = Path(new Act(0.4f, other.gameObject));
        n.path.animations = new[] { new Anim(0, "Walk"), new Anim(0.4f, "Run"), new Anim(1, "Stop") };
        // Passing 0.4 enables the other NPC and switches from Walk to Run; at 2.5 s the NPC is
        // between x 4 and 5, and by 5.5 s it sits at the end pose and has disabled itself.
        n.OnActivatorEnter();
        Run(1);
        Assert.True(In(n, "Walk") && !other.enabled);
        Run(1.5f);
        Assert.True(In(n, "Run") && other.enabled && t.position.x > 4 && t.position.x < 5);
        Run(3);
        Assert.True(!n.enabled && t.position == End && t.rotation == Turn);
    }

    [Fact]
    public void NpcTriggerStartsOnceForThePlayerWaitsForTheRunningPathAndIsRearmed()
    {
        var n = Npc();
        var p = Player();
        NPCTrigger Trigger()
        {
            var t = Add<NPCTrigger>();
            t.npc = n;
            t.path = Path();
            t.byPlayer = true;
            return t;
        }
        NPCTrigger first = Trigger(), second = Trigger(), empty = Trigger();
        second.waitForOtherPathToEnd = empty.emptyPath = true;
        empty.onActivateNotify = new[] { first };
        Enter(first, Obj());
        Assert.False(n.enabled);
        Enter(first, p);
        Enter(second, p);
        // second waits while first's path runs and stays enabled; within 5.2 s that path ends,
        // second starts the NPC on its own path and disables itself.
        Assert.True(n.path == first.path && second.enabled);
        Run(5.2f);
        Assert.True(n.enabled && n.path == second.path && !second.enabled);
        Run(5.2f);
        // After its path, first ignores the player until empty, whose path is empty, notifies it,
        // or until canReactivate is set.
        Enter(first, p);
        Assert.False(n.enabled);
        Enter(empty, p);
        Enter(first, p);
        Assert.True(n.enabled && n.path == first.path);
        Run(5.2f);
        first.canReactivate = true;
        Enter(first, p);
        Assert.True(n.enabled);
    }

    [Fact]
    public void NpcSetterParksTheNpcAtThePathStartWhenTheMoverArrives()
    {
        var s = Add<ObjectMover>().gameObject.AddComponent<NPCSetter>();
        var n = (s.npc = Npc()).gameObject;
        n.SetActive(false);
        n.transform.position = End;
        s.trigger = Add<NPCTrigger>(false);
        s.path = Path();
        s.path.positions[0].t.rotation = Turn;
        s.GetComponent<ObjectMover>().OnActivatorEnter();
        // The mover arrives between the 0.5 s and 1.1 s checks; only then is the NPC shown, moved
        // to the path start with the first point's rotation, and the trigger activated.
        Run(0.5f);
        Assert.False(n.activeSelf);
        Run(0.6f);
        Assert.True(n.activeSelf && s.trigger.gameObject.activeSelf && n.transform.position == Vector3.zero && n.transform.rotation == Turn);
    }

    [Fact]
    public void NpcIKLooksAtThePlayerWhileIdleAndTurnsOnlyAboutY()
    {
        var p = Obj().AddComponent<Rigidbody>().gameObject.AddComponent<Animator>().gameObject.AddComponent<PlayerDot>().transform;
        p.position = new Vector3(10, 5, 0);
        var n = Npc();
        var ik = n.gameObject.AddComponent<NPCIK>();
        ik.lookAtPlayer = ik.rotateTowardsPlayer = true;
        ik.lookWeight = 0.7f;
        var a = n.GetComponent<Animator>();
        Host.Frame(0.02f);
        Assert.True(a.lookAtWeight == 0.7f && a.lookAtPosition == p.position);
        // The player lies along +x, 90 degrees of yaw away, and one frame turns a fifth of that,
        // 18 degrees; forward.y stays 0 although the player is 5 units higher.
        Assert.Equal(18, n.transform.eulerAngles.y, 2);
        Assert.Equal(0, n.transform.forward.y, 4);
        n.transform.eulerAngles = new Vector3(0, 300, 0);
        Host.Frame(0.02f);
        // From 300 the short way to 90 is +150 across 360, and a fifth of that gives 330.
        Assert.Equal(330, n.transform.eulerAngles.y, 2);
        n.enabled = true;
        Host.Frame(0.02f);
        Assert.Equal(0, a.lookAtWeight);
    }

    [Fact]
    public void NpcPathAddPointButtonInsertsBetweenNeighboursThenRespacesAndRenames()
    {
        var p = Path();
        p.normalizedTime = 0.25f;
        // Slider 0.25 places the new point a quarter of the way to End, at (2.5, 0, 0), as the
        // second child, yet its name reads 0.5, not 0.25.
        Button(p, "AddPointAtSliderPos");
        var added = p.positions[1].t;
        Assert.True(added.position == End / 4 && added.name == "Point 0.5" && p.transform.GetChild(1) == added && added.GetComponent<SphereGizmo>().size == 0.25f);
    }

    [Fact]
    public void NpcPathKeyLookupsAtTheBoundsAndActivationPointsFireOnceUntilReset()
    {
        var s = Add<SwitchSound>();
        s.clip = Clip();
        var p = Path(new Act(0.2f, s.gameObject), new Act(0.3f, s.gameObject));
        p.speeds = new[] { new Pf(0, 1), new Pf(0.5f, 3) };
        p.animations = new[] { new Anim(0, "A"), new Anim(0.5f, "B"), new Anim(1, "C") };
        Assert.Equal(10, p.SpeedAt(0.25f), 4);
        Assert.Equal(25, p.SpeedAt(0.5f));
        // A key does not apply at its own time: 0.5 still gives A and 1 gives B, and past the last
        // key the lookup gives nothing.
        Assert.Equal("A,B,", p.AnimationAt(0.5f) + "," + p.AnimationAt(1) + "," + p.AnimationAt(1.5f));
        var played = s.GetComponent<AudioSource>().played;
        // 0.25 passes only the 0.2 point; 1 then adds the 0.3 point once and a repeat adds none,
        // and after ResetActivables both fire again, so 1 + 1 + 2 = 4 plays.
        p.TryActivate(0.25f);
        Assert.Single(played);
        p.TryActivate(1);
        p.TryActivate(1);
        p.ResetActivables();
        p.TryActivate(1);
        Assert.Equal(4, played.Count);
    }
}
