/*
 * Describes a path as keys placed by a 0 to 1 percentage: transforms for position and rotation,
 * speed values, animation names and objects to activate. Queries find the neighbouring pair of
 * keys that brackets a percentage and interpolate between them, and NPC calls them every frame.
 * Activable keys are resolved to their IActivable components in Awake and each fires once until
 * ResetActivables clears it. Editor buttons insert a point at normalizedTime, space percentages
 * evenly and rename the point objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NPCPath : MonoBehaviour
{
    /// <summary>
    /// The bracket searches scan adjacent pairs, so each key array must be in ascending percentage
    /// order.
    /// </summary>
    [Serializable]
    public class Point
    {
        [Range(0.0f, 1.0f)]
        public float percentage;

        public Point(float per)
        {
            percentage = per;
        }
    }

    [Serializable]
    public class PointTransform : Point
    {
        public Transform t;

        public PointTransform(float per, Transform val) : base(per)
        {
            t = val;
        }
    }

    [Serializable]
    public class PointFloat : Point
    {
        public float value;

        public PointFloat(float per, float val) : base(per)
        {
            value = val;
        }
    }

    [Serializable]
    public class PointAnimation : Point
    {
        public string value;

        public PointAnimation(float per, string val) : base(per)
        {
            value = val;
        }
    }

    /// <summary>
    /// activated marks a key that has fired, and activables caches the components that
    /// LoadActivables finds on activable.
    /// </summary>
    [Serializable]
    public class PointActivable : Point
    {
        public GameObject activable;
        public bool activated;
        public IActivable[] activables;

        public PointActivable(float per, GameObject go) : base(per)
        {
            activable = go;
        }
    }

    /// <summary>
    /// Editor slider position, used by AddPointAtSliderPos and drawn as the red gizmo sphere.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float normalizedTime;

    public PointTransform[] positions;
    public PointFloat[] speeds;
    public PointAnimation[] animations;
    public PointActivable[] activables;

    /// <summary>
    /// Fallback used when no speed pair brackets the position; like key values, it is multiplied by
    /// positionsDistance.
    /// </summary>
    public float constantSpeed = 5.0f;

    public float positionsDistance = 5.0f;

    void Awake()
    {
        LoadActivables();
    }

    /// <summary>
    /// Places a new child point between the two positions bracketing normalizedTime and inserts it
    /// after the earlier one. Example: points at 0, 0.5 and 1 with slider 0.25 put it halfway
    /// between the first two at index 1, and respacing then gives 0, 1/3, 2/3 and 1. With no
    /// bracketing pair it is inserted first.
    /// </summary>
    [EditorButton]
    void AddPointAtSliderPos()
    {
        List<PointTransform> points = positions.ToList();

        int prevPoint = -1;

        Transform t = new GameObject().transform;
        t.parent = gameObject.transform;
        SphereGizmo sphere = t.gameObject.AddComponent<SphereGizmo>();
        sphere.size = 0.25f;

        var transformPoint = new PointTransform(normalizedTime, t);

        for (int i = 0; i < points.Count - 1; i++)
        {
            if (points[i].percentage <= normalizedTime && points[i + 1].percentage >= normalizedTime)
            {
                prevPoint = i;

                float distance = points[i + 1].percentage - points[i].percentage;
                float posToMove = normalizedTime - points[i].percentage;
                float quotient = posToMove / distance;
                t.position = Vector3.Lerp(points[i].t.position, points[i + 1].t.position, quotient);
            }
        }

        points.Insert(prevPoint + 1, transformPoint);

        positions = points.ToArray();

        NormalizePercentages();
        RenamePoints();
    }

    /// <summary>
    /// Array order drives sibling order, so the hierarchy lists points in path order.
    /// </summary>
    [EditorButton]
    void RenamePoints()
    {
        foreach (PointTransform point in positions)
        {
            point.t.gameObject.name = "Point " + point.percentage;
            point.t.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Percentages come from index alone: four points get 0, 1/3, 2/3 and 1.
    /// </summary>
    [EditorButton]
    void NormalizePercentages()
    {
        int count = positions.Length;

        for (int i = 0; i < count; i++)
        {
            positions[i].percentage = (float)i / (count - 1);
        }
    }

    /// <summary>
    /// The upper bound is strict, so a position equal to the last key, such as 1.0, falls back to
    /// constantSpeed. Example: keys 0→2 and 0.5→4 at pos 0.25 give 3 × positionsDistance = 15.
    /// </summary>
    public float SpeedAt(float pos)
    {
        for (int i = 0; i < speeds.Length - 1; i++)
        {
            if (speeds[i].percentage <= pos && speeds[i + 1].percentage > pos)
            {
                PointFloat p1 = speeds[i];
                PointFloat p2 = speeds[i + 1];
                float normalizedTime = GetNormalizedTime(p1.percentage, p2.percentage, pos);
                return Mathf.Lerp(p1.value, p2.value, normalizedTime) * positionsDistance;
            }
        }

        return constantSpeed * positionsDistance;
    }

    /// <summary>
    /// Both bounds are inclusive, so 1.0 matches the final pair. A position on an inner key takes
    /// the earlier pair, and the result is that key's point. Outside every pair it returns the
    /// world origin.
    /// </summary>
    public Vector3 PositionAt(float pos)
    {
        for (int i = 0; i < positions.Length - 1; i++)
        {
            if (positions[i].percentage <= pos && positions[i + 1].percentage >= pos)
            {
                PointTransform p1 = positions[i];
                PointTransform p2 = positions[i + 1];
                float normalizedTime = GetNormalizedTime(p1.percentage, p2.percentage, pos);
                return Vector3.Lerp(p1.t.position, p2.t.position, normalizedTime);
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Uses the same bracketing as PositionAt, and returns identity when nothing brackets.
    /// </summary>
    public Quaternion RotationAt(float pos)
    {
        for (int i = 0; i < positions.Length - 1; i++)
        {
            if (positions[i].percentage <= pos && positions[i + 1].percentage >= pos)
            {
                PointTransform p1 = positions[i];
                PointTransform p2 = positions[i + 1];
                float normalizedTime = GetNormalizedTime(p1.percentage, p2.percentage, pos);
                return Quaternion.Lerp(p1.t.rotation, p2.t.rotation, normalizedTime);
            }
        }

        return Quaternion.identity;
    }

    /// <summary>
    /// Steps instead of blending: it returns the earlier key's name, so the last key only closes
    /// the final span. An empty result tells NPC to keep the current animation.
    /// </summary>
    public string AnimationAt(float pos)
    {
        for (int i = 0; i < animations.Length - 1; i++)
        {
            if (animations[i].percentage <= pos && animations[i + 1].percentage >= pos)
            {
                return animations[i].value;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Fires every unfired key at or before pos, so passing several keys in one frame fires all of
    /// them.
    /// </summary>
    public void TryActivate(float pos)
    {
        for (int i = 0; i < activables.Length; i++)
        {
            PointActivable activable = activables[i];
            if (!activable.activated && activable.percentage <= pos)
            {
                foreach (var act in activable.activables)
                {
                    act.OnActivatorEnter();
                }

                activable.activated = true;
            }
        }
    }

    public void ResetActivables()
    {
        foreach (PointActivable activable in activables)
        {
            activable.activated = false;
        }
    }

    /// <summary>
    /// Runs in Awake so TryActivate finds the components already cached.
    /// </summary>
    private void LoadActivables()
    {
        foreach (PointActivable activable in activables)
        {
            activable.activables = activable.activable.GetComponents<IActivable>();
        }
    }

    /// <summary>
    /// The upper bound is strict, so at the last key's percentage t is left unchanged.
    /// </summary>
    public void SetPositionAndRotation(Transform t, float pos)
    {
        for (int i = 0; i < positions.Length - 1; i++)
        {
            if (positions[i].percentage <= pos && positions[i + 1].percentage > pos)
            {
                PointTransform p1 = positions[i];
                PointTransform p2 = positions[i + 1];
                float normalizedTime = GetNormalizedTime(p1.percentage, p2.percentage, pos);
                t.position = Vector3.Lerp(p1.t.position, p2.t.position, normalizedTime);
                t.rotation = Quaternion.Lerp(p1.t.rotation, p2.t.rotation, normalizedTime);
                break;
            }
        }
    }

    /// <summary>
    /// Maps pos into the span: p1 0.2, p2 0.6 and pos 0.3 give 0.1 / 0.4 = 0.25.
    /// </summary>
    private float GetNormalizedTime(float p1, float p2, float pos)
    {
        float distance = p2 - p1;
        float posToMove = pos - p1;
        return posToMove / distance;
    }

    /// <summary>
    /// Draws yellow lines between consecutive points and a red sphere at the interpolated slider
    /// position.
    /// </summary>
    void OnDrawGizmos()
    {
        PointTransform prevPoint = null, nextPoint = null;
        for (int i = 0; i < positions.Length - 1; i++)
        {
            if (positions[i].percentage <= normalizedTime && positions[i + 1].percentage >= normalizedTime)
            {
                prevPoint = positions[i];
                nextPoint = positions[i + 1];
                break;
            }
        }

        if (prevPoint != null && nextPoint != null)
        {
            float distance = nextPoint.percentage - prevPoint.percentage;
            float posToMove = normalizedTime - prevPoint.percentage;
            float quotient = posToMove / distance;

            Gizmos.color = Color.red;
            Gizmos.DrawSphere(Vector3.Lerp(prevPoint.t.position, nextPoint.t.position, quotient), 0.25f);
        }

        Gizmos.color = Color.yellow;

        for (int i = 0; i < positions.Length - 1; i++)
        {
            Gizmos.DrawLine(positions[i].t.position, positions[i + 1].t.position);
        }
    }
}
