using UnityEngine;

// Waits in unscaled time, so it also ends while Time.timeScale is 0.
public class WaitForFixedSeconds : CustomYieldInstruction
{
    private float endTime;

    public WaitForFixedSeconds(float seconds)
    {
        endTime = Time.unscaledTime + seconds;
    }

    public override bool keepWaiting
    {
        get { return Time.unscaledTime < endTime; }
    }
}
