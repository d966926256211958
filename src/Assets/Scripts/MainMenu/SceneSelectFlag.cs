/*
 * Language selection. On the first run it marks the scene as seen and waits for a flag press; the
 * flag's ButtonID becomes the language before fading to the menu. On later runs it applies the
 * stored language, blocks the flags and loads the Loading scene on the first Update.
 */
using UnityEngine;

public class SceneSelectFlag : MonoBehaviour
{
	public static bool Activate{get{return activate;}}
	static bool activate;

	public MGUIButton[] flags;

	bool skip;
	// Use this for initialization
	void Start ()
	{
		activate = true;

		if(Profile.GetBool(Profile.Keys.MultilanguageShowSelectScene, false))
		{
			Multilanguage.Set(Profile.GetInt(Profile.Keys.MultilanguageTicLang, false));
			skip = true;
			BlockAll();
		}
		else
		{
			Profile.SetBool(Profile.Keys.MultilanguageShowSelectScene, true, false);
			ScreenFade.Fade = false;
		}

		foreach (MGUIButton b in flags) {
			b.eventPushOnButton += new EventHandlerMGUIButton((mgb)=>{
				Multilanguage.Set(mgb.ButtonID);
				BlockAll();
				ScreenFade.SwitchScene(Scenes.NameMenu, true);
			});
		}
	}

	void Update()
	{
		if(skip)
		{
			skip = false;
			Application.LoadLevel("Loading");
		}
	}
	void BlockAll()
	{
		foreach (MGUIButton b in flags) {
			b.BlockButton = true;
		}
	}
}
