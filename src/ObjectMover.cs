using UnityEngine;

// Moves its object by offset when activated and back when restarted, telling the INotify
// components on the same object.
public class ObjectMover : MonoBehaviour, IActivable
{
    public float moveTime = 1, returnSpeed = 1;
    public Vector3 offset;

    private Vector3 start;
    // 0 at start, 1 at start + offset.
    private float progress;
    // 1 while moving, -1 while returning, 0 when still.
    private int direction;

    void Awake()
    {
        start = transform.localPosition;
    }

    void Update()
    {
        if (direction == 0)
            return;

        float target = direction > 0 ? 1 : 0;
        float time = direction > 0 ? moveTime : moveTime / returnSpeed;
        progress = Mathf.MoveTowards(progress, target, time > 0 ? Time.deltaTime / time : 1);
        transform.localPosition = Vector3.Lerp(start, start + offset, progress);

        if (progress == target)
        {
            direction = 0;
            if (target == 1)
                Notify(n => n.OnEnd());
            else
                Notify(n => n.OnExit());
        }
    }

    public void OnActivatorEnter()
    {
        // Nothing to do when already moving or arrived.
        if (direction > 0 || (direction == 0 && progress == 1))
            return;
        direction = 1;
        Notify(n => n.OnStart());
    }

    public void OnActivatorRestart()
    {
        // Nothing to do when already returning or back.
        if (direction < 0 || (direction == 0 && progress == 0))
            return;
        if (direction > 0)
            Notify(n => n.OnCancel());
        direction = -1;
        Notify(n => n.OnReturn());
    }

    void Notify(System.Action<INotify> message)
    {
        foreach (INotify notify in GetComponents<INotify>())
            message(notify);
    }
}
