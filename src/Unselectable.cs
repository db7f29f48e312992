/*
 * Declares an empty Unity component; attaching it adds no behaviour itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Unselectable : MonoBehaviour {

}
