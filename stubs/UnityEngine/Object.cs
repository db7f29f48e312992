// Stand-in for Unity's Object (UnityEngine): a destroyed object compares equal to null;
// Instantiate deep-copies a GameObject through the Host; Destroy calls OnDestroy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var t = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            if (original is GameObject go)
                return Host.Clone(go, map);
            if (original is Component c)
            {
                Host.Clone(c.gameObject, map);
                return map[c];
            }
            var copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Destruction takes effect at once here, OnDestroy included, while Unity delays it until
        /// the current frame's update has finished.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
                Host.Kill(go);
            else if (o is Component c)
            {
                Host.Kill(c);
                c.gameObject.components.Remove(c);
            }
            else if (o != null)
                o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var t = o is GameObject go ? go.transform : ((Component)o).transform;
            // Here the walk climbs to the root and keeps that, while Unity applies
            // DontDestroyOnLoad only to root objects and warns for any other.
            while (t.parent != null)
                t = t.parent;
            t.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var found in Host.Live<T>())
                return found;
            return null;
        }
    }
}
