/*
 * Quit confirmation: button 0 or Escape closes it, while button 1 stops the level timer, hides the
 * panel, blocks both buttons and quits through ScreenFade.
 */
using UnityEngine;

public class PanelQuestionExit : MGUIPanel
{
	protected override void Start()
	{
		base.Start();
		buttons[0].eventPushOnButton += new EventHandlerMGUIButton(CloseDefault);
		buttons[1].eventPushOnButton += new EventHandlerMGUIButton(ClickOk);
	}
	
	protected override void Update()
	{
		base.Update();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CloseDefault(null);
		}
	}

	void ClickOk(MGUIButton b)
	{
		GUILevelTimer.StopTimer();
		HidePanel();
		buttons[0].BlockButton = true;
		buttons[1].BlockButton = true;
		ScreenFade.QuitGame();
	}
}
