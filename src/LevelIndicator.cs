/*
 * Shows a level's saved progress on a level-select marker. Awake reads saved keys prefixed with
 * the level name, namely one flag per item and the "T", "D" and "B" values, and enables a prize
 * renderer for each target met against LevelConfigs. It then colours the marker: the animated
 * indicator material when Level{num} has no saved "T" but Level{num-1} has one, and the time
 * prize's material when Level{num} has a saved "T". Update keeps the shared indicator material's
 * colour equal to colorIndicator.
 */
using UnityEngine;

public class LevelIndicator : MonoBehaviour {
	public Renderer time, death, item, currentLevel, currentLevelNumber, outline, levelRoad;
	public Animator currentLevelAnim;
	public Material indicator;
	public Material[] bonusMat;
	public LevelButton levelData;
	public Color colorIndicator;

	/// <summary>
	/// Runs when the component is reset in the editor: finds the child renderers by name and starts
	/// with prizes hidden and the script and animator off; Find does only the lookup.
	/// </summary>
	void Reset(){
		enabled = false;
		time = transform.FindChild("Time Prize").GetComponent<Renderer>();
		death = transform.FindChild("Death Prize").GetComponent<Renderer>();
		item = transform.FindChild("Item Prize").GetComponent<Renderer>();
		currentLevel = transform.FindChild("Current Level").GetComponent<Renderer>();
		currentLevelNumber = transform.FindChild("Current Level Number").GetComponent<Renderer>();
		levelRoad = transform.FindChild("Level Road").GetComponent<Renderer>();
		currentLevelAnim = GetComponent<Animator>();
		currentLevelAnim.enabled = false;

		time.enabled = false; 
		death.enabled = false; 
		item.enabled = false; 
	}

	[ContextMenu("Find")]
	void Find(){
		time = transform.FindChild("Time Prize").GetComponent<Renderer>();
		death = transform.FindChild("Death Prize").GetComponent<Renderer>();
		item = transform.FindChild("Item Prize").GetComponent<Renderer>();
		currentLevel = transform.FindChild("Current Level").GetComponent<Renderer>();
		currentLevelNumber = transform.FindChild("Current Level Number").GetComponent<Renderer>();
		levelRoad = transform.FindChild("Level Road").GetComponent<Renderer>();
		currentLevelAnim = GetComponent<Animator>();
	}

	void Awake () {
		var num = levelData.levelNameNumber;
		var name = levelData.levelName;
		var levelIndex = num - 1;
		var levelItemsCount = LevelConfigs.instance.levelsItems[levelIndex];


		var itemName = name + "I";
		var itemsCollected = 0;
		// Each item has its own key, e.g. name + "I" + 2 for the third item, and only the key's
		// presence counts.
		for (int i = 0; i < levelItemsCount;  i++){
			if(GlobalConfig.HasKey(itemName+i)){
				itemsCollected++;
			}
		}

		var time = GlobalConfig.GetFloat(name+"T", float.MaxValue);
		// Compared as truncated whole seconds, so a saved 30.9 against a target of 30.0 gives 30
		// <= 30 and earns the prize.
		if(time != float.MaxValue && (int)time <= (int)LevelConfigs.instance.levelsTime[levelIndex]){
			this.time.enabled = true;
		}

		var death = GlobalConfig.GetInt(name+"D", int.MaxValue);
		if(death == 0){
			this.death.enabled = true;
		}

		if(itemsCollected == levelItemsCount){
			item.enabled = true;
		}

		var bonusMaterialId = GlobalConfig.GetInt(name+"B", 0);
		// Bonus ids start at 1, so id 1 selects bonusMat[0], while 0 means no bonus material.
		if(bonusMaterialId != 0){
			var mat = bonusMat[bonusMaterialId-1];
			item.sharedMaterial = mat;
			this.death.sharedMaterial = mat;
			this.time.sharedMaterial = mat;
		}
		
		//if the level is not completed and there is a completed level before it
		//start the level indicator on the next level
		if(GlobalConfig.GetFloat("Level" + num + "T", float.MaxValue) == float.MaxValue){
			if(GlobalConfig.GetFloat("Level" + (num - 1) + "T", float.MaxValue) != float.MaxValue){
				currentLevel.sharedMaterial = indicator;
				currentLevelNumber.sharedMaterial = indicator;
				if(levelRoad)
					levelRoad.sharedMaterial = indicator;
				if(outline)
					outline.sharedMaterial = indicator;
				currentLevelAnim.enabled = true;

				//tick update to change color of material when in editor
				enabled = true;
			}
		}else{
			currentLevel.sharedMaterial = this.time.sharedMaterial;
			currentLevelNumber.sharedMaterial = this.time.sharedMaterial;
			if(levelRoad)
				levelRoad.sharedMaterial = this.time.sharedMaterial;
			if(outline)
				outline.sharedMaterial = this.time.sharedMaterial;
		}
	}

	void Update(){
		
		indicator.color = colorIndicator;
	}
}
