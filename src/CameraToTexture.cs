/*
 * Renders a disabled camera into a texture whenever this object is drawn.
 */
using UnityEngine;

public class CameraToTexture : MonoBehaviour {
	public Camera cam;
	public RenderTexture tex;

	void Start () {
		cam.targetTexture = tex;
		cam.enabled = false;
	}
	void OnWillRenderObject() {
		cam.Render();
	}
}
