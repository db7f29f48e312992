// Shared setup for the tests: a fresh scene for each test and the host's usual moves.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Host.Reset();
        Random.InitState(1);
    }

    // A new object; inactive ones get Awake when SetActive(true) is called after setup.
    protected static GameObject Obj(string name = "o", bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    protected static T Add<T>(bool active = true) where T : Component => Obj(typeof(T).Name, active).AddComponent<T>();

    protected static GameObject Player()
    {
        var p = Obj("Player");
        p.layer = 9;
        p.AddComponent<Collider>();
        return p;
    }

    protected static void Enter(Component volume, GameObject who) => volume.SendMessage("OnTriggerEnter", who.GetComponent<Collider>() ?? who.AddComponent<Collider>());
    protected static void Exit(Component volume, GameObject who) => volume.SendMessage("OnTriggerExit", who.GetComponent<Collider>() ?? who.AddComponent<Collider>());

    protected static void Run(float seconds, float frame = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += frame)
            Host.Frame(frame);
    }

    protected static AudioClip Clip(string name = "clip", float length = 1) => new AudioClip { name = name, length = length };
    protected static string Played(AudioSource s) => string.Join(",", s.played.Select(c => c.name));

    // What the editor's button or context menu does: calls the method by name.
    protected static void Button(object target, string method) =>
        target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(target, null);
}
