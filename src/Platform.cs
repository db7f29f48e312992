/*
 * Marks a surface; PlayerDot reads its AudioMaterial after landing on it.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public AudioMaterial soundSet;
}
