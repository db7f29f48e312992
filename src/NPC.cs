/*
 * Moves a character along an NPCPath by advancing a 0 to 1 position each frame. It eases the
 * transform toward the path's pose, cross-fades to the span's animation and fires activables it
 * passes. On reaching 1 it snaps to the final pose and disables itself, and also its object if
 * disableAfterComplete is set.
 */
using UnityEngine;

public class NPC : MonoBehaviour, IActivable
{
    public NPCPath path;

    [Range(0.0f, 1.0f)]
    public float pathPos;

    public bool disableAfterComplete;
    public bool resetRotOnStart = true;

    private Animator anim;

    private string lastAnim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (path != null)
        {
            // The value from SpeedAt divides the step, so it acts as a duration for the whole
            // path: with the defaults, 5 × 5 = 25 seconds from 0 to 1.
            pathPos += Time.deltaTime / path.SpeedAt(pathPos);
            pathPos = Mathf.Clamp01(pathPos);

            var position = path.PositionAt(pathPos);
            var rotation = path.RotationAt(pathPos);

            transform.position = Vector3.Lerp(transform.position, path.PositionAt(pathPos), 0.2f);
            transform.rotation = Quaternion.Lerp(transform.rotation, path.RotationAt(pathPos), 0.2f);

            string currentAnim = path.AnimationAt(pathPos);
            if (!string.IsNullOrEmpty(currentAnim) && !currentAnim.Equals(lastAnim))
            {
                anim.CrossFade(currentAnim, 0.2f);
                lastAnim = currentAnim;
            }

            path.TryActivate(pathPos);

            if (pathPos >= 1.0f)
            {
                transform.position = position;
                transform.rotation = rotation;

                if (disableAfterComplete)
                    gameObject.SetActive(false);

                enabled = false;
            }
        }
    }

    /// <summary>
    /// Restarts at 0, places the NPC at the start pose without easing, and clears the path's fired
    /// keys so they fire again.
    /// </summary>
    [EditorButton]
    public void OnActivatorEnter()
    {
        gameObject.SetActive(true);
        pathPos = 0.0f;
        enabled = true;

        if (path != null)
        {
            transform.position = path.PositionAt(pathPos);
            if (resetRotOnStart)
                transform.rotation = path.RotationAt(pathPos);

            string currentAnim = path.AnimationAt(pathPos);
            if (!string.IsNullOrEmpty(currentAnim) && !currentAnim.Equals(lastAnim))
            {
                anim.CrossFade(currentAnim, 0.2f);
                lastAnim = currentAnim;
            }

            path.ResetActivables();
        }
    }

    public void OnActivatorRestart()
    {

    }
}
