/*
 * Opens the app's store page when buttonBuy is pressed.
 */
using UnityEngine;

public class MacAppStoreBlock : MonoBehaviour
{
	public MGUIButton buttonBuy;

	// Use this for initialization
	void Start ()
	{
		buttonBuy.eventPushOnButton += new EventHandlerMGUIButton((mgb)=>{
			Application.OpenURL("market://details?id=com.valvino.nextstophd");
		});
	}
}
