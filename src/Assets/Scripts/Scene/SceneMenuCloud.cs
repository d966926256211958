/*
 * Drifts one cloud toward a target point while it shrinks, then fades its tint and destroys it
 * once it is nearly transparent. A cloud whose vMove.x is zero gets a target 1 unit right and 1.5
 * units down from its spawn point, and a half-grey color at half alpha.
 */
using UnityEngine;

public class SceneMenuCloud : MonoBehaviour {

	public Mesh[] meshes;
	
	Transform _transform;
	Renderer _render;
	// Скорость прозрачности и уменьшения
	public Color color;
	// Куда двигается
	public Vector3 vMove;
	
	void Start () {
		_transform = transform;
		_render    = GetComponent<Renderer>();
		if (vMove.x == 0) {
			vMove = _transform.position + new Vector3(1, -1.5f, 0);
			color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		// Picks a random mesh; the int overload of Random.Range excludes its upper bound, and
		// meshes must not be empty.
		GetComponent<MeshFilter>().mesh = meshes[Random.Range(0, meshes.Length)];
	}
	
	// Update is called once per frame
	void Update () {
		
		vMove = new Vector3(vMove.x, vMove.y, -1 + _transform.localScale.z);
		
		_transform.position   = Vector3.Lerp(_transform.position  , vMove, Time.deltaTime / 15);
		
		_transform.localScale = Vector3.Lerp(_transform.localScale, Vector3.zero, Time.deltaTime / 10);
		// Fading starts only after the x scale has shrunk to 4 or less.
		if (_transform.localScale.x <= 4) {
			color = Color.Lerp(color, new Color(0.5f, 0.5f, 0.5f, 0f), Time.deltaTime / 15);
			_render.material.SetColor("_TintColor", color);
		}
		if (color.a <= 0.02) {
			Destroy(gameObject);
		}
	}
}
