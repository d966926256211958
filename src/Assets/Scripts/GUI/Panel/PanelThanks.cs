/*
 * Panel whose only button closes it.
 */
using UnityEngine;

public class PanelThanks : MGUIPanel
{
    protected override void Start()
    {
        base.Start();
        buttons[0].eventPushOnButton += new EventHandlerMGUIButton(CloseDefault);
    }
}
