using UnityEngine;

// Parent for objects made at run time, such as particles left where they were emitted.
public class RuntimeObjectHolder : MonoBehaviour
{
    private static Transform _instance;

    public static Transform instance
    {
        get
        {
            // Made again when the holder was destroyed, e.g. with its scene.
            if (_instance == null)
                _instance = new GameObject("RuntimeObjectHolder").AddComponent<RuntimeObjectHolder>().transform;
            return _instance;
        }
    }
}
