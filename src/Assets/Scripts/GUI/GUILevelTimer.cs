/*
 * Runs the level countdown in two phases: green for 70% of the level time, then red for the rest.
 * The countdown starts only after the player clicks to start. A static instance set in Awake and
 * cleared in OnDestroy lets other classes read the red-zone state, the remaining time and the
 * share of time used.
 */
using UnityEngine;

public class GUILevelTimer : MonoBehaviour 
{
	private const float PROCENT_TIMER_TO_RED=0.7f;
	
	public Transform lineGreen, lineRed;
	public Renderer renderLineGreen, renderMiniLineGreen, renderMiniLineRed, renderNoTimer, rClickToStart;
	public IcoScalePingPong scaleClickToStart;
	
	float timer, fullTimer, maxTimer, maxTimerRed;
	bool redZone, clickToStart, activateClickToStart;
	float timerToClickToStart;
	
	public bool goTimer=true;
	
	static GUILevelTimer _this;
	void Awake()
	{
		_this=this;
	}
	
	void OnDestroy()
	{
		_this=null;
	}
	
	void Start () 
	{
		// With a level time of 100, the green phase lasts 70 and the red phase 30.
		maxTimer = BalanceLevel._this.timer * PROCENT_TIMER_TO_RED;
		maxTimerRed = BalanceLevel._this.timer - maxTimer;
		timer = maxTimer;
		goTimer = BalanceLevel._this.isTimer;
		
		if(goTimer)
		{
			// The timer runs only if the level has one and the no-time profile mode is off; that
			// mode defaults to on.
			goTimer = !Profile.GetBool(Profile.Keys.GameModeNoTime, true);
		}	
		
		renderNoTimer.enabled=!goTimer;
		
		if(!HelpController.IsActive())ActivateClickToStart();
		else{
			scaleClickToStart.play=false;
			rClickToStart.enabled=false;
		}
		
	}
	
	void Update () 
	{
		
		if(activateClickToStart && !clickToStart)
		{
			// Input is ignored for the first 0.2 seconds after click-to-start is armed; the click
			// is then cleared along with job pushes so it does not also act in the level.
			if((timerToClickToStart+=Time.deltaTime)>=0.2f && ControllerInput.AnyKey)
			{
				ControllerInput.Clear();
				JobController._this.ClearPushing();
			
				clickToStart=true;
				scaleClickToStart.play=false;
				rClickToStart.enabled=false;
			}
		}
		
		if(BalanceLevel._this.isTimer && goTimer && clickToStart && timer>0)
		{
			timer -= Time.deltaTime;
			fullTimer+=Time.deltaTime;
			if(timer<=0)timer = 0;
			
			if(!redZone)
			{
				// Bar scale runs from 1 to 0 over the current phase.
				lineGreen.localScale = new Vector3(timer/maxTimer, 1, 1);
			}else{
				lineRed.localScale = new Vector3(timer/maxTimerRed, 1, 1);
			}
			
			if(timer <=0)
			{
				// Green running out starts the red phase with its own full time; red running out
				// ends the level.
				if(!redZone)
				{
					LevelRedTime();
				}else{
					EndLevelTime();
				}
			}
		}
	}
	
	void EndLevelTime()
	{
		goTimer = false;
		ControllerMusic.GameOver();
		renderMiniLineRed.enabled = false;
		MGUIPanelLoader.LoadPanel(MGUIPanels.TimeOver);
	}
	
	void LevelRedTime()
	{
		ControllerMusic.TimeOver();
		redZone=true;
		renderMiniLineGreen.enabled=false;
		renderMiniLineRed.enabled=true;
		renderLineGreen.enabled=false;
		timer=maxTimerRed;
	}
	
	//============================
	public static bool GetRedZone()
	{
		if(_this!=null)
		{
			return _this.redZone;
		}
		return false;
	}
	//============================
	public static float GetTimer()
	{
		if(_this!=null)
		{
			return _this.timer;
		}
		return 0;
	}
	//============================
	public static float GetFullTimeEnd()
	{
		if(_this!=null)
		{
			// Time spent in both phases over the full level time; 35 of 100 gives 0.35.
			return _this.fullTimer / BalanceLevel._this.timer;
		}
		return 0;
	}
	//============================
	public static void StopTimer()
	{
		if(_this!=null)
		{
			_this.goTimer=false;
		}	
	}
	//============================
	public static bool ClickToStart
	{
		// These members use _this without a check, so a timer must exist in the scene.
		get
		{
			return _this.clickToStart;
		}
	}
	public static void ActivateClickToStart()
	{
		ControllerInput.Clear();
		
		_this.activateClickToStart=true;
		_this.scaleClickToStart.play=true;
		_this.rClickToStart.enabled=true;
	}
	public static void SkipClickToStart()
	{
		_this.clickToStart=true;
		_this.scaleClickToStart.play=false;
		_this.rClickToStart.enabled=false;
	}
}
