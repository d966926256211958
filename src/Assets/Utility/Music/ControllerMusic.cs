/*
 * Runs a scene's background music as a small state machine over the shared Music player and the
 * ambience player. In a Menu scene it only starts the menu clip when nothing is already playing.
 * In a gameplay scene, Start picks the first state and the theme's looping ambience clip, and each
 * Update lets the timer method for the current state move to the next state once its time runs
 * out. ActivateStadia is the one place that switches state, resets the timer and picks clips and
 * durations. Static methods reach the live instance through _this, so code elsewhere can switch to
 * game-over, time-over or win music.
 */
using UnityEngine;

public class ControllerMusic : MonoBehaviour
{
	public enum MusicTheme {Menu, GamePlaySummer, GamePlayWinter, GamePlayDesert};
	public enum MusicStadia {Gameplay, TimeOver, GameOver, Win, Slow, AmbiencePause, AmbienceOnly};

	public MusicTheme theme;
	public bool stopInEndScene;
	public bool startSlowClip;
	public bool rndTimeStart;
	public AudioClip clipMenu;
	public AudioClip clipGamePlaySummer;
	public AudioClip clipGamePlayWinter;
	public AudioClip clipGamePlayDesert;
	public AudioClip clipTimeOver;
	public AudioClip clipGameOver;
	public AudioClip clipWin;
	public AudioClip clipSlow;
	public AudioClip clipAmbienceSummer;
	public AudioClip clipAmbienceWinter;
	public AudioClip clipAmbienceDesert;

	private Music music;
	private MusicStadia stadiaGameplay;
	private float timer;
	private float timeToNextClip;
	/// <summary>
	/// Counts the gameplay stints left before a break (AmbiencePause or Slow); see the trace in
	/// ActivateStadia.
	/// </summary>
	private int clipsToPause; 
	/// <summary>
	/// Set after the first ActivateStadia; it decides whether a gameplay clip crossfades over the
	/// current music or fades in from silence.
	/// </summary>
	private bool musicPlaying;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the static methods do nothing or throw while it is
	/// null.
	/// </summary>
	private static ControllerMusic _this;

	void Awake()
	{
		_this = this;
		useGUILayout = false;
		// GetMusic builds the player on first use on an object kept across scene loads, so music
		// can carry over from scene to scene.
		music = Music.GetMusic();
	}

	void Start()
	{
		if(theme == MusicTheme.Menu)
		{
			// Skipping when already playing lets menu music run on unbroken between menu scenes.
			if(!music.Playing)
				music.PlaySmooth(clipMenu, rndTimeStart, 1);
		}

		if(theme != MusicTheme.Menu)
		{			
			if(startSlowClip)
				ActivateStadia(MusicStadia.Slow);
			else
				ActivateStadia(MusicStadia.Gameplay);

			if(theme == MusicTheme.GamePlayDesert)
				MusicAmbience.Instance.Play(clipAmbienceDesert);
			if(theme == MusicTheme.GamePlaySummer)
				MusicAmbience.Instance.Play(clipAmbienceSummer);
			if(theme == MusicTheme.GamePlayWinter)
				MusicAmbience.Instance.Play(clipAmbienceWinter);
		}
	}

	void Update()
	{
		if(theme != MusicTheme.Menu)
		{
			// At most one of these four does anything per frame, since each checks for its own
			// stadia.
			CiklNatureOnly();
			CiklGameplay();
			CiklNaturePause();
			CiklSlow();
		}
	}

	void OnDestroy()
	{
		_this = null;
		// Without stopInEndScene the persistent player keeps playing into the next scene.
		if(stopInEndScene && music != null)
			music.StopSmooth(1);
	}

	//цикл подключения фона
	void CiklNatureOnly()
	{
		if(stadiaGameplay == MusicStadia.AmbienceOnly)
		{
		}
	}

	//цикл активации музыки геймплея
	void CiklGameplay()
	{
		if(stadiaGameplay == MusicStadia.Gameplay)
		{
			timer += Time.deltaTime;
			if(timer >= timeToNextClip)
				ActivateStadia(MusicStadia.Gameplay);
		}
	}

	//цикл паузы с фоном
	void CiklNaturePause()
	{
		if(stadiaGameplay == MusicStadia.AmbiencePause)
		{
			timer += Time.deltaTime;
			if(timer >= timeToNextClip)
				ActivateStadia(MusicStadia.Slow);
		}
	}

	//цикл медленной музыки
	void CiklSlow()
	{
		if(stadiaGameplay == MusicStadia.Slow)
		{
			timer += Time.deltaTime;
			if(timer >= timeToNextClip)
				ActivateStadia(MusicStadia.Gameplay);
		}
	}

