using UnityEngine;

// Spawns a boat every spawnTime seconds; each boat reads its route settings from here.
public class BoatSpawner : MonoBehaviour
{
    public float boatSpeed, boatRotationSpeed;
    public AnimationCurve curveY, curveZ;
    public bool useYCurve, followCurveDirection;
    public Transform end;
    public GameObject boat;
    public float spawnTime = 5;

    // The first boat comes at once.
    private float timer;

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer > 0)
            return;

        timer = spawnTime;
        GameObject copy = Instantiate(boat, transform.position, transform.rotation);
        copy.GetComponent<Boat>().spawner = this;
    }

    // Boats keep the spawner's height when the Y curve is off.
    public float GetY(Transform boat)
    {
        return transform.position.y;
    }

    public bool OutsideCameraFrustum(Vector3 point)
    {
        Vector3 p = Camera.main.WorldToViewportPoint(point);
        return p.x < 0 || p.x > 1 || p.y < 0 || p.y > 1 || p.z < 0;
    }

    public void RemoveBoat(GameObject boat)
    {
        Destroy(boat);
    }
}
