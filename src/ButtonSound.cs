/*
 * Plays short UI clicks through one shared ButtonSound. The instance property first looks for one
 * already in the scene; if there is none, it instantiates the "Button Sound" resource prefab and
 * keeps it across scene loads.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {
    public enum Sound
    {
        None = -1,
        Accept, Cancel, Toggle, Confirm
    }

    private static ButtonSound _instance;

    private static ButtonSound instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ButtonSound>();
                if(_instance == null)
                {
                    GameObject go = Instantiate(Resources.Load<GameObject>("Button Sound"));
                    DontDestroyOnLoad(go);
                    _instance = go.GetComponent<ButtonSound>();
                }
            }

            return _instance;
        }
    }

    public AudioSource source;

    public AudioClip[] sound;

    public static void PlayButtonSound(Sound s)
    {
        if (s == Sound.None)
            return;
        if (instance != null)
            instance.source.PlayOneShot(instance.sound[(int)s]);
    }
}
