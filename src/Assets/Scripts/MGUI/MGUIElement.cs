/*
 * Switches renderer visibility for a GUI element, either for the object alone through Show or for
 * it and all its descendants through ShowChildrens. Both setters act only when the value changes.
 */
using UnityEngine;

public class MGUIElement : MonoBehaviour
{
	private Transform _transform;
	public bool startShow = true;
	private bool showChildren = true;
	private bool show=true;

	private void Awake ()    
	{
		useGUILayout=false;
		_transform = transform;
		// Only hiding needs work here, since showChildren starts true.
		if (!startShow) {
			ShowChildrens = startShow;
		}
	}

	public bool ShowChildrens {
		get {
			return showChildren;
		}
		set {
			if (showChildren != value) {
				showChildren = value;
				foreach(Transform t in GetComponentsInChildren<Transform> ()) {
					if (t.GetComponent<Renderer>() !=null) {
						t.GetComponent<Renderer>().enabled = value;
					}
				}
			}
			
		}
	}

	public bool Show {
		get {
			return show;
		}

		set {
			if (show != value) {
				show = value;
				if (_transform.GetComponent<Renderer>() !=null) {
				       _transform.GetComponent<Renderer>().enabled = value;
				}
			}
		}
	}

}
