/*
 * Makes an object a horizontal drag handle. A mouse press on its collider starts a drag. Each
 * frame the handle then moves toward the mouse x by the on-screen pixel gap divided by speed,
 * clamped between startPos and startPos - SizeScroll. GetScrollLevel and SetScrollLevel map that
 * local x range to 0..1. Dragging only works when something subscribes to eventMove, and it needs
 * a camera tagged CameraGUI.
 */
using UnityEngine;

public class MGUIButtonScroll : MonoBehaviour
{

	public float SizeScroll = 1;
	public float speed = 1000;
	private float move = 0;
	private bool moveClick = false;
	private float startPos = 0;
	private Transform _transform;
	private Camera guiCamera;

	private float dist = 0;

	public event EventHandler eventMove;

	private void Awake ()
	{
		_transform = transform;
		startPos = _transform.localPosition.x;
	}

	// Use this for initialization
	private void Start ()
	{

		guiCamera = GameObject.FindGameObjectWithTag ("CameraGUI").GetComponent<Camera> ();

		// The depth along the camera ray at which the mouse is projected back into the world,
		// measured past the near clip plane.
		dist = Vector3.Distance (_transform.position, guiCamera.transform.position) - guiCamera.nearClipPlane;		
	}

	// Update is called once per frame
	private void Update ()
	{
		Moving ();
	}

	private void OnMouseDown ()
	{
		moveClick = true;
	}

	private void Moving ()
	{
		if (moveClick && eventMove != null) {
			eventMove ();


		
			Ray ray = guiCamera.ScreenPointToRay (Input.mousePosition);
			Vector3 realMousePos = ray.GetPoint (dist);
		

			Vector3 mouseScreenPos = guiCamera.WorldToScreenPoint (realMousePos);
			Vector3 point = guiCamera.WorldToScreenPoint (_transform.position);
			
			// Step per frame: a 200 pixel gap with speed 1000 moves 0.2 local units, so the handle
			// eases toward the cursor.
			float distance = Vector3.Distance (new Vector3 (mouseScreenPos.x, 0, 0), new Vector3 (point.x, 0, 0)) / speed;
			// With the mouse left of the handle on screen, local x rises, capped at startPos.
			if (mouseScreenPos.x < point.x) {
				_transform.localPosition += new Vector3 (distance, 0, 0);
				if (_transform.localPosition.x > this.startPos) {
					_transform.localPosition = new Vector3 (this.startPos, _transform.localPosition.y, _transform.localPosition.z);
				}
			}
			
			if (mouseScreenPos.x > point.x) {
				_transform.localPosition -= new Vector3 (distance, 0, 0);
				if (transform.localPosition.x < this.startPos - SizeScroll) {
					transform.localPosition = new Vector3 (this.startPos - SizeScroll, _transform.localPosition.y, _transform.localPosition.z);
				}
			}
			if (Input.GetMouseButtonUp (0)) {
				moveClick = false;
			}
		}
	}

	public float GetScrollLevel {
		get {
			// Level 0 is at startPos and 1 at startPos - SizeScroll; e.g. SizeScroll 2 with x one
			// unit below start gives 0.5.
			return (startPos - _transform.localPosition.x) / SizeScroll;
		}
	}

	public float SetScrollLevel {
		set {
			float toScroll = value;
			if (toScroll > 1) {
				toScroll = 1;
			}
			if (toScroll < 0) {
				toScroll = 0;
			}
			
			float targetPos = this.startPos - this.SizeScroll * toScroll;
			_transform.localPosition = new Vector3 (targetPos, _transform.localPosition.y, _transform.localPosition.z);
		}
	}
}
