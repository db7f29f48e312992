using UnityEngine;

public class DeactivateOnAwake : MonoBehaviour {
    public bool activeInEditor;
    public bool activeInAndroid;
    public bool activeInXioami;
    public bool activeInIos;
    void Awake()
    {
        // The active state is set once, from activeInAndroid, when the object wakes.
        gameObject.SetActive(activeInAndroid);
    }
}
