/*
 * When notified that something ended, re-enables the NPC and its trigger and puts the NPC at the
 * pose of the path's first point. The other notifications do nothing.
 */
using UnityEngine;

public class NPCSetter : MonoBehaviour, INotify {

    public NPC npc;
    public NPCPath path;
    public NPCTrigger trigger;

    public void OnEnd()
    {
        npc.gameObject.SetActive(true);
        trigger.gameObject.SetActive(true);

        npc.transform.position = path.positions[0].t.position;
        npc.transform.rotation = path.positions[0].t.rotation;
    }

    public void OnStart() { }
    public void OnReturn() { }
    public void OnCancel() { }

    public void OnExit() { }
}
