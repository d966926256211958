/*
 * Tutorial arrow drawn by the GUI camera over a target transform; while active it bobs up and down
 * and follows the target each frame.
 */
using UnityEngine;

public class HelpArrow : MonoBehaviour 
{
	public float distanceZ;
	public Transform arrowTransform;
	//==========================
	Camera cam;
	bool activate;
	//==========================
	Transform _transform;
	void Awake()
	{
		useGUILayout=false;
		_transform = transform;
		// Needs an object tagged CameraGUI that has a Camera.
		cam = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
	}
	//==========================
	Vector3 startPosition, topPosition;
	void Start () 
	{
		startPosition = arrowTransform.localPosition;
		topPosition = startPosition + new Vector3(0,0.5f,0);
	}
	//==========================
	bool downing;
	//==========================
	void Update () 
	{
		if(activate)
		{
			UpdatePosition();
			
			if(!downing)
			{
				arrowTransform.localPosition += new Vector3(0, 4 * Time.deltaTime, 0);
				// Rises at 4 units per second until 0.5 above its start, then eases back and flips
				// direction within 0.05 of the start.
				if(topPosition.y - arrowTransform.localPosition.y <=0)
				{
					downing = !downing;
				}
			}else{
				arrowTransform.localPosition = Vector3.Lerp(arrowTransform.localPosition, 
				startPosition, 5 * Time.deltaTime);
				
				if(Vector3.Distance(arrowTransform.localPosition, startPosition) <=0.05f)
				{
					downing = !downing;
				}
			}
		}
	}
	
	Transform pointIn;
	bool guiPosition;
	Vector3 moveV3 = new Vector3();
	public void SetArrowIn(Transform tr, float angle, Vector3 offset, bool guiPos)
	{
		guiPosition=guiPos;
		pointIn=tr;
		// A null target hides and stops the arrow; otherwise it is rotated by angle about z and
		// placed at once.
		if(tr!=null)
		{
			_transform.localEulerAngles = new Vector3(0,0,angle);
			moveV3 = offset;
			Show = true;
			activate = true;
			UpdatePosition();
		}else{
			Show=false;
			activate=false;
		}
	}
	//=============================
	public bool Show
	{
		set
		{
			arrowTransform.GetComponent<Renderer>().enabled = value;
		}
	}
	//==============================
	public void UpdatePosition()
	{
		Ray ray;
		if(!guiPosition)
		{
			// A world target is projected with the main camera, a GUI target with the GUI camera;
			// the screen point is cast back as a GUI-camera ray and the arrow sits distanceZ along
			// it.
			ray = cam.ScreenPointToRay(Camera.main.WorldToScreenPoint(pointIn.position + moveV3));
		}else{
			ray = cam.ScreenPointToRay(cam.WorldToScreenPoint(pointIn.position + moveV3));
		}
		_transform.position = ray.GetPoint(distanceZ);
		if(guiPosition) _transform.position += new Vector3(0,0,-0.2f);
	}
	
}
