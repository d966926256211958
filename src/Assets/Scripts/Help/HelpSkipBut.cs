/*
 * Skip button for the tutorial, shown at Start only if help is active. Pushing it skips the help
 * and hides the button, and Hide lets HelpController hide it when the steps run out.
 */
using UnityEngine;

public class HelpSkipBut : MonoBehaviour 
{
	public MGUIButton skipHelp;
	public Renderer[] renders;
	
	static HelpSkipBut _this;
	//=====================
	void Awake()
	{
		_this=this;
	}
	
	void OnDestroy()
	{
		_this=null;
	}
	
	//=====================
	void Start ()
	{
		skipHelp.eventPushOnButton += SkipHelp;
		Show = HelpController.IsActive();
	}
	
	void SkipHelp(MGUIButton b)
	{
		HelpController.Skip();
		Show = false;
	}
	
	bool Show
	{
		set
		{
			skipHelp.BlockButton = !value;
			skipHelp.SetCollision = value;
			foreach (Renderer r in renders)
			{
				r.enabled = value;
			}
		}
	}
	//===================
	public static void Hide()
	{
		_this.Show = false;
	}
}
