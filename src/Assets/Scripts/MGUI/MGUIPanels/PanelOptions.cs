using UnityEngine;

public class PanelOptions : MGUIPanel
{
	public AudioClip clip = null;
	public MGUIButtonScroll buttonVollumeMusic = null;
	public MGUIButtonScroll buttonVollumeSound = null;

	protected override void Start()
	{
		buttons[0].eventPushOnButton += new EventHandlerMGUIButton(ClickBack);
		buttons[1].eventPushOnButton += new EventHandlerMGUIButton(ClickOk);
		buttonVollumeMusic.eventMove += new EventHandler(ClickVollumeMusic);
		buttonVollumeSound.eventMove += new EventHandler(ClickVollumeSound);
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

	void ClickVollumeSound()
	{
		float f = buttonVollumeSound.GetScrollLevel;
		Sound.Play(clip);
		Sound.SetVolume = f;
	}

	void ClickVollumeMusic()
	{
		float f = buttonVollumeMusic.GetScrollLevel;
		Music.GetMusic().SetVolume = f;
		MusicAmbience.Instance.SetVolume = f;
	}

	void UpdateVolume()
	{
		buttonVollumeMusic.SetScrollLevel = Profile.GetFloat(Profile.Keys.VolumeMusic, false);
		buttonVollumeSound.SetScrollLevel = Profile.GetFloat(Profile.Keys.VolumeSound, false);

	}

	void ClickOk(MGUIButton b)
	{
		Profile.SetFloat(Profile.Keys.VolumeMusic, buttonVollumeMusic.GetScrollLevel, false);
		Profile.SetFloat(Profile.Keys.VolumeSound, buttonVollumeSound.GetScrollLevel, false);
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
