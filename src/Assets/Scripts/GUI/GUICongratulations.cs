/*
 * Shows the end-of-level congratulations panel. Activate loads the panel, reads the no-timer mode
 * flag and arms a two-second delay, after which Update sets Show to true. Showing sets six target
 * scores, and every frame Update counts each displayed number up toward its target. The caption
 * depends on easy mode and on the level timer's red zone. In normal mode outside the red zone, a
 * star shrinks onto the panel, then the panel bumps in scale with a sound. Pushing the button
 * hides everything and loads the next level scene.
 */
using UnityEngine;

public class GUICongratulations : MonoBehaviour 
{
	private const float TIMER_TO_SHOW = 2;
	public MGUIButton button;
	public MGUINumberCollectionLine[] numbers;
	public Renderer[] text;
	public Renderer[] rendersHideOnEasy;
	public Renderer[] renders;
	public Renderer renderIsRecord;
	public AudioClip clipShock;
	public GameObject fxConfit;
	
	public bool pauseShowing;
    public float pauseShowingTimer;

	public Transform starTransform;
    public Renderer starRender;
    public GameObject prefFxFireworksOnScreen;
	
	private Vector3 panelStartScale;
	private bool starShow;
	
	bool shock;
	bool easyMode;
	
	bool activate;
	float[] numberTo, numberTic;
	GameObject confit;
	
	int oldScore;
	
	//============================
	Transform _transform;
	void Start()
	{		
		ControllerRent._this.FinishedLevel();
		_transform = transform;
		// Sets local x to 0 while taking y and z from the world position.
		_transform.localPosition = new Vector3(0,transform.position.y,transform.position.z);
		
		numberTo = new float[6];
		numberTic = new float[6];
		
		button.eventPushOnButton += Click;
		// Hides the panel and clears every number until the delayed show in Update.
		Show = false;
		
		panelStartScale = _transform.localScale;
		// The star starts at twice its scale; Update shrinks it until local x reaches 4, then
		// calls Shock.
		starTransform.localScale *= 2;
        starRender.enabled = false;
		
		// The level's score is read before Scenes.SaveDataLevel is called; Show later passes it to
		// Scores.IsLevelRecord.
		oldScore = Scores.GetScoresOnLevel(Scenes.GetNomberLevel());
		Scenes.SaveDataLevel();
	}
	
	void Click(MGUIButton b)
	{
		Show = false;
		Scenes.NextLevelScene();
	}
	
	void Update()
	{
		//отложенный показ
		if (pauseShowing)
        {
            if ((pauseShowingTimer -= Time.deltaTime) <= 0)
            {
                Show = true;
                pauseShowing = false;
            }
		}
		
		if (activate)
		{
			for (int i=0; i<numberTo.Length; i++)
			{
				// Slots 2 and 3 are skipped in easy mode because EasyMode cleared those lines.
				if(easyMode && i>=2 && i<=3) continue;
				
				if (numberTic[i]<numberTo[i])
				{
					// Lerp by 3*deltaTime closes a fixed share of the gap each frame, so the count
					// slows near the target; e.g. from 0 toward 100 at deltaTime 0.02 the first
					// frame reaches 6.
					numberTic[i]=Mathf.Lerp(numberTic[i],numberTo[i],3*Time.deltaTime);
					numbers[i].SetNumber(Mathf.RoundToInt(numberTic[i]));
				}
			}
			
			if(starShow)
			{
			    if(starTransform.localScale.x > 4)
        	    {
            	    // Shrinks 15 units per second on every axis; the first frame at or below 4
            	    // triggers Shock once, since later frames fail the x > 4 test.
            	    float a = 15 * Time.deltaTime;
                	starTransform.localScale -= new Vector3(a,a,a);
                	if(starTransform.localScale.x <= 4)Shock();
            	}
            
				if(shock)
				{
					// After Shock cut the panel by 0.1 per axis, it eases back to panelStartScale
					// at factor 2*deltaTime.
					_transform.localScale = Vector3.Lerp(_transform.localScale,panelStartScale,2*Time.deltaTime);
				}
			}
		}
	}
	
