/*
 * Stretches a line object along local x while keeping its original y and z scale, and lets callers
 * turn its renderer on or off.
 */
using UnityEngine;

public class MGUILine : MonoBehaviour
{

	private Transform _transform;
	private Vector3 startSize;

	private void Awake ()
	{
		_transform = transform;
		startSize = new Vector3 (0, _transform.localScale.y, _transform.localScale.z);
	}

	public float Size {
		get {

			return _transform.localScale.x;
		}
		set {
		
			// Size 2 with a starting scale of (5,1,1) yields (2,1,1).
			_transform.localScale = (new Vector3 (value, 0, 0) + startSize);
		}
	}

	public Vector3 SizeVector3 {
		get {
			
			return _transform.localScale;
		}
		set {
			
			_transform.localScale = value;
		}
	}

	public bool Show {
		set {
			_transform.GetComponent<Renderer>().enabled = value;
		}
	}



}
