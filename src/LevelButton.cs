/*
 * Holds a level's name and number, with no behaviour of its own.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public string levelName;
    public int levelNameNumber;
}
