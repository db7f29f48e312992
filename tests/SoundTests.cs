/*
 * Tests for the game's sound components, built on the Play base class. Each test builds objects
 * with Add, Obj and Player, then fires trigger entries and exits or calls component methods
 * directly. It advances time with Run and checks AudioSource state, volume, animator states or
 * mixer snapshots. It can also compare the comma-separated clip names that Played reports for a
 * source. Src and Fader are the shared setup steps, and tests share no fields, so each one starts
 * from its own objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using Xunit;

public class SoundTests : Play
{
    /// <summary>
    /// Reuses an AudioSource already on the object or adds one, so a component that added its own
    /// source does not end up with two. Without a clip argument it assigns the default Clip(),
    /// which the tests later expect to be reported as "clip".
    /// </summary>
    static AudioSource Src(Component c, AudioClip clip = null)
    {
        var s = c.GetComponent<AudioSource>() ?? c.gameObject.AddComponent<AudioSource>();
        s.clip = clip ?? Clip();
        return s;
    }

    /// <summary>
    /// The looping source is added before the SoundFader, and the fader's Reset button is then
    /// invoked. Callers read fader.source afterwards. The defaults give a one-second fade up to a
    /// base volume of 1.
    /// </summary>
    static SoundFader Fader(GameObject go, float time = 1)
    {
        Src(go.transform).loop = true;
        var f = go.AddComponent<SoundFader>();
        Button(f, "Reset");
        f.fadeTime = time;
        f.baseVolume = 1;
        return f;
    }

    [Fact]
    public void StopSoundExitStopsTheSourceWhenThePlayerLeaves()
    {
        var stop = Add<StopSoundExit>();
        stop.source = stop.gameObject.AddComponent<AudioSource>();
        stop.source.clip = Clip();
        stop.source.Play();
        // An exit by a non-player object must leave the clip playing; only the player's exit stops
        // it.
        Exit(stop, Obj("other"));
        Assert.True(stop.source.isPlaying);
        Exit(stop, Player());
        Assert.False(stop.source.isPlaying);
    }

    [Fact]
    public void ConveyorFadesTheSoundInToPointThreeForThePlayer()
    {
        var fade = Add<FadeVolumeController>();
        var s = Src(fade);
        var conveyor = Add<TriggerConveyorFade>();
        conveyor.fadeController = fade;
        // A non-player entry must not start anything. After the player enters, half a second gives
        // 0.15, half of the 0.3 target. After one more second the volume holds at 0.3, and the
        // repeated player entry did not play the clip a second time.
        Enter(conveyor, Obj());
        Assert.False(s.isPlaying);
        Enter(conveyor, Player());
        Run(0.5f);
        Assert.Equal(0.15f, s.volume, 3);
        Enter(conveyor, Player());
        Run(1);
        Assert.Equal(0.3f, s.volume, 3);
        Assert.Equal("clip", Played(s));
    }

    [Fact]
    public void WhirlpoolPlaysTheBoatDeathClipForThePlayer()
    {
        var boat = Add<BoatSound>();
        boat.whirlpoolDeathClip = Clip("death");
        var pool = Add<WhirlpoolDeathSound>();
        pool.soundManager = boat;
        // The other object is ignored; only the player's entry plays the death clip, on the
        // AudioSource of the BoatSound's own object.
        Enter(pool, Obj());
        Enter(pool, Player());
        Assert.Equal("death", Played(boat.GetComponent<AudioSource>()));
    }

    [Fact]
    public void StormStartsOnceOnEntryAndStopsInTheExitVolume()
    {
        var storm = Add<StormSoundController>();
        var s = Src(storm, Clip("storm", 9));
        var entry = Add<StormAreaEntry>();
        var exit = Add<StormAreaExit>();
        entry.soundController = exit.soundController = storm;
        var p = Player();
        // Two entries and an exit through the entry volume must start the storm once and not stop
        // it. The exit volume ignores other objects and stops the storm only for the player. The
        // single "storm" in Played shows the second entry did not replay it.
        Enter(entry, p);
        Enter(entry, p);
        Exit(entry, p);
        Enter(exit, Obj());
        Assert.True(s.isPlaying);
        Enter(exit, p);
        Assert.False(s.isPlaying);
        Assert.Equal("storm", Played(s));
    }

    [Fact]
    public void VaporSoundLoopsUntilStopped()
    {
        var vapor = Add<VaporSound>();
        var s = Src(vapor);
        vapor.PlaySound();
        // Still playing after two seconds, so the vapor sound must loop rather than end with its
        // clip.
        Run(2);
        Assert.True(s.isPlaying);
        vapor.StopSound();
        Assert.False(s.isPlaying);
    }

    [Fact]
    public void SwitchSoundOverlapsActivationsAndRestartStopsThem()
    {
        var sw = Add<SwitchSound>();
        sw.clip = Clip("switch");
        // Each activation plays again without cutting the previous one, so both plays are
        // recorded; restart then stops the source.
        sw.OnActivatorEnter();
        sw.OnActivatorEnter();
        var s = sw.GetComponent<AudioSource>();
        Assert.Equal("switch,switch", Played(s));
        sw.OnActivatorRestart();
        Assert.False(s.isPlaying);
    }

    [Fact]
    public void SpherePlaysOnEachActivationAndIgnoresRestart()
    {
        var sphere = Add<SphereSoundController>();
        var s = Src(sphere);
        // Unlike SwitchSound, restart here must leave the source playing while both activations
        // are recorded.
        sphere.OnActivatorEnter();
        sphere.OnActivatorEnter();
        sphere.OnActivatorRestart();
        Assert.True(s.isPlaying);
        Assert.Equal("clip,clip", Played(s));
    }

    [Fact]
    public void WindSoundPlaysEvenBeforeAwakeAndLoopsUntilStopped()
    {
        // The object starts inactive and PlayWindSound is called before activation. The play
        // request must therefore survive the Awake that runs on SetActive(true), and the sound
        // must loop past two seconds.
        var wind = Add<WindSoundcontroller>(false);
        var s = Src(wind);
        wind.PlayWindSound();
        wind.gameObject.SetActive(true);
        Run(2);
        Assert.True(s.isPlaying);
        wind.StopSound();
        Assert.False(s.isPlaying);
    }

    [Fact]
    public void TetrisCuesCutTheLastSoundAndMovePlaysOncePerPiece()
    {
        var t = Add<TetrisSoundController>();
        t.InsertClip = Clip("insert");
        t.RestartClip = Clip("restart", 9);
        t.MoveClip = Clip("move");
        var s = t.GetComponent<AudioSource>();
        // Insert follows restart, and nothing plays 1.1 seconds later, so the restart clip does
        // not keep sounding after the insert cue. The two moves before StartNewPiece record one
        // "move", and StartNewPiece allows the next one.
        t.PlayRestartSound();
        t.PlayInsertSound();
        Run(1.1f);
        Assert.False(s.isPlaying);
        t.PlayMovementPiece();
        t.PlayMovementPiece();
        t.StartNewPiece();
        t.PlayMovementPiece();
        Assert.Equal("restart,insert,move,move", Played(s));
    }

    [Fact]
    public void WaterCascadeLoopsWhileTheRiverHasPlanes()
    {
        var river = Add<WaterRiver>();
        var go = Obj();
        go.transform.parent = river.transform;
        var s = Src(go.AddComponent<WaterCascadeSound>());
        // With no planes in the parent WaterRiver the cascade stays silent. Adding one starts a
        // loop that still plays after two seconds, and clearing the list stops it within one short
        // step. The single "clip" shows the loop was not restarted on each frame.
        Run(0.1f);
        Assert.False(s.isPlaying);
        river.planes.Add(Obj());
        Run(2);
        Assert.True(s.isPlaying);
        river.planes.Clear();
        Run(0.02f);
        Assert.False(s.isPlaying);
        Assert.Equal("clip", Played(s));
    }

    [Fact]
    public void RiverSoundFollowsTheConnectionAndStopsWithoutRiver()
    {
        var river = Add<WaterRiver>();
        var go = Obj();
        go.transform.parent = river.transform;
        var s = Src(go.AddComponent<WaterRiverSound>());
        // The sound follows the parent river's connection flag within one short step each way.
        // Destroying the WaterRiver component while it is still connected must also stop the
        // sound.
        river.connection = true;
        Run(2);
        Assert.True(s.isPlaying);
        river.connection = false;
        Run(0.02f);
        Assert.False(s.isPlaying);
        river.connection = true;
        Run(0.02f);
        Object.Destroy(river);
        Run(0.02f);
        Assert.False(s.isPlaying);
    }

    [Fact]
    public void WallFracturedSoundPlaysOnceUntilThePlayerRespawns()
    {
        var wall = Add<WallFractured>();
        var go = Obj();
        go.transform.parent = wall.transform;
        var s = Src(go.AddComponent<WallFracturedSound>());
        // Activating the parent wall plays the clip once over two seconds. A player respawn
        // through Respawn re-arms it, and because activated is still true, it plays a second time.
        wall.activated = true;
        Run(2);
        Assert.Equal("clip", Played(s));
        var kill = Add<Respawn>();
        kill.respawnPoint = Obj().transform;
        Enter(kill, Player());
        Run(0.02f);
        Assert.Equal("clip,clip", Played(s));
    }

    [Fact]
    public void StonehengeRestartsSilentAndPlaysTheVolumeStates()
    {
        var go = Obj();
        var anim = go.AddComponent<Animator>();
        var s = Src(anim);
        var bg = go.AddComponent<StonehengeBackgroundManager>();
        // Volume is set to 1 first, so the check shows that PlaySound resets it to 0 and leaves
        // the rise to the IncreasingVolume animator state. MuteSound switches to DownVolume.
        s.volume = 1;
        bg.PlaySound();
        Assert.True(s.isPlaying);
        Assert.Equal(0, s.volume);
        Assert.Equal(Animator.StringToHash("IncreasingVolume"), anim.GetCurrentAnimatorStateInfo(0).shortNameHash);
        bg.MuteSound();
        Assert.Equal(Animator.StringToHash("DownVolume"), anim.GetCurrentAnimatorStateInfo(0).shortNameHash);
    }

    [Fact]
    public void ButtonSoundPlaysTheChosenSoundOnTheSceneInstance()
    {
        var b = Add<ButtonSound>();
        b.source = Src(b);
        b.sound = new[] { Clip("a"), Clip("b"), Clip("c"), Clip("d") };
        // The static call uses the ButtonSound already in the scene. The None request plays
        // nothing, and Confirm selects the fourth clip, "d".
        ButtonSound.PlayButtonSound(ButtonSound.Sound.None);
        ButtonSound.PlayButtonSound(ButtonSound.Sound.Confirm);
        Assert.Equal("d", Played(b.source));
    }

    [Fact]
    public void ButtonSoundLoadsAKeptPrefabWhenTheSceneHasNone()
    {
        // No ButtonSound exists at the first call, so the static method must create one whose
        // clips are reported as Cancel and Accept. Loading Menu must not replace it, because the
        // Cancel play from before the load is still recorded on the same source.
        ButtonSound.PlayButtonSound(ButtonSound.Sound.Cancel);
        SceneManager.LoadScene("Menu");
        ButtonSound.PlayButtonSound(ButtonSound.Sound.Accept);
        Assert.Equal("Cancel,Accept", Played(Object.FindObjectOfType<ButtonSound>().source));
    }

    [Fact]
    public void LoadLevelSoundPlaysItsKeptPrefabSourceOnEachLoad()
    {
        // The source found after loading Level2 holds both plays, so the instance created by the
        // first call survives the scene load.
        LoadLevelSound.Play();
        SceneManager.LoadScene("Level2");
        LoadLevelSound.Play();
        Assert.Equal("LoadLevel,LoadLevel", Played(Object.FindObjectOfType<AudioSource>()));
    }

    [Fact]
    public void RandomSoundTimerPlaysAfterADelayOnceUnlessReArmedAndLoops()
    {
        var t = Add<RandomSoundTimer>(false);
        var s = Src(t);
        t.clips = new[] { Clip("a") };
        t.playOnTriggerEnter = true;
        t.minTime = 1;
        t.maxTime = 2;
        t.gameObject.SetActive(true);
        var p = Player();
        // The delay is drawn between minTime and maxTime, so the other object is ignored, nothing
        // plays at 0.9 seconds, and one play is due by 2.1. Later entries, even after ReInit with
        // respawn off, add no play.
        Enter(t, Obj());
        Enter(t, p);
        Run(0.9f);
        Assert.Equal("", Played(s));
        Run(1.2f);
        Enter(t, p);
        t.ReInit();
        Enter(t, p);
        Run(2.1f);
        Assert.Equal("a", Played(s));
        // With respawn and playOnActivate set, ReInit and then each entry plays at once, giving
        // three plays without advancing time. With reActivate and loop on and maxTime 1, the next
        // 2.5 seconds add two looped plays.
        t.respawn = t.playOnActivate = true;
        t.ReInit();
        Enter(t, p);
        t.reActivate = t.loop = true;
        t.maxTime = 1;
        Enter(t, p);
        Assert.Equal("a,a,a", Played(s));
        Run(2.5f);
        Assert.Equal("a,a,a,a,a", Played(s));
    }

    [Fact]
    public void TubeFadesSoundOutWhileConnectedAndInWhenApart()
    {
        var cam = Obj().AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        var fader = Fader(Obj());
        var s = fader.source;
        fader.iActivable = true;
        var tube = Add<TubeConection>(false);
        tube.fader = fader;
        tube.point1 = tube.transform;
        tube.point2 = Obj().transform;
        tube.point2.position = new Vector3(5, 0, 0);
        tube.particle = Obj().AddComponent<ParticleSystem>();
        tube.connectedParticle = Obj().AddComponent<ParticleSystem>();
        tube.killCollider = Obj().AddComponent<Collider>();
        tube.gameObject.SetActive(true);
        // While the points are 5 apart the fader fades in: half of a one-second fade gives 0.5. At
        // 1 apart they connect and the kill collider is disabled. They stay connected at 3 apart
        // while the sound fades out and stops. Back at 5 apart, with LerpBaseVolume cleared, the
        // collider returns and the volume is expected at 0.8 after the clip is played again.
        Run(0.5f);
        Assert.Equal(0.5f, s.volume, 3);
        tube.point2.position = new Vector3(1, 0, 0);
        Run(0.1f);
        Assert.False(tube.killCollider.enabled);
        tube.point2.position = new Vector3(3, 0, 0);
        Run(0.5f);
        Assert.False(s.isPlaying);
        tube.point2.position = new Vector3(5, 0, 0);
        fader.LerpBaseVolume = 0;
        Run(1.1f);
        Assert.True(tube.killCollider.enabled);
        Assert.Equal(0.8f, s.volume, 3);
        Assert.Equal("clip,clip", Played(s));
    }

    [Fact]
    public void SoundFaderFadesStopsAtSilenceAndDeactivatesWhenDisable()
    {
        var fader = Fader(Obj(), 2);
        var s = fader.source;
        fader.disable = true;
        // Stopping a silent fader that is not playing must not deactivate the object, even with
        // disable set.
        fader.Stop();
        Run(0.2f);
        Assert.True(fader.gameObject.activeSelf);
        // With fadeTime 2 the volume moves 0.5 per second. It reaches 0.5 after one second of Play
        // and 0.25 half a second after Stop. At zero, one more second later, the source stops, the
        // fader disables itself and the object is deactivated.
        fader.Play();
        Run(1);
        Assert.Equal(0.5f, s.volume, 3);
        fader.Stop();
        Run(0.5f);
        Assert.Equal(0.25f, s.volume, 3);
        Run(1);
        Assert.False(s.isPlaying || fader.enabled || fader.gameObject.activeSelf);
        fader.gameObject.SetActive(true);
        // After reactivation with baseVolume 0.5, the object is still active at 1.9 seconds and is
        // deactivated with the source stopped by 2.1, with no Stop call. The third Play after
        // reactivating records a third clip.
        fader.baseVolume = 0.5f;
        fader.Play();
        Run(1.9f);
        Assert.True(fader.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(fader.gameObject.activeSelf || s.isPlaying);
        fader.gameObject.SetActive(true);
        fader.Play();
        Assert.Equal("clip,clip,clip", Played(s));
    }

    [Fact]
    public void SoundVolumeMoverFadesInAlongTheMoveAndOutWhenItEnds()
    {
        var go = Obj();
        var mover = go.AddComponent<ObjectMover>();
        mover.offset = new Vector3(0, 4, 0);
        var f = Fader(go);
        var s = f.source;
        var sv = go.AddComponent<SoundVolumeMover>();
        f.Play();
        Run(1.1f);
        Assert.Equal(1, s.volume);
        f.Stop();
        Run(1.1f);
        // After the first fade in and out, activating the mover gives 0.5 volume at 0.5 seconds.
        // The sound is still playing at 1.1 seconds and stopped by 1.4. With stopAt1 and half the
        // base volume, the restart run leaves the source stopped after 1.1 seconds.
        mover.OnActivatorEnter();
        Run(0.5f);
        Assert.Equal(0.5f, s.volume, 2);
        Run(0.6f);
        Assert.True(s.isPlaying);
        Run(0.3f);
        Assert.False(s.isPlaying);
        sv.stopAt1 = true;
        f.baseVolume = 0.5f;
        mover.OnActivatorRestart();
        Run(1.1f);
        Assert.False(s.isPlaying);
    }

    [Fact]
    public void NPCSoundAlternatesWalkAndRunStepsWhileTheNPCRuns()
    {
        var go = Obj();
        var anim = go.AddComponent<Animator>();
        var npc = go.AddComponent<NPC>();
        var set = ScriptableObject.CreateInstance<AudioMaterial>();
        set.WalkSounds = new[] { Clip("walk") };
        set.RunSounds = new[] { Clip("run") };
        go.AddComponent<NPCSound>().soundsSet = set;
        // One second in Walk and two in Run give walk,run,walk,run. The last second, with the NPC
        // component disabled, adds no further steps.
        anim.Play("Walk");
        Run(1);
        anim.Play("Run");
        Run(2);
        npc.enabled = false;
        Run(1);
        Assert.Equal("walk,run,walk,run", Played(go.GetComponent<AudioSource>()));
    }

    [Fact]
    public void ListenerTrailsItsFormerParentAndSnapsWithinOneUnit()
    {
        var parent = Obj();
        var l = Add<AudioListenerLerp>();
        l.transform.parent = parent.transform;
        Run(0.02f);
        // After the parent jumps to x 10, one 0.02 second step brings the listener only to 2. With
        // the parent at 2.5, within one unit, the listener lands exactly on it.
        parent.transform.position = new Vector3(10, 0, 0);
        Run(0.02f);
        Assert.Equal(2, l.transform.position.x, 3);
        parent.transform.position = new Vector3(2.5f, 0, 0);
        Run(0.02f);
        Assert.Equal(2.5f, l.transform.position.x);
    }

    [Fact]
    public void ModifiersDrawPitchPanAndClipEachPlayPitchMinDiffApart()
    {
        var go = Obj();
        var fader = Fader(go);
        var s = fader.source;
        var pitch = go.AddComponent<RandomPitch>();
        pitch.minPitch = 0.5f;
        pitch.maxPitch = 1.5f;
        pitch.minDiff = 0.4f;
        go.AddComponent<RandomPan>();
        go.AddComponent<RandomClip>().clips = new[] { Clip("a"), Clip("b") };
        // Every Play must draw a pitch at least minDiff 0.4 away from the previous one. Inside the
        // 0.5 to 1.5 range the draws can be at most 1 apart.
        for (int i = 0; i < 8; i++)
        {
            float last = s.pitch;
            fader.Play();
            s.Stop();
            Assert.InRange(System.Math.Abs(s.pitch - last), 0.4f, 1);
        }
        // A minDiff of 2 can't be met inside a range only 1 wide, so ApplyModifications runs on a
        // task and must return within a second instead of drawing forever.
        pitch.minDiff = 2;
        Assert.True(System.Threading.Tasks.Task.Run(pitch.ApplyModifications).Wait(1000));
        Assert.NotEqual(0, s.panStereo);
        Assert.Matches("^[ab](,[ab]){7}$", Played(s));
    }

    [Fact]
    public void SnapshotsTransitionOnAwakeEnterExitAndCall()
    {
        var m = new AudioMixer();
        var calm = new AudioMixerSnapshot { audioMixer = m };
        var storm = new AudioMixerSnapshot { audioMixer = m };
        var go = Obj("area", false);
        var enter = go.AddComponent<TTSOnPlayerEnter>();
        enter.onAwake = true;
        enter.Snapshots = new() { storm };
        enter.OverTime = 2;
        var exit = go.AddComponent<TTSOnPlayerExit>();
        var call = go.AddComponent<TransitionToSnapshots>();
        exit.Snapshots = call.Snapshots = new() { calm };
        // Because onAwake is set, activating the object transitions to storm. changeSnapshots
        // switches back to calm at once. A player entry takes effect only after a step, with
        // OverTime 2 as the transition time. The exit component ignores the other object and
        // returns to calm for the player.
        go.SetActive(true);
        Assert.Same(storm, m.snapshot);
        call.changeSnapshots();
        Assert.Same(calm, m.snapshot);
        var p = Player();
        Enter(enter, p);
        Assert.Same(calm, m.snapshot);
        Run(0.02f);
        Assert.Same(storm, m.snapshot);
        Assert.Equal(2, m.transitionTime);
        Exit(exit, Obj());
        Assert.Same(storm, m.snapshot);
        Exit(exit, p);
        Assert.Same(calm, m.snapshot);
    }
}
