/*
 * Pause menu that stops time on Start and offers resume, restart, options and exit to menu.
 */
using UnityEngine;

public class PanelMenu : MGUIPanel
{
	protected override void Start()
	{
		base.Start();
		buttons[0].eventPushOnButton += new EventHandlerMGUIButton(CloseDefault);
		buttons[1].eventPushOnButton += new EventHandlerMGUIButton(ClickReset);
		buttons[2].eventPushOnButton += new EventHandlerMGUIButton(ClickButtonOptions);
		buttons[3].eventPushOnButton += new EventHandlerMGUIButton(ClickExitToMenu);
		TimePause.Pause = true;
	}
	
	protected override void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CloseDefault(null);
		}
	}

	/// <summary>
	/// The next panel is loaded and this one destroyed without CloseDefault, so time stays paused
	/// for that panel.
	/// </summary>
	void ClickReset(MGUIButton b)
	{
		MGUIPanelLoader.LoadPanel(MGUIPanels.RestartLevel, true);
		Destroy(gameObject);
	}

	void ClickExitToMenu(MGUIButton b)
	{
		MGUIPanelLoader.LoadPanel(MGUIPanels.ExitToMenu, true);
		Destroy(gameObject);
	}

	void ClickButtonOptions(MGUIButton b)
	{
		MGUIPanelLoader.LoadPanel(MGUIPanels.Options, true);
		Destroy(gameObject);
	}

	/// <summary>
	/// Pending input is cleared and time unpaused before the base close.
	/// </summary>
	protected override void CloseDefault(MGUIButton button)
	{
		ControllerInput.Clear();
		TimePause.Pause = false;
		base.CloseDefault(button);
	}
}
