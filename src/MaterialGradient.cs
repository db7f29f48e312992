/*
 * Animates a material's colour, and optionally its texture offset, from start to end over time
 * seconds once a layer-9 collider enters the trigger. The component stays disabled between runs,
 * and Awake registers it with Respawn's pre-respawn list. ReInit rewinds only a run in progress,
 * and OnDestroy restores the start values when initial is set.
 */
using UnityEngine;

public class MaterialGradient : MonoBehaviour, IRespawn, IActivable {
	public bool initial = false;
	public Material mat;
	public Color start;
	public Color end;
	public bool offset;
	public Vector2 offsetStart;
	public Vector2 offsetEnd;
	public float time;
	float _time;

	void Awake(){
		this.enabled = false;
		Respawn.AddToPreRespawnList(this);
	}

	void Update(){
		_time += Time.deltaTime;
		if(_time >= time){
			enabled = false;
			_time = time;
		}
		var interp = _time/time;
		mat.color = Color.Lerp(start,end, interp);
		if(offset){
			mat.mainTextureOffset = Vector2.Lerp(offsetStart,offsetEnd, interp);
		}
		

	}
	public void ReInit(){
		if(!enabled) return;
		_time = 0;
		mat.color = start;
		enabled = false;
	}
	void OnTriggerEnter(Collider c){
		if(c.gameObject.layer == 9){
			enabled = true;
		}
	}

	public void OnActivatorEnter(){
		enabled = false;
	}

	void OnDestroy(){
		if(!initial) return;
		mat.color = start;
		if(offset) mat.mainTextureOffset = offsetStart;
	}
	public void OnActivatorRestart(){}
}
