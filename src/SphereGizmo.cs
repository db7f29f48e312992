/*
 * Draws a sphere of radius size at the object, in the editor only.
 */
using UnityEngine;

public class SphereGizmo : MonoBehaviour
{
    public float size;

    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, size);
    }
}
