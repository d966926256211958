/*
 * Base class for GUI panels. It has overridable Unity hooks, a close handler that can reopen the
 * previously loaded panel through MGUIPanelLoader, and a helper that hides every child renderer
 * except one named ScreenFade.
 */
using UnityEngine;

public class MGUIPanel : MonoBehaviour
{
	public MGUIButton[] buttons;
	public MGUIElement[] elements;
	public bool openOldPanel = false;
	public int param=0;
	
	protected virtual void Awake()
	{
		useGUILayout=false;
	}
	
	protected virtual void Start ()
	{
	}
	
	protected virtual void Update ()
	{
	}

	protected virtual void CloseDefault (MGUIButton button)
	{
		if (openOldPanel) {
			MGUIPanelLoader.OpenOldPanel ();
		}
		
		Destroy (gameObject);
	}
	
	protected void HidePanel ()
	{
		foreach(Renderer rend in GetComponentsInChildren<Renderer> ()) {
			if (rend.name != "ScreenFade") {
				rend.enabled = false;
			}
		}
	}


}
