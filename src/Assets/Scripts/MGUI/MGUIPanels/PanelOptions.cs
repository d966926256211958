/*
 * Volume options. The sliders change music, ambience and sound volume live while they move, Ok
 * writes the slider levels to the profile, and Back or Escape reapplies the saved levels to undo
 * the live changes before closing.
 */
using UnityEngine;

public class PanelOptions : MGUIPanel
{
	public AudioClip clip = null;
	public MGUIButtonScroll buttonVolumeMusic = null;
	public MGUIButtonScroll buttonVolumeSound = null;

	protected override void Start()
	{
		buttons[0].eventPushOnButton += new EventHandlerMGUIButton(ClickBack);
		buttons[1].eventPushOnButton += new EventHandlerMGUIButton(ClickOk);
		buttonVolumeMusic.eventMove += new EventHandler(ClickVolumeMusic);
		buttonVolumeSound.eventMove += new EventHandler(ClickVolumeSound);
		UpdateVolume();
	}

	protected override void Update()
	{
		base.Update();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ClickBack(null);
		}
	}

	void ClickVolumeSound()
	{
		float f = buttonVolumeSound.GetScrollLevel;
		// The clip gives an audible sample each time the sound slider moves.
		Sound.Play(clip);
		Sound.SetVolume = f;
	}

	void ClickVolumeMusic()
	{
		float f = buttonVolumeMusic.GetScrollLevel;
		// One slider drives both music and ambience.
		Music.GetMusic().SetVolume = f;
		MusicAmbience.Instance.SetVolume = f;
	}

	void UpdateVolume()
	{
		// The sliders start from the saved profile values.
		buttonVolumeMusic.SetScrollLevel = Profile.GetFloat(Profile.Keys.VolumeMusic, false);
		buttonVolumeSound.SetScrollLevel = Profile.GetFloat(Profile.Keys.VolumeSound, false);

	}

	void ClickOk(MGUIButton b)
	{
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
