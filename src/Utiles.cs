using UnityEngine;
using UnityEngine.SceneManagement;

public static class Utiles
{
    public static void ApplySoundMods(AudioSource source)
    {
        foreach (ISoundModifier modifier in source.gameObject.GetComponents<ISoundModifier>())
            modifier.ApplyModifications();
    }

    public static float GetAccelerationX()
    {
        return Input.acceleration.x;
    }

    // The digits of the active scene's name: "Level4" gives 4, a name without digits gives 0.
    public static int GetLevelNum()
    {
        int num = 0;
        foreach (char c in SceneManager.GetActiveScene().name)
        {
            if (c >= '0' && c <= '9')
                num = num * 10 + (c - '0');
        }
        return num;
    }
}
