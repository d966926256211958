/*
 * One tutorial step set up in the inspector. Activate pushes its job settings into the
 * HelpController, shows or hides character faces, dialog and the next button, points the
 * controller's arrows, and may end the step at once. While the step is active and the game not
 * paused, Update ends it when any configured condition is met. EndHelpElement hides what it was
 * told to, resets the controller and asks it for the next step. The static _this tracks the
 * current step for EventEndHelpElement.
 */
using UnityEngine;

public class HelpElement : MonoBehaviour 
{
	public bool showGUI;
	public Mesh textGUI;
	public Material textMat;
	public Faces face;
	public GUICharactersPosition facePos;
	
	public bool hideDialog, hideDialogOnEnd, hideFace, hideFaceOnEnd, allHideFace;
	
	public bool showButtonNext;
	public float pause;
	
	public bool blockClickOnJob;
	public Job job;
	public bool clickOnJob;
	
	public JobStatus waitingJobStatus;
	public Jobs waitingClickOnJobs;
	
	public bool waitingFreeWorker;
	public bool fastTrainShow;
	public bool skipIsNoTimer;
	public bool endOnSimaphoreStopTrain;
	public Goods goodsWaiting;
	public int goodsCount;
	public bool goodsIs;
	
	public JobMail showMail;
	
	public bool arrowOnGUI;
	public Transform[] arrowIn;
	public Vector3 arrowMoveCenter;
	public float[] arrowAngle;
	
	public bool endInActivate;
	
	public TipEvent tipEvent;
	
	public bool playFx;
	
	public bool showClickToStart, skipClickToStart;

	public enum TipEvent
	{
		None,
		buidSelectBuilding,
		clickInBuildBuilding,
		eventUpOldBuilding,
		startBuidRoad,
		
		homePopulationFoundStructure,
		eventWorkFarm,
		
		clickInBuildingOfArrow,
		
		eventIsFlour,
		
		firstFire,
		firstBandits,
		
		takeArmor
	}
	
	
	//======================
	HelpController helpController;
	bool activate;
	static HelpElement _this;
	//======================
	void Update () 
	{
		if(activate && !TimePause.Pause)
		{
			if(pause>0)
			{
				// pause acts as a timeout; 0 or less disables it.
				pause-=Time.deltaTime;
				if(pause<=0)
				{
					EndHelpElement();
				}
			}
			
			if(showButtonNext && ControllerInput.Push)
			{
				EndHelpElement();
			}
			
			if(waitingJobStatus != JobStatus.None
				&& job !=null
				&& job.Status == waitingJobStatus)
			{
				EndHelpElement();
			}
			
			if(goodsWaiting!=Goods.None
				&& Bank.IsGoods(goodsWaiting, goodsCount) == goodsIs)
			{
				EndHelpElement();
			}
			
			if(waitingFreeWorker && BuildingWorkCenter._this.IsFreeWorker)
			{
				EndHelpElement();
			}
			
			if(fastTrainShow)
			{
				ControllerRent._this.ActivateRent();
				// Rent is opened once, then the flag is cleared.
				fastTrainShow=false;
			}
			
			if(endOnSimaphoreStopTrain)
			{
				if(JobSimaphore.IsTrain)
				{
					EndHelpElement();
				}
			}
		}
	}
	
	public void Deactivate()
	{
		// Clears input so the push that ended this step is not read by the next one.
		ControllerInput.Clear();
		
		_this=null;
		activate=false;
		
		helpController.BlockClickOnJob=false;
		helpController.SetClickOnJob=false;
		helpController.SetJob(null);
		HelpController.WaitingClickOnJobs = Jobs.None;
	}
	
	public void EndHelpElement()
	{
		// The guard keeps several conditions met in one frame from advancing the sequence more
		// than once.
		if(!activate) return;
		if(hideDialogOnEnd)GUICharactersGame._this.HideDialog(facePos);
		if(hideFaceOnEnd)GUICharactersGame._this.HideFace(facePos);
		Deactivate();
		helpController.NextElement();
	}
	
	//================================
	public void Activate(HelpController hc)
	{
		activate=true;
		
		_this = this;
		helpController=hc;
		
		helpController.Show = showGUI;
		
		helpController.BlockClickOnJob = blockClickOnJob;
		helpController.SetClickOnJob = clickOnJob;
		helpController.SetJob(job);
		HelpController.WaitingClickOnJobs = waitingClickOnJobs;
		
		if(face!=Faces.None)GUICharactersGame._this.ShowFace(face, facePos);
		if(textGUI!=null)GUICharactersGame._this.ShowDialog(textGUI, textMat, facePos);
		if(hideDialog)GUICharactersGame._this.HideDialog(facePos);
		if(hideFace)GUICharactersGame._this.HideFace(facePos);
		if(facePos!=GUICharactersPosition.None)
		{
			if(showButtonNext)GUICharactersGame._this.ShowButtonNext(facePos);
			else GUICharactersGame._this.HideButtonNext(facePos);
		}
		
		if(showClickToStart)
		{
			GUILevelTimer.ActivateClickToStart();
		}
		
		if(skipClickToStart)
		{
			GUILevelTimer.SkipClickToStart();
		}
		
		if(allHideFace)
		{
			GUICharactersGame._this.HideAll();
		}
		
		helpController.ArrowsHide();
		// arrowIn, arrowAngle and the controller's arrow array are indexed together, so the latter
		// two need at least as many entries as arrowIn.
		for(int i=0; i<arrowIn.Length; i++)
		{
			helpController.arrow[i].SetArrowIn(arrowIn[i], arrowAngle[i], arrowMoveCenter, arrowOnGUI);
		}
		
		if(skipIsNoTimer && !BalanceLevel._this.isTimer)
		{
			// On levels without a timer the step ends right after its display setup, before sound
			// and mail.
			EndHelpElement(); return;
		}
		
		if(playFx)
		{
			helpController.PlayFX();
		}
		
		if(showMail!=null)
		{
			ControllerJobMail.ShowInHelp(showMail);
		}
		
		if(endInActivate)
		{
			// Ends after all setup, which activates the next step from inside this call.
			EndHelpElement();
		}
	}
	
	public static void Events(MGUIButton button)
	{
		if (_this!=null)
		{
		}
	}
	
	public static void EventEndHelpElement()
	{
		if(_this!=null)
		{
			_this.EndHelpElement();
		}
	}
}
