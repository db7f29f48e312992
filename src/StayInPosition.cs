using UnityEngine;

public class StayInPosition : MonoBehaviour
{
    public Transform target;
    public Vector3 constrains;

    void LateUpdate()
    {
        Vector3 difference = (transform.position - target.position);
        // Each component of constrains weights that axis of the offset; 0 leaves the axis
        // unchanged. Translate applies the move in local space.
        transform.Translate(Vector3.Scale(difference, constrains));
    }

    void OnTriggerEnter(Collider c)
    {
        // Only LateUpdate is switched on and off here; trigger messages still arrive while this
        // component is disabled.
        if (c.gameObject.transform.Equals(target))
            enabled = true;
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.transform.Equals(target))
            enabled = false;
    }
}
