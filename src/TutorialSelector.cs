/*
 * Deactivates its object in Awake unless GlobalConfig matches its flags: tutorial mode when
 * tutorial is set, the PC setting always, and, with newTutorial, tutorial mode equal to
 * enableOnTutorial.
 */
using UnityEngine;

public class TutorialSelector : MonoBehaviour
{
    public bool tutorial = true;

    public bool isPc, newTutorial, enableOnTutorial;

    void Awake()
    {
        if (tutorial && !GlobalConfig.Tutorial())
        {
            gameObject.SetActive(false);
            return;
        }
        if (isPc != GlobalConfig.IsPc())
        {
            gameObject.SetActive(false);
            return;
        }
        if (newTutorial && enableOnTutorial != GlobalConfig.Tutorial())
        {
            gameObject.SetActive(false);
            return;
        }
    }
}
