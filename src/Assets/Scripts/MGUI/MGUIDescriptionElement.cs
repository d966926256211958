/*
 * Shows a description mesh after it has been requested without a break for pauseToShow seconds,
 * and hides it once requests stop. Each Activate call past the delay sets a two-frame countdown
 * that Update decrements, so callers must call Activate every frame to keep the mesh visible.
 */
using UnityEngine;

public class MGUIDescriptionElement : MonoBehaviour
{

	public float pauseToShow = 1;
	private int timerToHide = 0;
	private float timerToShow = 0;
	private MeshRenderer _meshRenderer;
	private MeshFilter _meshFilter;
	private bool setMesh = false;

	private void Awake ()
	{
		_meshRenderer = GetComponent<MeshRenderer> ();
		_meshFilter = GetComponent<MeshFilter> ();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (timerToHide > 0) {
			timerToHide--;
			if (timerToHide <= 0) {
				_meshRenderer.enabled = false;
				setMesh = false;
				timerToShow = 0;
			}
		}
	}

	public void Activate (Mesh mesh)
	{
		
		if (!setMesh) {
			_meshFilter.mesh = mesh;
			setMesh = true;
		}

		Activate ();
	}

	public void SetMesh (Mesh m)
	{
		GetComponent<MeshFilter> ().mesh = m;
	}

	public void Activate ()
	{
		
		if (timerToShow >= pauseToShow) {
			if (timerToHide <= 0) {
				_meshRenderer.enabled = true;
			}

			timerToHide = 2;
		} else {
			timerToShow += Time.deltaTime;
		}
	}
}
