using UnityEngine;

public class SoundCharacter : MonoBehaviour
{
    // Which step sound of the cycle played last.
    public enum LastPlayed { None, Middle, Last }
}
