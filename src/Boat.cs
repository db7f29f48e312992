/*
 * Moves a boat along its spawner's local x axis each frame and takes height and sideways offset
 * from the spawner's curves. Once the boat is past the spawner's end point and outside the camera,
 * it asks the spawner to remove it. Assigning spawner copies the spawner's settings, and that must
 * happen before the first LateUpdate, which reads it every frame.
 */
using UnityEngine;

public class Boat : MonoBehaviour
{
    public BoatSpawner spawner {
        set {
            // Speed is kept in spawner-local units: boatSpeed 10 at x scale 2 moves 5 local units
            // per second.
            movSpeed = value.boatSpeed / Mathf.Abs(value.transform.localScale.x);
            rotSpeed = value.boatRotationSpeed;
            curveY = value.curveY;
            curveZ = value.curveZ;
            useYCurve = value.useYCurve;
            _spawner = value;
        }
    }

    private BoatSpawner _spawner;

    private float movSpeed, rotSpeed;

    private AnimationCurve curveY, curveZ;
    private bool useYCurve;

    private float askDelay;

    /// <summary>
    /// Boat position in the spawner's local space, where the path runs along +x.
    /// </summary>
    private Vector3 position {
        get {
            return _spawner.transform.InverseTransformPoint(transform.position);
        }
        set {
            transform.position = _spawner.transform.TransformPoint(value);
        }
    }

    void LateUpdate ()
    {
        Vector3 pos = position;
        float mov = movSpeed * Time.deltaTime;
        Vector3 newPos = pos + Vector3.right * mov;

        if (useYCurve)
        {
            newPos.y = curveY.Evaluate(pos.x);
        }

        // The z offset is divided by the z scale so TransformPoint scales it back to the curve's
        // value.
        newPos.z = curveZ.Evaluate(pos.x) / _spawner.transform.localScale.z;

        // Converts the local step back to world distance for MoveTowards, so 5 local units at
        // scale 2 become 10.
        mov *= Mathf.Abs(_spawner.transform.localScale.x);
        newPos = _spawner.transform.TransformPoint(newPos);

        Vector3 movedPos = Vector3.MoveTowards(transform.position, newPos, mov);

        if (!useYCurve)
        {
            newPos.y = movedPos.y = _spawner.GetY(transform);
        }

        if (_spawner.followCurveDirection && mov != 0) {

            Vector3 direction = newPos - transform.position;

            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), rotSpeed * Time.deltaTime);
        }

        transform.position = movedPos;

        TryDespawn();
    }

    void TryDespawn()
    {
        Vector3 pos = position;

        // Past the end point, the frustum check runs at most once a second, as timed by askDelay.
        if (pos.x < _spawner.end.localPosition.x)
            return;

        askDelay -= Time.deltaTime;

        if (askDelay < 0)
        {
            if (_spawner.OutsideCameraFrustum(transform.position))
            {
                _spawner.RemoveBoat(gameObject);
            }

            askDelay = 1;
        }
    }
}
