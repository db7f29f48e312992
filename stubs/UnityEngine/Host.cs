// The host's part of the Unity stand-in: the scene's objects and the frame loop that calls the
// scripts' messages as the engine would. Frame(seconds) runs one frame; Prefab(name) makes a
// GameObject outside the scene; Reset() empties the scene and the engine's state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public int frame;
            public Coroutine handle;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        public static GameObject Prefab(string name) => new GameObject(name, true);

        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            Resources.loaded.Clear();
            PlayerPrefs.DeleteAll();
            Time.frameCount = 0;
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = fixedTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Input.acceleration = Vector3.zero;
            Input.mouseButtonUp = -1;
            Application.isMobilePlatform = Application.isEditor = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            SceneManagement.SceneManager.active = "";
        }

        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            // The frame time is used as given, with no Time.maximumDeltaTime cap as in Unity, so a
            // long frame here runs every fixed step it owes.
            float dt = Time.deltaTime = seconds * Time.timeScale;
            Time.time += dt;

            foreach (var b in Live<MonoBehaviour>())
                if (!b.started && b.enabled)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e)
                        StartCoroutine(b, e);
                }

            for (fixedTime += dt; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Message("FixedUpdate");
                foreach (var body in Live<Rigidbody>())
                    body.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;

            Message("Update");
            foreach (var i in invokes.FindAll(i => i.due <= Time.time))
            {
                invokes.Remove(i);
                if (i.owner)
                    Call(i.owner, i.method);
            }
            Resume(r => !(r.wait is WaitForEndOfFrame) && r.frame < Time.frameCount && (!(r.wait is Coroutine c) || c.done));
            foreach (var anim in Live<Animator>())
                if (anim.enabled)
                    anim.Advance(dt);
            Message("LateUpdate");
            // Sent once a frame to each enabled renderer's behaviours, with no camera or
            // visibility test, where Unity sends it for each camera that sees the object.
            foreach (var rend in Live<Renderer>())
                if (rend.enabled)
                    foreach (var b in rend.GetComponents<MonoBehaviour>())
                        if (b.enabled)
                            Call(b, "OnWillRenderObject");
            foreach (var source in Live<AudioSource>())
                source.Advance(seconds);
            Resume(r => r.wait is WaitForEndOfFrame);
            Input.mouseButtonUp = -1;
        }

        internal static IEnumerable<T> Live<T>()
        {
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is T t && !c.destroyed)
                            yield return t;
        }

        static void Message(string name)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.enabled && b.started)
                    Call(b, name);
        }

        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null)
                return null;
            var args = m.GetParameters().Length == 0 ? null : new[] { arg };
            // An exception thrown by a script escapes Frame here, unlike Unity, which logs it and
            // goes on with the other scripts.
            return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
                    Awake(b);
            foreach (var child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
                Kill(child.gameObject);
            foreach (var c in go.components.ToArray())
                Kill(c);
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static void Kill(Component c)
        {
            if (c is MonoBehaviour b && b.awoken && !b.destroyed)
                Call(b, "OnDestroy");
            c.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = CopyTree(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                            if (!f.IsInitOnly)
                                f.SetValue(pair.Value, Map(f.GetValue(c), map));
            copy.name = original.name + "(Clone)";
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, active = source.active };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    map[c] = Create(c.GetType(), go);
                }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // Like the engine's serializer, a new component's public arrays and lists start empty.
        internal static Component Create(Type type, GameObject go)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped))
                return mapped;
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy[i] = (Object)Map(copy[i], map);
                return copy;
            }
            return value;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, handle = new Coroutine() };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        internal static void StopCoroutine(Coroutine handle)
        {
            if (handle == null)
                return;
            handle.done = true;
            routines.RemoveAll(r => r.handle == handle);
        }

        static void Resume(Predicate<Routine> due)
        {
            foreach (var r in routines.ToArray())
            {
                if (r.handle.done)
                    continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    StopCoroutine(r.handle);
                else if (due(r))
                    Step(r);
            }
        }

        static void Step(Routine r)
        {
            while (!r.handle.done)
            {
                var top = r.stack.Peek();
                if (!top.MoveNext())
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                        StopCoroutine(r.handle);
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = top.Current;
                r.frame = Time.frameCount;
                return;
            }
        }
    }
}
