/*
 * Starts an NPC on this trigger's path when a layer 9 object (with byPlayer) or the chosen
 * collider (with byCollider) enters, or when the editor button is pressed. If the NPC is still on
 * another path, waitForOtherPathToEnd enables LateUpdate, which retries once the NPC stops.
 * Starting clears the activated flag of the listed triggers so they can fire again.
 */
using UnityEngine;

public class NPCTrigger : MonoBehaviour
{
    public NPCPath path;
    public NPC npc;

    public bool canReactivate;
    public NPCTrigger[] onActivateNotify;

    public bool byPlayer = false;
    public bool byCollider;
    public Collider col;

    public bool emptyPath;
    public bool waitForOtherPathToEnd;

    private bool activated = false;

    void OnTriggerEnter(Collider c)
    {
        if ((byPlayer && c.gameObject.layer == 9) || (byCollider && c.Equals(col)))
        {
            ActivatePath();
        }
    }

    [EditorButton]
    void ActivatePath()
    {
        if (emptyPath)
        {
            foreach (var notif in onActivateNotify)
            {
                notif.activated = false;
            }
            return;
        }
        if (npc.enabled == true)
        {
            if (waitForOtherPathToEnd)
                enabled = true;
            return;
        }
        // Without canReactivate the trigger starts the path only once.
        if (!canReactivate && activated)
            return;

        activated = true;

        npc.path = path;
        npc.OnActivatorEnter();

        foreach (var notif in onActivateNotify)
        {
            notif.activated = false;
        }
    }

    void Awake()
    {
        enabled = false;
    }

    void LateUpdate()
    {
        if (!npc.enabled)
        {
            ActivatePath();
            enabled = false;
        }
    }
}
