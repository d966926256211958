/*
 * Confirmation panel: button 0 leaves for the menu scene, while button 1 or Escape closes it.
 */
using UnityEngine;

public class PanelExitToMenu : MGUIPanel
{
	protected override void Start()
	{
		base.Start();
		buttons[0].eventPushOnButton += new EventHandlerMGUIButton(Yes);
		buttons[1].eventPushOnButton += new EventHandlerMGUIButton(CloseDefault);
	}
	
	protected override void Update()
	{
		base.Update();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CloseDefault(null);
		}
	}
	void Yes(MGUIButton button)
	{
		GUILevelTimer.StopTimer();
		HidePanel();
		// Both buttons are blocked so that no further press runs while the scene fades out.
		buttons[0].BlockButton = true;
		buttons[1].BlockButton = true;
		ControllerMusic.StopSmooth();
		ScreenFade.SwitchScene(Scenes.NameMenu, false);
	}
}
