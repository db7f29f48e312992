// The start: plays the host's part for one small level built from the game's classes. It runs
// frames, sends the trigger and collision messages that physics would, and prints what happens.
using System;
using UnityEngine;

static class Program
{
    /// <summary>
    /// The active state is set first, so objects made with false get their components and fields
    /// before they are switched on.
    /// </summary>
    static GameObject Make(string name, float x, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.position = new Vector3(x, 0, 0);
        return go;
    }

    /// <summary>
    /// Each clip lasts 0.3 s, so the Audio stub reports its source as playing for that long after a
    /// non-looping play.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.3f };

    static GameObject ParticlePrefab(string name)
    {
        var prefab = Host.Prefab(name);
        prefab.AddComponent<ParticleSystem>();
        return prefab;
    }

    static int Main()
    {
        // Tagged MainCamera so that Camera.main, which BoatSpawner uses, finds this camera.
        Make("Main Camera", 0).AddComponent<Camera>().tag = "MainCamera";
        var sounds = ScriptableObject.CreateInstance<AudioMaterial>();
        sounds.WalkSounds = new[] { Clip("Step 1"), Clip("Step 2") };
        sounds.RunSounds = new[] { Clip("Run Step") };
        sounds.MoveParticle = ParticlePrefab("Move Dust");
        sounds.LandParticle = ParticlePrefab("Land Dust");
        // PlayerDot.OnCollisionEnter takes the Platform from whatever it hits, so the ground
        // carries one with the sound set.
        var ground = Make("Ground", 0).AddComponent<Platform>();
        ground.soundSet = sounds;

        var player = Make("Player", -6, false);
        // Layer 9 is the layer that Respawn treats as the player.
        player.layer = 9;
        var playerCollider = player.AddComponent<Collider>();
        var body = player.AddComponent<Rigidbody>();
        body.useGravity = false;
        // With gravity off the player moves only along x. At 3 units a second from x = -6 it
        // crosses the NPC Trigger (-3) after 1 s, Storm Entry (3) after 3 s and Storm Exit (9)
        // after 5 s.
        body.velocity = new Vector3(3, 0, 0);
        var custom = ScriptableObject.CreateInstance<CustomState>();
        var toGround = ScriptableObject.CreateInstance<TransitionToGround>();
        toGround.custom = custom;
        // PlayerDot.Awake picks ParticlesBehaviour and IdleBehaviour out of this list by type, so
        // the list is filled before the player is activated.
        player.AddComponent<Animator>().behaviours = new StateMachineBehaviour[] {
            ScriptableObject.CreateInstance<ParticlesBehaviour>(), ScriptableObject.CreateInstance<IdleBehaviour>(), custom, toGround };
        player.AddComponent<PlayerDot>();
        player.SetActive(true);

        var path = Make("Path", 4, false).AddComponent<NPCPath>();
        var points = new NPCPath.PointTransform[3];
        for (int i = 0; i < 3; i++)
        {
            var t = Make("Point " + i, 4 + i * 2).transform;
            t.parent = path.transform;
            // Points 0, 1 and 2 sit at x = 4, 6 and 8 under the path and are keyed 0, 0.5 and 1.
            points[i] = new NPCPath.PointTransform(i / 2f, t);
        }
        path.positions = points;
        path.animations = new[] { new NPCPath.PointAnimation(0, "Walk"), new NPCPath.PointAnimation(0.5f, "Run"), new NPCPath.PointAnimation(1, "") };
        path.constantSpeed = 0.6f;
        path.gameObject.SetActive(true);

        var npcObject = Make("NPC", 4, false);
        npcObject.AddComponent<Animator>();
        var npc = npcObject.AddComponent<NPC>();
        // The NPC starts disabled. The loop logs it only while npc.enabled is true, and once more
        // on the frame it turns off.
        npc.enabled = false;
        npcObject.AddComponent<NPCSound>().soundsSet = sounds;
        var npcIK = npcObject.AddComponent<NPCIK>();
        npcIK.lookAtPlayer = true;
        npcIK.lookWeight = 1;
        npcObject.SetActive(true);
        var trigger = Make("NPC Trigger", -3).AddComponent<NPCTrigger>();
        trigger.path = path;
        trigger.npc = npc;
        trigger.byPlayer = true;

        var storm = Make("Storm", 6).AddComponent<StormSoundController>();
        storm.GetComponent<AudioSource>().clip = new AudioClip { name = "Storm", length = 10 };
        var entry = Make("Storm Entry", 3);
        entry.AddComponent<StormAreaEntry>().soundController = storm;
        var exit = Make("Storm Exit", 9);
        exit.AddComponent<StormAreaExit>().soundController = storm;

        // Stands in for the physics landing. The next line expects the land particle as the first
        // child of RuntimeObjectHolder.
        player.SendMessage("OnCollisionEnter", new Collision { gameObject = ground.gameObject });
        var land = RuntimeObjectHolder.instance.GetChild(0).GetComponent<ParticleSystem>();
        Console.WriteLine($"player lands on {ground.name}: {land.name} emits {land.particleCount} particles");
        // The stub's Play calls OnStateEnter on every behaviour at once.
        player.GetComponent<Animator>().Play("Grounded");

        var volumes = new[] { trigger.gameObject, entry, exit };
        var npcAnim = npcObject.GetComponent<Animator>();
        var npcSource = npcObject.GetComponent<AudioSource>();
        var stormSource = storm.GetComponent<AudioSource>();
        int heard = 0;
        bool storming = false, walking = false;
        // 360 frames of 1/60 s cover 6 s.
        for (int frame = 1; frame <= 360; frame++)
        {
            float before = player.transform.position.x;
            Host.Frame(1 / 60f);
            // A volume fires when the player's x passes the volume's x between two frames. The
            // player only moves right, so each volume fires once.
            foreach (var volume in volumes)
                if (before < volume.transform.position.x && player.transform.position.x >= volume.transform.position.x)
                {
                    Console.WriteLine($"{Time.time:F2}s player enters {volume.name}");
                    volume.SendMessage("OnTriggerEnter", playerCollider);
                }
            // heard is an index into played, so each clip the NPC's source records is printed
            // exactly once.
            for (; heard < npcSource.played.Count; heard++)
                Console.WriteLine($"{Time.time:F2}s NPC footstep: {npcSource.played[heard].name}");
            if (stormSource.isPlaying != storming)
                Console.WriteLine($"{Time.time:F2}s storm sound {((storming = stormSource.isPlaying) ? "starts" : "stops")}");
            if (npc.enabled || walking)
            {
                var state = npcAnim.GetCurrentAnimatorStateInfo(0).shortNameHash;
                // Prints every 15th frame, a quarter second. The pass after npc.enabled turns
                // false, let in by walking, prints the final position.
                if (frame % 15 == 0 || !npc.enabled)
                    Console.WriteLine($"{Time.time:F2}s NPC at {npcObject.transform.position} playing {(state == Animator.StringToHash("Run") ? "Run" : "Walk")}{(npc.enabled ? "" : ", path done")}");
                walking = npc.enabled;
            }
        }
        Console.WriteLine($"NPC looks at the player at {npcAnim.lookAtPosition} with weight {npcAnim.lookAtWeight}");
        return 0;
    }
}
