/*
 * One step in a chain of dialogue frames. The frame marked firstFrame activates itself at start.
 * Activate applies its face, text, hide and background options to the controller. Deactivate hides
 * what it is set to hide, then activates nextFrame or, with none, ends the dialogue. With
 * timerToNext above zero a frame ends after that many seconds; with zero it waits a one-second
 * pause, then any key, showing the next button once the pause is over.
 */
using UnityEngine;
//----------------------------------------
//--------------------------
 public class HistoryDialogFrame : MonoBehaviour
   {
   public HistoryDialogFrame nextFrame;
   public bool firstFrame;
   public Mesh textGUI;
   public Material textMat;
   public bool showingFx;
   public Faces face;
   public GUICharactersPosition facePos;
   public bool hideDialogOnEnd;
   public bool hideFaceOnEnd;
   public bool hideDialog;
   public bool hideFace;
   public bool hideTextFon;
   public bool showTextFon;
   public bool allHideFace;
   public float timerToNext;
   public bool fastEnd;
   public bool endScene;
   public bool endFirstFinal;
   public bool showButExitToMenu;
   public bool blockButSkip;

   /// <summary>
   /// Minimum time before a key can advance a frame that waits for input.
   /// </summary>
   float pauseToSkip=1;
   public int fonId=-1;

   void Start()
     {
	  if(firstFrame)
		Activate();
     }
   void Update()
     {
	  if(activate)
		  if(HistoryDialogController._this.isPlaying)
	  {
	  // A zero timer means this frame waits for input instead of a countdown.
	  if(timerToNext==0)
		  {
           if(pauseToSkip>0)pauseToSkip-=Time.deltaTime;
           if(pauseToSkip<=0)HistoryDialogController._this.button.enabled=true;
           else HistoryDialogController._this.button.enabled=false;
		   if(pauseToSkip<=0 && Input.anyKey)Deactivate();
		  }

	 if(timerToNext>0)
	    {
		if((timerToNext-=Time.deltaTime)<=0) Deactivate();
        }
	  }
	 }
   bool activate;
   public void Deactivate()
     {
	 activate=false;
     ControllerInput.Clear();
	 if(hideDialogOnEnd)HistoryDialogController._this.HideDialog(facePos);
     if(hideFaceOnEnd)HistoryDialogController._this.HideFace(facePos);

	if(nextFrame!=null)nextFrame.Activate();
	else
	  {
	  HistoryDialogController._this.End();
       if(showButExitToMenu)
	     HistoryDialogController._this.buttonExitToMenu.GetComponent<Collider>().enabled=true;
	  }

     }

   public void Activate()
     {
	 activate=true;
     if(face!=Faces.None)HistoryDialogController._this.ShowFace(face,facePos,showingFx);
	 if(textGUI!=null)HistoryDialogController._this.ShowDialog(textGUI,textMat,facePos,showingFx);
     if(hideDialog)HistoryDialogController._this.HideDialog(facePos);
     if(hideFace)HistoryDialogController._this.HideFace(facePos);
	 if(hideTextFon)HistoryDialogController._this.TextFonHide();
	 if(showTextFon)HistoryDialogController._this.TextFonShow();
	 if(allHideFace)HistoryDialogController._this.HideAll();
	 // The next frame activates here, yet the steps below still run for this frame afterwards.
	 if(fastEnd)Deactivate();
	 if(fonId!=-1)HistoryDialogController._this.SetMatFon(fonId);
	 if(endScene)ScreenFade.SwitchScene(Scenes.NameSelectLevel,false);
	 // Loads the max-end final only when every level was fast-ended, storing the profile flag
	 // first; otherwise it returns to level select.
	 if(endFirstFinal)
	   {
        bool load=false;
        if(Scenes.IsFastEndAllLevel ())
	     {
         Profile.SetBool(Profile.Keys.FirstShowOverFastHistory,true,true);
         load=true;
	     }
       if(load)ScreenFade.SwitchScene(Scenes.NameFinalMaxEnd,false);
	   else
         ScreenFade.SwitchScene(Scenes.NameSelectLevel,false);
	   }
	 if(blockButSkip)
	   HistoryDialogController._this.buttonSkip.BlockButton=true;
     if(showButExitToMenu)
	    HistoryDialogController._this.buttonExitToMenu.BlockButton=false;
     }
   }
