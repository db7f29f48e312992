// Plain stand-in for the RootMotion FinalIK library: keeps the values the scripts set and solves nothing.
using System;
using UnityEngine;

namespace RootMotion
{
    public class BipedReferences
    {
        public Transform root, head;

        public bool isFilled => head != null;

        public struct AutoDetectParams
        {
            public static AutoDetectParams Default => new AutoDetectParams();
        }

        public static bool AutoDetectReferences(ref BipedReferences references, Transform root, AutoDetectParams autoDetectParams)
        {
            if (references == null) references = new BipedReferences();
            references.root = root;
            if (root == null) return false;
            // Only the head is found here, as the first descendant whose name contains "head".
            // FinalIK also detects the pelvis, spine and limbs.
            references.head = FindHead(root);
            return references.isFilled;
        }

        static Transform FindHead(Transform parent)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                var child = parent.GetChild(i);
                if (child.name != null && child.name.IndexOf("head", StringComparison.OrdinalIgnoreCase) >= 0) return child;
                var found = FindHead(child);
                if (found != null) return found;
            }
            return null;
        }
    }
}