	//активировать варианты игры
	private void ActivateStadia(MusicStadia s)
	{
		// Each state counts its time from zero, compared against the timeToNextClip set below.
		timer = 0;

		if (s == MusicStadia.Gameplay)
		{
			// Trace: the first Gameplay call turns 0 into 1 and plays a clip; when that time runs
			// out the next call turns 1 into 0 and breaks into AmbiencePause or Slow. Both lead
			// back to Gameplay, where 0 becomes 1 again, so one gameplay stint alternates with one
			// break.
			if(clipsToPause == 0)
			{
				clipsToPause = 1;
			}
			else
			{
				clipsToPause --;
				if(clipsToPause == 0)
				{					
					// Random.Range with ints excludes the upper bound, so this is 0 or 1 with even
					// odds.
					if(Random.Range(0, 2) == 0)
						s = MusicStadia.AmbiencePause;
					else 
						s = MusicStadia.Slow;
				}
			}

			if(s == MusicStadia.Gameplay)
			{
				AudioClip cl = null;
				if(theme == MusicTheme.GamePlaySummer)
					cl = clipGamePlaySummer;
				if(theme == MusicTheme.GamePlayDesert)
					cl = clipGamePlayDesert;
				if(theme == MusicTheme.GamePlayWinter)
					cl = clipGamePlayWinter;

				if(musicPlaying)
					music.PlayReplace(cl, false, 0.2f);					
				else
					music.PlaySmooth(cl, false, 0.2f);

				// The source loops, so the clip can run past its end. A 60 s clip plays for 60 to
				// 120 s.
				timeToNextClip = cl.length * Random.Range(1f, 2f);
			}
		}

		if (s == MusicStadia.Slow)
		{
			if(music.Playing)
				music.PlayReplace(clipSlow, false, 0.2f);					
			else
				music.PlaySmooth(clipSlow, false, 0.2f);
			// A 60 s slow clip runs for 48 to 72 s before gameplay music returns.
			timeToNextClip = clipSlow.length * Random.Range(0.8f, 1.2f);
		}

		if(s == MusicStadia.AmbiencePause)
		{
			music.StopSmooth(1);
			// 3 to 10 s with only ambience audible, then CiklNaturePause moves on to Slow.
			timeToNextClip = Random.Range(3f, 10f);
		}

		// No Cikl method handles GameOver, TimeOver or Win, so these states last until
		// ActivateStadia is called again.
		if(s == MusicStadia.GameOver)
		{
			if(music.Playing)
				music.PlayReplace(clipGameOver, false, 1f);					
			else
				music.PlaySmooth(clipGameOver, false, 1f);
		}

		if(s == MusicStadia.TimeOver)
		{
			if(music.Playing)
				music.PlayReplace(clipTimeOver, false, 1f);					
			else
				music.PlaySmooth(clipTimeOver, false, 1f);
		}

		if(s == MusicStadia.Win)
		{
			if(music.Playing)
				music.PlayReplace(clipWin, false, 1f);					
			else
				music.PlaySmooth(clipWin, false, 1f);
		}

		// CiklNatureOnly does nothing, so the music stays silent until NatureOnlyOff.
		if(s == MusicStadia.AmbienceOnly)
		{
			music.StopSmooth(1);
		}

		musicPlaying = true;
		stadiaGameplay = s;
	}		

	public static void StopSmooth()
	{
		if(_this != null)
			_this.music.StopSmooth(1);
	}
	
	public static void ExitGame()
	{
		if(_this != null)
			_this.music.StopSmooth(1);
	}

	public static void GameOver()
	{
		// The check keeps a repeated call from restarting the same end clip.
		if(_this != null && _this.stadiaGameplay != MusicStadia.GameOver)
			_this.ActivateStadia(MusicStadia.GameOver);
	}

	public static void TimeOver()
	{
		if(_this != null && _this.stadiaGameplay != MusicStadia.TimeOver)
			_this.ActivateStadia(MusicStadia.TimeOver);
	}

	public static void Win()
	{
		if(_this != null && _this.stadiaGameplay != MusicStadia.Win)
			_this.ActivateStadia(MusicStadia.Win);
	}
	
	public static void NatureOnlyOn()
	{
		if(_this.theme != MusicTheme.Menu)
			_this.ActivateStadia(MusicStadia.AmbienceOnly);
	}
	
	public static void NatureOnlyOff()
	{		
		if(_this.theme != MusicTheme.Menu)
		{
			// With the counter at zero, ActivateStadia plays a gameplay clip at once instead of
			// going into a break.
			_this.clipsToPause = 0;
			_this.ActivateStadia(MusicStadia.Gameplay);
		}
	}
}
