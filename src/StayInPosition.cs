using UnityEngine;

public class StayInPosition : MonoBehaviour
{
    public Transform target;
    public Vector3 constrains;

    void LateUpdate()
    {
        Vector3 difference = (target.position - transform.position);
        // Each component of constrains weights that axis of the offset to the target; 0 leaves the
        // axis unchanged, 1 moves onto the target. The move is in world space, as the offset is.
        transform.Translate(Vector3.Scale(difference, constrains), Space.World);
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
