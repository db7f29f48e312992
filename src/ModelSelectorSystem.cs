using UnityEngine;

public class ModelSelectorSystem : MonoBehaviour
{
    private static Transform cached;

    // Searched again only while none has been found or the found one was destroyed.
    public static Transform GetCachedTransform()
    {
        if (cached == null)
        {
            ModelSelectorSystem system = FindObjectOfType<ModelSelectorSystem>();
            if (system)
                cached = system.transform;
        }
        return cached;
    }
}
