/*
 * Pauses game time as soon as it starts; its single button hides the panel and reloads the current
 * scene.
 */
using UnityEngine;

public class PanelTimeOver : MGUIPanel
{
    protected override void Start()
    {
        base.Start();
        buttons[0].eventPushOnButton += new EventHandlerMGUIButton(Next);
        TimePause.Pause = true;
    }

    private void Next(MGUIButton button)
    {
        HidePanel();
        buttons[0].BlockButton = true;
        ScreenFade.SwitchScene(Application.loadedLevelName, true);
    }
}
