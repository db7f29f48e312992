/*
 * Lazily creates one persistent AudioSource from the LoadLevelSoundPrefab resource, then applies
 * sound modifiers and plays it on each call.
 */
using UnityEngine;

public class LoadLevelSound : MonoBehaviour {

    private static AudioSource source;

	public static void Play()
    {
        if(source == null)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("LoadLevelSoundPrefab"));
            DontDestroyOnLoad(go);
            source = go.GetComponent<AudioSource>();
        }
        Utiles.ApplySoundMods(source);
        source.Play();
    }
}
