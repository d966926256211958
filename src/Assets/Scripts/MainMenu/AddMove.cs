/*
 * Shows a panel after a one-second delay. Update counts pause down, then enables every child
 * renderer and collider and grows the scale from zero toward showFXScaleTo. The buttons close the
 * panel, hide it for a 0.2-second re-show, or open links[defID]. Start destroys the object when
 * the FirstShowHistory profile flag is false.
 */
using UnityEngine;

public class AddMove : MonoBehaviour
{
	private bool Show 
	{
		set {
			foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
				r.enabled = value;
			}
			foreach (Collider r in GetComponentsInChildren<Collider>()) {
				r.enabled = value;
			}
		}
	}


	public Renderer renderScreen;
	public string[] links;
	public int defID;

	public float showFXScaleTo;

	public MGUIButton[] buttons;
	
	// Use this for initialization
	void Start () 
	{
		pause = 1f;
		Show = false;

		// The buttons array needs at least five entries, and the last two both open the download
		// link.
		buttons[0].eventPushOnButton +=new EventHandlerMGUIButton(ButClose);
		buttons[1].eventPushOnButton +=new EventHandlerMGUIButton(ButBack);
		buttons[2].eventPushOnButton +=new EventHandlerMGUIButton(ButNext);
		buttons[3].eventPushOnButton +=new EventHandlerMGUIButton(ButDownload);
		buttons[4].eventPushOnButton +=new EventHandlerMGUIButton(ButDownload);

		if(Profile.GetBool(Profile.Keys.FirstShowHistory, true) == false)
			Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (pause > 0) 
		{
			if ((pause -= Time.deltaTime) <=0) 
			{
				Show = true;
				ShowFX();
			}
		}

		ShowFXCikl();
	}


	void NextMove()
	{
		pause = 1f;
		Show = false;
	}

	void BackMove()
	{
		pause = 1f;
		Show = false;
	}

	void ButClose(MGUIButton button)
	{
		Destroy(gameObject);
	}
	void ButBack(MGUIButton button)
	{
		BackMove();
		pause = 0.2f;
	}
	void ButNext(MGUIButton button)
	{
		NextMove();
		pause = 0.2f;
	}
	void ButDownload(MGUIButton button)
	{
		Application.OpenURL(links[defID]);
	}

	#region FX
	void ShowFX()
	{
		showFx = true;
		showFxScale = 0;
		transform.localScale = new Vector3(showFxScale,showFxScale,showFxScale);
	}

	void ShowFXCikl()
	{
		if(showFx)
		{
			// Lerp by 3*deltaTime slows as it nears the target, so the effect stops within 0.1 of
			// it; with a target of 1 it stops at 0.9 or more.
			showFxScale = Mathf.Lerp(showFxScale, showFXScaleTo, 3 * Time.deltaTime);
			transform.localScale = new Vector3(showFxScale,showFxScale,showFxScale);
			if(showFxScale >=showFXScaleTo-0.1f)
			{
				showFx = false;
			}
		}
	}
	bool showFx;
	float showFxScale;
	#endregion
	float pause;

}
