/*
 * Steps through the tutorial elements listed by HelpElements, activating one at a time. Each
 * element calls NextElement when it ends, and after the last one the skip button is hidden and the
 * controller destroyed. The static activate flag is set in Awake, so IsActive is already true when
 * other Start methods check it. The static queries return neutral values when no controller is
 * active.
 */
using UnityEngine;

public class HelpController : MonoBehaviour 
{
	private static bool activate=false;
	//==========================
	public HelpArrow[] arrow;
	public Renderer[] renders;
	public AudioClip fxClip;
	public bool showRentOnSkip = false, showMailOnSkip = false, 
	showClickToStartOnSkip = true, skipShowClickToStartOnSkip = false;
	
	int idElement = 0;
	
	static HelpController _this;
	
	MGUIButton clickOnlyInButton;
	MGUIButton skipHelp;
	
	HelpElement[] elements;
	
	void Awake()
	{
		_this=this;
		activate = true;
	}
	
	void OnDestroy()
	{
		_this=null;
		activate=false;
	}
	
	void Start ()
	{
		skipHelp = GameObject.FindGameObjectWithTag("HelpButSkip").GetComponent<MGUIButton>();
		Show=false;
		skipHelp.eventPushOnButton += SkipHelp;
		
		if(HelpElements._this!=null)
		{
			elements = HelpElements._this.elements;
			// Without a HelpElements object no step starts.
			NextElement();
		}
	}
	
	void SkipHelp(MGUIButton b)
	{
		if(activate)
		{
			// idElement was advanced past the running step on activation, so the running step is
			// at idElement-1.
			if(idElement-1>=0)
			{
				elements[idElement-1].Deactivate();
			}
			if(showRentOnSkip)
			{
				ControllerRent._this.ActivateRent();
			}
			
			if(showMailOnSkip)
			{
				ControllerJobMail.HelpModeOff();
			}
			
			if(skipShowClickToStartOnSkip)
			{
				// SkipClickToStart runs before ActivateClickToStart, so with both flags set
				// click-to-start ends up armed again.
				GUILevelTimer.SkipClickToStart();
			}
			
			if(showClickToStartOnSkip)
			{
				GUILevelTimer.ActivateClickToStart();
			}
			
			GUICharactersGame._this.HideAll();
			activate=false;
			Destroy(gameObject);
		}
	}
	
	public static void Skip(){
		_this.SkipHelp(null);
	}

	public bool Show
	{
		set
		{
			foreach (Renderer r in renders)
			{
				r.enabled=value;
			}
		}
	}
	
	public void ArrowsHide()
	{
		for(int i=0; i<arrow.Length; i++)
		{
			arrow[i].Show=false;
		}
	}
	
	bool blockClickOnJob;
	public bool BlockClickOnJob
	{
		set
		{
			blockClickOnJob = value;
		}
	}
	
	Job job;
	public void SetJob(Job j)
	{
		job = j;
	}
	
	bool clickOnJob;
	public bool SetClickOnJob
	{
		set
		{
			clickOnJob=value;
		}
	}
	
	//===========================
	public void NextElement()
	{
		if(idElement<elements.Length)
		{
			// Post-increment leaves idElement pointing past the step just activated.
			elements[idElement++].Activate(this);
		}else{
			HelpSkipBut.Hide();
			activate = false;
			Destroy(gameObject);
		}
	}
	
	public HelpElement GetElement
	{
		get
		{
			if(activate)return elements[idElement];
			return null;
		}
	}
	
	public void PlayFX()
	{
		Sound.Play(fxClip);
	}
	//==========================
	public static bool IsActive()
	{
		return activate;
	}
	
	public static bool IsBlockClickOnJob()
	{
		if(_this!=null && activate && _this.blockClickOnJob)
		{
			return true;
		}
		return false;
	}
	
	public static Job ClickOnJob()
	{
		if(_this!=null && activate && _this.clickOnJob)
		{
			return _this.job;
		}
		return null;
	}
	
	Jobs waitingClickOnJobs;
	public static Jobs WaitingClickOnJobs
	{
		get
		{
			if(_this!=null)
			{
				return _this.waitingClickOnJobs;
			}
			return Jobs.None;
		}
		set
		{
			if(_this!=null)
			{
				_this.waitingClickOnJobs=value;
			}
		}
	}
}
