/*
 * Lazily located singleton holding per-level target times and item counts, indexed by level number
 * minus one.
 */
using UnityEngine;

public class LevelConfigs : MonoBehaviour {
	private static LevelConfigs _instance;
	public static LevelConfigs instance {
		get {
			if(!_instance) {
				_instance = FindObjectOfType<LevelConfigs>();
				if (_instance == null)
				{
					// With none in the scene, instantiates the Resources prefab and keeps it
					// across scene loads.
					var go = Object.Instantiate(Resources.Load<GameObject>("LevelConfigs"));
					DontDestroyOnLoad (go);
					_instance = go.GetComponent<LevelConfigs> ();
				}
			}
			return _instance;
		}
	}
	
	public float[] levelsTime;
	public int[] levelsItems;
}
