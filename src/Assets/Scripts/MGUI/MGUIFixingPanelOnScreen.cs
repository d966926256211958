/*
 * Pins a GUI object to a screen corner or edge midpoint. It casts a ray from the CameraGUI camera
 * through that screen point and places the object along the ray at a distance equal to its
 * starting local z. The position is recomputed on resolution change events and on focus changes,
 * and OnDestroy removes the subscription.
 */
using UnityEngine;

public class MGUIFixingPanelOnScreen : MonoBehaviour
{
	public enum PointOnScreen
	{
		UpLeft,
		DownLeft,
		UpRight,
		DownRight,
		UpCenter,
		DownCenter,
		RightCenter
	}

	public PointOnScreen point;
	private float distanceZ;
	private Camera cam;

	private void Awake ()
	{
		cam = GameObject.FindGameObjectWithTag ("CameraGUI").GetComponent<Camera> ();
		// Read once, before the first move, so later calls keep the original depth.
		distanceZ = transform.localPosition.z;
		UpdatePosition ();
		Display.EventReplaceResolution += UpdatePosition;
	}

	public void UpdatePosition ()
	{
		Vector3 rayPointOfScreen = new Vector3 ();

		if (point == PointOnScreen.UpLeft) {
			rayPointOfScreen = new Vector3 (0, Screen.height, 0);
		}
		if (point == PointOnScreen.UpRight) {
			rayPointOfScreen = new Vector3 (Screen.width, Screen.height, 0);
		}
		if (point == PointOnScreen.DownLeft) {
			rayPointOfScreen = new Vector3 (0, 0, 0);
		}
		if (point == PointOnScreen.DownRight) {
			rayPointOfScreen = new Vector3 (Screen.width, 0, 0);
		}
		if (point == PointOnScreen.UpCenter) {
			rayPointOfScreen = new Vector3 (Screen.width / 2f, Screen.height, 0);
		}
		if (point == PointOnScreen.DownCenter) {
			rayPointOfScreen = new Vector3 (Screen.width / 2f, 0, 0);
		}
		if (point == PointOnScreen.RightCenter) {
			rayPointOfScreen = new Vector3 (Screen.width, Screen.height / 2f, 0);
		}
		
		Ray ray = cam.ScreenPointToRay (rayPointOfScreen);
		transform.position = ray.GetPoint (distanceZ);
	}

	private void OnDestroy ()
	{
		Display.EventReplaceResolution -= UpdatePosition;
	}

	private void OnApplicationFocus (bool focusStatus)
	{
		UpdatePosition ();
	}

}
