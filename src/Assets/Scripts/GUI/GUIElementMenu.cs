/*
 * Loads the menu panel whenever the assigned button is pushed.
 */
using UnityEngine;

public class GUIElementMenu : MonoBehaviour 
{
	public MGUIButton button;
	//===========================
	void Start () 
	{
		button.eventPushOnButton += Click;
	}
	
	void Click (MGUIButton b)
	{
		MGUIPanelLoader.LoadPanel(MGUIPanels.Menu);
	}
}
