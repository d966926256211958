/*
 * Options panel for volume, screen resolution, window mode and language. Buttons are bound by
 * index: 0 back, 1 ok, 2 and 3 resolution arrows, 4 window-mode check, 5 to 8 language flags.
 * Volume and language take effect at once. Resolution and window mode are applied and saved only
 * by Ok, together with volume, while Back restores just the saved volumes.
 */
using UnityEngine;

public class PanelOptionsMultilanguage : MGUIPanel
{
	public TextMesh textResolution = null;
	public AudioClip clip = null;
	public MGUIButtonScroll buttonVolumeMusic = null;
	public MGUIButtonScroll buttonVolumeSound = null;
	public Material matFlag = null;
	public Material matFlagBlack = null;
	/// <summary>
	/// Pending window-mode choice; it reaches the display only in ClickOk.
	/// </summary>
	bool fullScreen;
	Resolution[] listResolutions = null;
	/// <summary>
	/// Index into listResolutions of the resolution shown and chosen.
	/// </summary>
	int resolutionID = 0;

	protected override void Start()
	{
		buttons[0].eventPushOnButton += new EventHandlerMGUIButton(ClickBack);
		buttons[1].eventPushOnButton += new EventHandlerMGUIButton(ClickOk);
		buttons[2].eventPushOnButton += new EventHandlerMGUIButton(ClickResolution);
		buttons[3].eventPushOnButton += new EventHandlerMGUIButton(ClickResolution);
		buttons[4].eventPushOnButton += new EventHandlerMGUIButton(ChickPointWinMode);
		buttons[5].eventPushOnButton += new EventHandlerMGUIButton(ClickOnFlag);
		buttons[6].eventPushOnButton += new EventHandlerMGUIButton(ClickOnFlag);
		buttons[7].eventPushOnButton += new EventHandlerMGUIButton(ClickOnFlag);
		buttons[8].eventPushOnButton += new EventHandlerMGUIButton(ClickOnFlag);
		buttonVolumeMusic.eventMove += new EventHandler(ClickVolumeMusic);
		buttonVolumeSound.eventMove += new EventHandler(ClickVolumeSound);
		//window mode
		fullScreen = Profile.GetBool(Profile.Keys.FullScreen, false);
		UpdateWinMode();
		UpdateVolume();
		//resolution
		listResolutions = Display.Resolutions();
		UpdateResolution();
		UpdateColorFlag();
	}

	protected override void Update()
	{
		base.Update();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ClickBack(null);
		}
	}

	void ClickOnFlag(MGUIButton b)
	{
		// The flag button's ButtonID is passed as the language index, then the highlight is
		// redrawn from the profile.
		Multilanguage.Set(b.ButtonID);
		UpdateColorFlag();
	}

	void UpdateColorFlag()
	{
		int ticLang = Profile.GetInt(Profile.Keys.MultilanguageTicLang, false);
		// There are four flags on buttons[5] to buttons[8]; for a saved index of 2, buttons[7]
		// gets matFlag and the rest get matFlagBlack.
		for (int i = 0; i < 4; i++)
		{
			if (i == ticLang)
			{
				buttons[5 + i].GetComponent<Renderer>().material = matFlag;
			}
			else
			{
				buttons[5 + i].GetComponent<Renderer>().material = matFlagBlack;
			}
		}
	}

	void ChickPointWinMode(MGUIButton b)
	{
		fullScreen = !fullScreen;
		UpdateWinMode();
	}

	void UpdateWinMode()
	{
		// The box is ticked for windowed mode, the inverse of fullScreen.
		buttons[4].ChickPoint = !fullScreen;
	}

	void ClickResolution(MGUIButton b)
	{
		int id = b.ButtonID;
		// Steps are clamped to 0 through listResolutions.Length - 1, so pressing down at index 0
		// leaves it there.
		if (id == 0) //arrow down
		{
			if (resolutionID - 1 >= 0)
			{
				resolutionID--;
			}
		}
		if (id == 1) //arrow up
		{
			if (resolutionID + 1 < listResolutions.Length)
			{
				resolutionID++;
			}
		}
		textResolution.text = GetTextResolution();
	}

	void UpdateResolution()
	{
		resolutionID = 0;
		//find resolution in system resolution
		int width = Profile.GetInt(Profile.Keys.ResolutionWidth, false);
		int height = Profile.GetInt(Profile.Keys.ResolutionHeight, false);
		// Finds the saved width and height among the system resolutions; a saved 1280 by 720 found
		// at position 3 gives resolutionID 3, and with no match index 0 stays selected.
		for (int i = 0; i < listResolutions.Length; i++) 
		{
			if (width == listResolutions[i].width &&
			    height == listResolutions[i].height)
			{
				resolutionID = i;
				break;
			}
		}
		//update guitext
		textResolution.text = GetTextResolution();
	}

	string GetTextResolution()
	{
		// Formats the entry as width, x, height, for example 1024x768.
		return listResolutions[resolutionID].width + "x" + listResolutions[resolutionID].height;
	}

	void ClickVolumeSound()
	{
		float f = buttonVolumeSound.GetScrollLevel;
		Sound.Play(clip);
		Sound.SetVolume = f;
	}

	void ClickVolumeMusic()
	{
		float f = buttonVolumeMusic.GetScrollLevel;
		Music.GetMusic().SetVolume = f;
		MusicAmbience.Instance.SetVolume = f;
	}

	void UpdateVolume()
	{
		buttonVolumeMusic.SetScrollLevel = Profile.GetFloat(Profile.Keys.VolumeMusic, false);
		buttonVolumeSound.SetScrollLevel = Profile.GetFloat(Profile.Keys.VolumeSound, false);
	}

	void ClickOk(MGUIButton b)
	{
		int newWidth = listResolutions[resolutionID].width;
		int newHeight = listResolutions[resolutionID].height;
		bool newFull = fullScreen;
		// Display.SetResolution runs only when the size or full-screen state differs from the
		// current one, but the profile is written either way.
		if (newWidth != Display.Width || 
		    newHeight != Display.Height || 
		    newFull != Screen.fullScreen)
		{
			Display.SetResolution(newWidth, newHeight, fullScreen);
		}
		Profile.SetInt(Profile.Keys.ResolutionWidth, listResolutions[resolutionID].width, false);
		Profile.SetInt(Profile.Keys.ResolutionHeight, listResolutions[resolutionID].height, false);
		Profile.SetBool(Profile.Keys.FullScreen, fullScreen, false);
		Profile.SetFloat(Profile.Keys.VolumeMusic, buttonVolumeMusic.GetScrollLevel, false);
		Profile.SetFloat(Profile.Keys.VolumeSound, buttonVolumeSound.GetScrollLevel, false);
		CloseDefault(null);
	}

	void ClickBack(MGUIButton b)
	{
		float f = Profile.GetFloat(Profile.Keys.VolumeMusic, false);
		Music.GetMusic().SetVolume = f;
		MusicAmbience.Instance.SetVolume = f;
		Sound.SetVolume = Profile.GetFloat(Profile.Keys.VolumeSound, false);
		CloseDefault(null);
	}
}
