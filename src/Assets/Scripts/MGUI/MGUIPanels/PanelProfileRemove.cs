/*
 * Confirmation that deletes the profile whose slot number is in param, then closes; button 0
 * cancels.
 */
using UnityEngine;

public class PanelProfileRemove : MGUIPanel
{
	protected override void Start()
	{
		base.Start();
		buttons[0].eventPushOnButton += new EventHandlerMGUIButton(CloseDefault);
		buttons[1].eventPushOnButton += new EventHandlerMGUIButton(Yes);
	}
	
	void Yes(MGUIButton button)
	{
		Profile.Delete(param);
		CloseDefault(null);
	}
}
