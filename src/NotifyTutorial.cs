/*
 * Shows a tutorial canvas at most once per saved key. tutorial picks its PlayerPrefs key by enum
 * index. OnActivatorEnter calls the canvas only if that key is absent. The canvas is then called
 * again, either after showTime seconds or after time is slowed to a stop and a left mouse release
 * arrives, and the key is saved so CanShow and later entries skip it.
 */
using UnityEngine;
using System.Collections;

public class NotifyTutorial : MonoBehaviour, IActivable {

    public enum TutorialKey
    {
        fall4, wall5, tetris5, climb6, Boat10
    }

    /// <summary>
    /// Must stay in the same order as TutorialKey, because both are read by the enum's integer
    /// value.
    /// </summary>
    private static string[] keys = new string[]
    {"4_Fall", "5_Wall", "5_PerspectiveTetris", "6_Climb", "10_Boat"};
    
    public static void ResetTutorialKeys()
    {
        for (int i = 0; i < keys.Length; i++)
        {
            PlayerPrefs.DeleteKey(keys[i]);
        }
    }

    [EditorButton]
    void ResetKeys()
    {
        ResetTutorialKeys();
    }

    public TutorialKey tutorial;

    public bool stopTime;

    public float showTime;

    public AnimableObject canvas;

	private string key;

	void Awake()
	{
		key = keys[(int)tutorial];
	}

    public void OnActivatorEnter()
    {
		if (!PlayerPrefs.HasKey(key))
        {
            canvas.OnActivatorEnter();
            if (stopTime)
                StartCoroutine(StopAndInput());
            else
                StartCoroutine(WaitAndHide());
        }
    }

    IEnumerator StopAndInput()
    {
        float prevScale = Time.timeScale;
        float prevFixed = Time.fixedDeltaTime;
        float delta = 0;
        while(delta < 1)
        {
            // Steps by unscaled time, so the slowdown lasts about one real second even as
            // timeScale falls to 0. fixedDeltaTime shrinks with it, down to 0.0001.
            delta = Mathf.Clamp01(delta + Time.unscaledDeltaTime);
            Time.timeScale = Mathf.Lerp(prevScale, 0, delta);
            Time.fixedDeltaTime = Mathf.Lerp(prevFixed, 0.0001f, delta);
            yield return null;
        }

        while(!Input.GetMouseButtonUp(0))
            yield return null;

        yield return new WaitForFixedSeconds(1);

        // Runs the same one-second ramp backwards, restoring the timeScale and fixedDeltaTime
        // saved before the pause.
        while (delta > 0)
        {
            delta = Mathf.Clamp01(delta - Time.unscaledDeltaTime);
            Time.timeScale = Mathf.Lerp(prevScale, 0, delta);
            Time.fixedDeltaTime = Mathf.Lerp(prevFixed, 0.0001f, delta);
            yield return null;
        }
        canvas.OnActivatorEnter();

		// Only the key's presence is checked, so the stored string value does not matter.
		PlayerPrefs.SetString(key, "false");
    }

    IEnumerator WaitAndHide()
    {
        yield return new WaitForFixedSeconds(showTime);
        canvas.OnActivatorEnter();

		PlayerPrefs.SetString(key, "false");
    }

    public void OnActivatorRestart() { }

    public static bool CanShow(TutorialKey key)
    {
		return !PlayerPrefs.HasKey(keys[(int)key]);
    }
}
