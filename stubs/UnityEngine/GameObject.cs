// Stand-in for Unity's GameObject (UnityEngine): components, activation (Awake on first
// activation; deactivation stops its AudioSources), [RequireComponent] and SendMessage, which
// reaches disabled components too.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept, active = true;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is sent here; activation only runs Awake on
        /// behaviours not yet awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (!value)
                StopSounds(this);
            Host.Wake(this);
        }

        // The engine stops the AudioSources of a deactivated hierarchy.
        static void StopSounds(GameObject go)
        {
            foreach (var source in go.GetComponents<AudioSource>())
                source.Stop();
            foreach (var child in go.transform.children)
                StopSounds(child.gameObject);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var needed in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (needed != null && GetComponent(needed) == null)
                        AddComponent(needed);
            var c = Host.Create(type, this);
            if (c is MonoBehaviour b && activeInHierarchy)
                Host.Awake(b);
            return c;
        }

        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed)
                    return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t && !c.destroyed)
                    list.Add(t);
            return list.ToArray();
        }

        /// <summary>
        /// A message that no component handles is dropped silently here, while Unity's default
        /// RequireReceiver option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed)
                    Host.Call(b, methodName, value);
        }
    }
}
