/*
 * Holds a list of plane objects and a connection flag, nothing more.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterRiver : MonoBehaviour
{
    public List<GameObject> planes = new List<GameObject>();
    public bool connection;
}
