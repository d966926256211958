/*
 * Lets the player toggle two game-mode flags, multi-click and no-time, and saves them to the
 * profile only when OK is pressed. Closing through the first button leaves the stored values
 * untouched. OK may also start play the first time.
 */
using UnityEngine;

public class PanelSelectMode : MGUIPanel
{
    /// <summary>
    /// Pending choices, loaded from the profile in Start and written back only in ClickOk.
    /// </summary>
    private bool multiclick;
    private bool noTime;

    protected override void Start()
    {
        base.Start();
        buttons[0].eventPushOnButton += new EventHandlerMGUIButton(CloseDefault);
        buttons[1].eventPushOnButton += new EventHandlerMGUIButton(ClickOk);
        buttons[2].eventPushOnButton += new EventHandlerMGUIButton(ChickPointGameMode);
        buttons[3].eventPushOnButton += new EventHandlerMGUIButton(ChickPointGameMode);

        multiclick = Profile.GetBool(Profile.Keys.GameModeMulticlick, true);
        noTime = Profile.GetBool(Profile.Keys.GameModeNoTime, true);

        // The check mark shows the inverse of each stored flag, so a checked box means the mode is
        // off.
        buttons[2].ChickPoint = !multiclick;
        buttons[3].ChickPoint = !noTime;
    }

    /// <summary>
    /// A button whose ButtonID is 0 toggles multiclick; any other ID toggles noTime. The check mark
    /// is kept as the inverse of the new value.
    /// </summary>
    private void ChickPointGameMode(MGUIButton b)
    {
        if (b.ButtonID == 0)
        {
            multiclick = !multiclick;
            b.ChickPoint = !multiclick;
        }
        else
        {
            noTime = !noTime;
            b.ChickPoint = !noTime;
        }
    }

    private void ClickOk(MGUIButton b)
    {
        Profile.SetBool(Profile.Keys.GameModeMulticlick, multiclick, true);
        Profile.SetBool(Profile.Keys.GameModeNoTime, noTime, true);
        // When GameModeFirstOpenPanel reads false, it is set to true and play starts through
        // SceneMenu; the panel closes in either case.
        if (!Profile.GetBool(Profile.Keys.GameModeFirstOpenPanel, true))
        {
            Profile.SetBool(Profile.Keys.GameModeFirstOpenPanel, true, true);
            SceneMenu._this.ClickPlay(null);
        }
        CloseDefault(null);
    }
}
