/*
 * Holds one activated flag and has no behaviour of its own.
 */
using UnityEngine;

public class WallFractured : MonoBehaviour
{
    public bool activated;
}
