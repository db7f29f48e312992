using UnityEngine;

public class DeactivateOnAwake : MonoBehaviour {
    public bool activeInEditor;
    public bool activeInAndroid;
    public bool activeInXioami;
    public bool activeInIos;
    void Awake()
    {
        // The active state is set once, from the running platform's flag, when the object wakes;
        // other platforms use activeInAndroid.
        if (Application.isEditor)
            gameObject.SetActive(activeInEditor);
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            gameObject.SetActive(activeInIos);
        else
            gameObject.SetActive(activeInAndroid);
    }
}
