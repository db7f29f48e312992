using UnityEngine;
using System.Collections.Generic;

// A kill volume: the player (layer 9) entering it is put back at respawnPoint.
public class Respawn : MonoBehaviour
{
    private static List<IRespawn> preRespawnList = new List<IRespawn>(), respawnList = new List<IRespawn>();

    public Transform respawnPoint;

    // Reset before the player is moved.
    public static void AddToPreRespawnList(IRespawn r)
    {
        preRespawnList.Add(r);
    }

    // Reset after the player is moved.
    public static void AddToRespawnList(IRespawn r)
    {
        respawnList.Add(r);
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == 9)
        {
            ReInit(preRespawnList);
            c.transform.position = respawnPoint.position;
            ReInit(respawnList);
        }
    }

    static void ReInit(List<IRespawn> list)
    {
        // The lists are static and outlive scenes, so entries whose component was destroyed are
        // dropped first.
        list.RemoveAll(r => !(r as Object));
        for (int i = 0; i < list.Count; i++)
            list[i].ReInit();
    }
}
