/*
 * Holds named regular and bold font pairs, for Font and UIFont, on a prefab that is loaded from
 * Resources on first access and cached in a static field. GetFont and GetUIFont return the group
 * at an index, or null when the index is outside the array.
 */
using System;
using UnityEngine;

public class FontManager : MonoBehaviour
{
    [Serializable]
    public class UIFontGroup
    {
        public string name;

        public UIFont regular;
        public UIFont bold;
    }

    [Serializable]
    public class FontGroup
    {
        public string name;

        public Font regular;
        public Font bold;
    }

    private static FontManager _instance;
    public static FontManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<GameObject>("Font Manager").GetComponent<FontManager>();
            }

            return _instance;
        }
    }

    public FontGroup[] fonts;
    public UIFontGroup[] uiFonts;

    public static UIFontGroup GetUIFont(int i)
    {
        if (instance != null && i > -1 && i < instance.uiFonts.Length)
        {
            return instance.uiFonts[i];
        }

        return null;
    }

    public static FontGroup GetFont(int i)
    {
        if (instance != null && i > -1 && i < instance.fonts.Length)
        {
            return instance.fonts[i];
        }

        return null;
    }
}
