// Stand-in for Unity's physics types (UnityEngine): no solver and no contacts. A Rigidbody moves
// by its velocity, gravity and added forces on each fixed step unless kinematic or asleep; the
// host sends the trigger and collision messages that contacts would.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
        Vector3 force;
        bool sleeping;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 f)
        {
            force += f;
            sleeping = false;
        }

        public void WakeUp() => sleeping = false;
        public void Sleep() => sleeping = true;
        public bool IsSleeping() => sleeping;

        internal void Step(float dt)
        {
            if (!isKinematic && !sleeping)
            {
                velocity += ((useGravity ? gravity : Vector3.zero) + force) * dt;
                position += velocity * dt;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}
