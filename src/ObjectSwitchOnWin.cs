using UnityEngine;

public class ObjectSwitchOnWin : MonoBehaviour {
	public GameObject objectSwitched;

	void Awake () {
		var b = GetComponent<LevelButton>();
		// Hidden unless a time is saved for this level, and also when there is no LevelButton.
		if(!b || !GlobalConfig.HasKey(b.levelName + "T")){
			objectSwitched.SetActive(false);
		}
	}
}
