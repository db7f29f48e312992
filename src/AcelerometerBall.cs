using UnityEngine;

public class AcelerometerBall : MonoBehaviour
{
    public float speed;

    public float repositionHeight = -50;

    private Vector3 initialPosition;
    private new Rigidbody rigidbody;

    void Awake()
    {
        initialPosition = transform.position;
        rigidbody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (!rigidbody)
            return;

        float acceleration = Utiles.GetAccelerationX();

        // Pushes along the camera's right axis, so tilting moves the ball sideways on screen
        // whatever the world orientation.
        rigidbody.AddForce(Camera.main.transform.right * acceleration * speed);
    }

    void Update()
    {
        if (transform.position.y < repositionHeight && rigidbody != null && !rigidbody.isKinematic)
        {
            // A kinematic body ignores gravity and forces, so the fallen ball is held until
            // Reposition restores it at its start position a second later; the held ball queues
            // no further Reposition.
            rigidbody.isKinematic = true;

            Invoke("Reposition", 1f);
        }
    }

    void Reposition()
    {
        transform.position = initialPosition;
        rigidbody.isKinematic = false;
    }
}
