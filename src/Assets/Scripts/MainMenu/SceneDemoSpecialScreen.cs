/*
 * Back blocks itself, re-enables the buy button's collider and fades back to the menu scene. Buy
 * opens the app's store page.
 */
using UnityEngine;

public class SceneDemoSpecialScreen : MonoBehaviour
{
	public MGUIButton buttonBack;
	public MGUIButton buttonBuy;

	// Use this for initialization
	void Start ()
	{
		buttonBack.eventPushOnButton += new EventHandlerMGUIButton((mgb)=>{
			buttonBack.BlockButton = true;
			buttonBuy.GetComponent<Collider>().enabled = true;
			ScreenFade.SwitchScene(Scenes.NameMenu, false);
		});
		buttonBuy.eventPushOnButton += new EventHandlerMGUIButton((mgb)=>{
			Application.OpenURL("market://details?id=com.valvino.nextstophd");
		});
	}
}
