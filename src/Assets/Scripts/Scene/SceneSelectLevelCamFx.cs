/*
 * Sways the camera: rotate moves at deltaTime / 30 per second toward a random target between 0.002
 * and 0.005, then toward a negative one, flipping direction on each arrival. The value sets both
 * the z rotation, times ten degrees, and the y position.
 */
using UnityEngine;

public class SceneSelectLevelCamFx : MonoBehaviour {
	bool to;
	float rotateTo;
	
	private Transform _tr;
	private float rotate;
	
	// Use this for initialization
	void Start () {
		_tr = transform;
		Generate();
	}
	
	// Update is called once per frame
	void Update () {
		if (!to) {
			rotate += Time.deltaTime / 30;
			if (rotate >= rotateTo) {
				to = !to;
				Generate();
			}
		} else {
			rotate -= Time.deltaTime / 30;
			if (rotate <= rotateTo) {
				to = !to;
				Generate();
			}
		}
		
		_tr.eulerAngles = new Vector3(0, 0, rotate * 10);
		_tr.position = new Vector3(0, rotate, 0);
	}
	
	void Generate() {
		rotateTo = Random.Range(0.002f, 0.005f);
		if (to)
			rotateTo *= -1;
	}
}
