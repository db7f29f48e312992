/*
 * Tests for world behaviour components, built on the Play base class. Each test assembles objects,
 * advances time with Step or Run, and checks positions, enabled flags, physics state, animator
 * states or material colors. Cam adds a camera tagged MainCamera for components that look up the
 * main camera, and V shortens vector literals, with y and z defaulting to zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : Play
{
    static Vector3 V(float x, float y = 0, float z = 0) => new Vector3(x, y, z);
    static void Step(float seconds = 0.1f) => Run(seconds, 0.1f);
    static Transform Cam()
    {
        var c = Add<Camera>();
        c.tag = "MainCamera";
        return c.transform;
    }

    [Fact]
    public void BoatsMoveAtWorldSpeedAlongCurveZAndDespawnPastEndOutOfView()
    {
        // The end sits at local x 5 under a spawner scaled by 2, so 10 world units out. At 10
        // units per second the first boat is between 11 and 14 after 1.6 seconds, and its z comes
        // from the constant curve value 4. Half a second adds exactly 5 units, and the next half
        // second destroys it. By 3.2 seconds the three-second spawn timer has placed a new boat
        // near the start.
        Cam().position = V(0, 0, -10);
        var sp = Add<BoatSpawner>();
        sp.transform.localScale = V(2, 1, 2);
        sp.boatSpeed = 10;
        sp.spawnTime = 3;
        sp.curveZ = new AnimationCurve(new Keyframe(0, 4));
        sp.end = Obj("end").transform;
        sp.end.parent = sp.transform;
        sp.end.localPosition = V(5);
        sp.boat = Host.Prefab("Boat");
        sp.boat.AddComponent<Boat>();
        Step();
        var a = Object.FindObjectOfType<Boat>().transform;
        Step(1.5f);
        float x = a.position.x;
        Assert.InRange(x, 11, 14);
        Assert.Equal(4, a.position.z, 3);
        Step(0.5f);
        Assert.Equal(x + 5, a.position.x, 3);
        Step(0.5f);
        Assert.False(a);
        Step(0.7f);
        Assert.InRange(Object.FindObjectOfType<Boat>().transform.position.x, 0, 2);
    }

    [Fact]
    public void BoatAnimationCrashesThenIdlesThreeSecondsLater()
    {
        var c = Add<BoatAnimationController>();
        var a = c.anim = c.gameObject.AddComponent<Animator>();
        c.Animate();
        // Animate must hold Crash until about three seconds: it is still Crash at 2.8 seconds and
        // Idle by 3.2.
        Step(2.8f);
        Assert.Equal(Animator.StringToHash("Crash"), a.GetCurrentAnimatorStateInfo(0).shortNameHash);
        Step(0.4f);
        Assert.Equal(Animator.StringToHash("Idle"), a.GetCurrentAnimatorStateInfo(0).shortNameHash);
    }

    [Fact]
    public void TubeConectionConnectsWhenPointsLineUpWithHysteresis()
    {
        Cam();
        var t = Add<TubeConection>(false);
        t.fader = Add<AudioSource>().gameObject.AddComponent<SoundFader>();
        t.point1 = Obj("p1").transform;
        t.point1.position = V(1, 0, 5);
        var p = t.point2 = Obj("p2").transform;
        var k = t.killCollider = t.gameObject.AddComponent<Collider>();
        var e = t.particle = Obj("a").AddComponent<ParticleSystem>();
        var c = t.connectedParticle = Obj("b").AddComponent<ParticleSystem>();
        var tube = Obj("tube").AddComponent<Animator>();
        t.tubesAnimations = new[] { tube };
        t.gameObject.SetActive(true);
        // point2 moves along x and each tuple gives the expected state: 5 stays off, 3.9 connects,
        // 5.9 stays connected, 6.1 disconnects and 5 stays off. Connecting therefore needs a
        // closer line-up than staying connected. When connected, only the connected particle
        // emits, and the kill collider and the tube animators are off; apart, each of the four
        // flips.
        foreach (var (x, on) in new[] { (5f, false), (3.9f, true), (5.9f, true), (6.1f, false), (5f, false) })
        {
            p.position = V(x, 0, 10);
            Step();
            Assert.Equal(new[] { !on, on, !on, !on }, new[] { e.emission.enabled, c.emission.enabled, k.enabled, tube.enabled });
        }
    }

    [Fact]
    public void AcelerometerBallIsPushedAlongCameraRightAndPutBackAfterFalling()
    {
        Cam().rotation = Quaternion.Euler(0, 90, 0);
        var ball = Obj("ball", false);
        ball.transform.position = V(1, 2, 3);
        var rig = ball.AddComponent<Rigidbody>();
        ball.AddComponent<AcelerometerBall>().speed = 10;
        ball.SetActive(true);
        // With the camera yawed 90 degrees its right axis is world -z, so an x tilt of 0.5 times
        // speed 10 gives a z velocity of -5. Below y -51 the ball is held kinematic for about a
        // second and is then put back at its start. Moving it to x 9 without falling is left
        // alone.
        Input.acceleration = V(0.5f);
        Run(1);
        Assert.Equal(-5, rig.velocity.z, 1);
        ball.transform.position = V(0, -51);
        Step(0.9f);
        Assert.True(rig.isKinematic);
        Step(0.2f);
        Assert.False(rig.isKinematic);
        Assert.Equal(V(1, 2, 3), ball.transform.position);
        ball.transform.position = V(9);
        Step(0.5f);
        Assert.Equal(9, ball.transform.position.x);
    }

    [Fact]
    public void WakeRigidbodyKeepsBodyAwakeWhilePlayerInside()
    {
        var w = Add<WakeRigidbody>();
        var r = w.rig = Add<Rigidbody>();
        var p = Player();
        r.Sleep();
        // While the player is inside, a step wakes the sleeping body; after the exit it is left
        // asleep.
        Enter(w, p);
        Step();
        Assert.False(r.IsSleeping());
        Exit(w, p);
        r.Sleep();
        Step();
        Assert.True(r.IsSleeping());
    }

    [Fact]
    public void StayInPositionFollowsTargetOnWeightedAxesWhileInside()
    {
        var s = Add<StayInPosition>();
        var t = Obj("t");
        s.target = t.transform;
        s.constrains = V(1);
        s.transform.position = V(5, 2);
        s.transform.rotation = Quaternion.Euler(0, 90, 0);
        t.transform.position = V(1);
        // The exit before any entry leaves the object at (5, 2). constrains weights x only, so
        // inside the trigger the object takes the target's x and keeps its own y of 2, despite its
        // 90 degree yaw.
        Exit(s, t);
        Step();
        Assert.Equal(V(5, 2), s.transform.position);
        Enter(s, t);
        Step();
        Assert.Equal(V(1, 2), s.transform.position);
    }

    [Fact]
    public void MaterialGradientFadesOnEnterAndRespawnRewindsAFadeInProgress()
    {
        var g = Add<MaterialGradient>(false);
        var m = g.mat = new Material { color = Color.black };
        g.start = Color.black;
        g.end = Color.white;
        g.time = 1;
        g.gameObject.SetActive(true);
        var r = Add<Respawn>();
        r.respawnPoint = Obj("rp").transform;
        r.respawnPoint.position = V(7);
        var p = Player();
        // The material keeps its start color until the player enters, and half of a one-second
        // fade gives red 0.5. A respawn, which moves the player to x 7, rewinds a fade in progress
        // to black. After a completed fade the respawn leaves it white.
        Step(0.5f);
        Assert.Equal(Color.black, m.color);
        Enter(g, p);
        Step(0.5f);
        Assert.Equal(0.5f, m.color.r, 3);
        Enter(r, p);
        Assert.Equal(V(7), p.transform.position);
        Step(0.5f);
        Assert.Equal(Color.black, m.color);
        Enter(g, p);
        Step(1.5f);
        Enter(r, p);
        Assert.Equal(Color.white, m.color);
    }

    [Fact]
    public void CameraToTextureRendersIntoTheTextureEachFrame()
    {
        var c = Add<CameraToTexture>();
        c.gameObject.AddComponent<Renderer>();
        c.cam = Add<Camera>();
        c.tex = new RenderTexture();
        // Three 0.1 second steps yield three rendered frames while the camera stays disabled.
        Step(0.3f);
        Assert.Equal(3, c.tex.renderedFrames);
        Assert.False(c.cam.enabled);
    }

    [Fact]
    public void AlphaControllerSetsTriggersOnTheAnimatorFoundByReset()
    {
        var a = Add<AlphaController>();
        var anim = a.gameObject.AddComponent<Animator>();
        Button(a, "Reset");
        // Reset finds the Animator added after the component; AlphaOne sets the one flag and
        // leaves the zero flag false.
        a.AlphaOne();
        Assert.True(anim.GetBool(AlphaController.oneHash));
        Assert.False(anim.GetBool(AlphaController.zeroHash));
        a.AlphaZero();
        Assert.True(anim.GetBool(AlphaController.zeroHash));
    }

    /// <summary>
    /// Builds one deathPosition event line for the given level, with the position wrapped in
    /// parentheses.
    /// </summary>
    static string Death(string level, string pos) => "{\"name\":\"deathPosition\",\"custom_params\":{\"level\":\"" + level + "\",\"position\":\"(" + pos + ")\"}}";

    [Fact]
    public void HeatmapperMarksThisLevelsDeathsPerCellAndSkipsOtherLines()
    {
        // German culture makes the comma the decimal separator, so 23.7 must still be read as
        // twenty-three point seven.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        SceneManager.LoadScene("Level4");
        var h = Add<Heatmapper>();
        h.rawData = new TextAsset(string.Join("\n", Death("4", "23.7, 0, 0"), "", "not json", "{\"name\":\"levelStart\"}", Death("5", "1, 1, 1"), Death("14", "1, 1, 1"), Death("4", "18, 0, 1"), Death("4", "0, 0, -31")));
        h.heatObject = Host.Prefab("Point");
        var rp = h.heatObject.AddComponent<RenderPoint>();
        rp.rend = h.heatObject.AddComponent<Renderer>();
        h.hot = Color.white;
        h.percentage = 1;
        Step();
        // Only the three level 4 deaths count. The blank, non-JSON, levelStart, level 5 and level
        // 14 lines are skipped. Positions snap to the nearest multiple of 10: 23.7 and 18 share
        // cell 20, while -31 becomes -30 and z 1 becomes 0. Each cell's red is its count over all
        // deaths: 2/3 for the first cell and 1/3 for the second.
        Assert.Equal(3, h.deaths);
        Assert.Equal(2, h.transform.childCount);
        var a = h.transform.GetChild(0).GetComponent<RenderPoint>();
        var b = h.transform.GetChild(1).GetComponent<RenderPoint>();
        Assert.Equal(V(20), a.transform.position);
        Assert.Equal(V(0, 0, -30), b.transform.position);
        Assert.Equal(2, a.count);
        Assert.Equal(2 / 3f, a.rend.material.color.r, 3);
        Assert.Equal(1 / 3f, b.rend.material.color.r, 3);
    }
}
