using UnityEngine;

public class SceneMenuEyes : MonoBehaviour {

	public Renderer _render;
	float openedTime;
	
	// Use this for initialization
	void Start () {
		Opened();
	}
	
	// Update is called once per frame
	void Update () {
		// The renderer stays off for 2–4 s, then comes on for 0.1 s, and the cycle repeats.
		if ((openedTime -= Time.deltaTime) <= 0) {
			if (!_render.enabled) {
				openedTime = 0.1f;
			} else {
				Opened();
			}
			_render.enabled = !_render.enabled;
		}
	}
	
	void Opened() {
		openedTime = Random.Range(2, 4f);
	}
}