	void Shock()
	{
		Sound.Play(clipShock);
		shock = true;
		_transform.localScale = panelStartScale - new Vector3(0.1f,0.1f,0.1f);
	}
	
	bool Show
	{
		set
		{
			// activate gates all animation in Update; ScanScores runs on show, and on hide
			// ClearScores resets targets and counters to 0.
			activate=value;
			if(value)ScanScores();
			else ClearScores();
			
			button.BlockButton=!value;
			
			foreach (Renderer r in renders)
			{
				r.enabled=value;
			}
			
			if(!value)
			{
				foreach (MGUINumberCollectionLine l in numbers)
				{
					l.Clear();
				}
			}else{
				foreach (MGUINumberCollectionLine l in numbers)
				{
					l.SetNumber(1);
				}
			}
			
			// Both captions are turned off first, so at most one is turned back on below.
			text[0].enabled = text[1].enabled = false;
			
			if(value && easyMode)
			{
				EasyMode();
				text[0].enabled = value;
			}
			
			if(value && !easyMode){
				// In the red zone caption 0 shows with no star; otherwise caption 1 shows with the
				// star animation and a fireworks effect.
				text[GUILevelTimer.GetRedZone()?0:1].enabled = value;
				if(!GUILevelTimer.GetRedZone())
				{
					starRender.enabled = true;
					starShow = true;
                    Instantiate(prefFxFireworksOnScreen);
				}else{
					starRender.enabled = false;
				}
			}
			
			renderIsRecord.enabled = false;
			if(value && Scores.IsLevelRecord(oldScore)){
				renderIsRecord.enabled = true;
			}
			
			if(value)
			{
				// Keeps the confetti instance so a later hide can destroy it.
				confit = Instantiate(fxConfit);
			}else if(confit!=null){
				Destroy(confit);
			}
			
			GetComponent<Collider>().enabled = value;
		}
	}
	
	//==============================
	void ClearScores()
	{
		for (int i=0; i<numberTo.Length; i++)
		{
			numberTo[i]=0;
			numberTic[i]=0;
		}
	}
	//==============================
	void ScanScores()
	{
		numberTo[0]=Scores.GetScores(ScoresType.Level);
		
		numberTo[1]=Scores.GetScores(ScoresType.FreeGoods);
		
		numberTo[2]=Scores.GetScores(ScoresType.FastGame);
		
		numberTo[3]=Scores.GetScores(ScoresType.FreeTime);
		// Slot order matches numbers[]; slot 4 reads NewCalcLevelNoTime instead of NewCalcLevel in
		// easy mode.
		if(!easyMode) numberTo[4]=Scores.GetScores(ScoresType.NewCalcLevel);
		else numberTo[4]=Scores.GetScores(ScoresType.NewCalcLevelNoTime);
		numberTo[5]=Scores.GetScores(ScoresType.Global);
		
		for (int i=0; i<numberTo.Length; i++)
		{
			// Shows the current counters, 0 after ClearScores, so Update counts up from there.
			numbers[i].SetNumber(Mathf.RoundToInt(numberTic[i]));
		}
	}
	//==============================
	void EasyMode()
	{
		foreach (Renderer r in rendersHideOnEasy)
		{
			r.enabled=false;
		}
	
		numbers[2].Clear();
		numbers[3].Clear();
	}
	
	public static void Activate()
	{
		// Only configures the loaded panel's component; its Start and Update then run the delayed
		// show.
		GUICongratulations c = MGUIPanelLoader.LoadPanel(MGUIPanels.Congratulations).GetComponent<GUICongratulations>();
		
		// The profile default of true means easy mode when the key is unset.
		c.easyMode = Profile.GetBool(Profile.Keys.GameModeNoTime, true);
		
		c.pauseShowing = true;
		c.pauseShowingTimer = TIMER_TO_SHOW;
		
		ControllerMusic.Win();
	}
}
