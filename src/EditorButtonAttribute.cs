using UnityEngine;

// Marks a method for an inspector button; the button itself is drawn by the editor.
[System.AttributeUsage(System.AttributeTargets.Method)]
public class EditorButtonAttribute : PropertyAttribute
{
}
