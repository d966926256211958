/*
 * Fades a black full-screen material in and out by animating the alpha of its _TintColor, and uses
 * the fade to black to cover scene changes and quitting. The static members act on the single live
 * instance, so one must exist in the scene before they are used. Update advances alpha with
 * TimePause.deltaTime, so the fade also runs while paused, and on reaching full black it loads the
 * requested scene or quits.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour 
{
	//===========================================================
	private const string NAME_COLOR = "_TintColor";
	private const float ALPHA_SPEED = 1.5f;
	
	//===========================================================
	public bool startFade;
	public bool startOnlyBlack;
	private static ScreenFade _this;
	private bool playAlpha;
	private bool fade;
	private float alpha;
	private bool switchScene;
	private bool quitGame;
	private string switchSceneName;
	private bool switchSceneInLoading;
	private Renderer _renderer;
	private Material _renMat;
	private float speed;
	private bool switchingScene;
	
	//===========================================================
	public static bool Playing
	{
		get { return _this.playAlpha; }
	}
	
	//===========================================================
	public static bool Fade
	{
		set
		{
			_this.speed = ALPHA_SPEED;
			// запуск проигрывания альфы
			_this.fade = value;
			// true fades to black from alpha 0, and false reveals from alpha 1; at the default
			// speed of 1.5, a full run takes about 0.67 s.
			_this.playAlpha = true;

			// если затуханае альфа стартует с нуля
			if (value == true) _this.alpha = 0;
			else _this.alpha = 1;
		}
	}

	//===========================================================
	// переключить сцену
	public static void SwitchScene(string scene, bool loading = false)
	{
		SwitchScene(scene, loading, ALPHA_SPEED);
	}
	
	//===========================================================
	// переключить сцену
	public static void SwitchScene(string scene, bool loading, float alphaSpeed)
	{
		// Nothing in this class sets switchingScene back to false, so only the first switch or
		// quit request on this instance takes effect.
		if (_this.switchingScene == false)
		{
			Fade = true;
			_this.switchingScene = true;
			// This must follow the Fade call, which resets speed to ALPHA_SPEED.
			_this.speed = alphaSpeed;
			_this.switchScene = true;
			_this.switchSceneName = scene;
			_this.switchSceneInLoading = loading;
		}
	}
	
	//===========================================================
	// выйти из игры
	public static void QuitGame()
	{
		if (_this.switchingScene == false)
		{
			// длшуар настроек на случай выхода в тот момент когда они открыты
			ControllerMusic.ExitGame();
			Fade = true;
			_this.switchingScene = true;
			_this.speed = 1; // выстваляем скорость анимации 1, без нее игра не выходит из паузы
			_this.quitGame = true;
		}
	}

	//===========================================================
	private void Awake()
	{
		_this = this;
		useGUILayout = false;
	}
	
	//===========================================================
	private void OnDestroy()
	{
		_this = null;
	}

	//===========================================================
	private void Start()
	{
		speed = ALPHA_SPEED;
		
		_renderer = GetComponent<Renderer>();
		_renMat = _renderer.material;
		
		playAlpha = false;
		
		// установка при старте игры
		if (startFade)
		{
			Fade = false;
			_renderer.enabled = true;
			// Alpha is 1 here, so the first frame is fully black before the reveal starts.
			_renMat.SetColor(NAME_COLOR, new Color(0, 0, 0, alpha));
		}
		// показывается черный экран, используется в качестве заставки
		if (startOnlyBlack)
		{
			_renderer.enabled = true;
			_renMat.SetColor(NAME_COLOR, new Color(0, 0, 0, 1));
		}
	}

	//===========================================================
	private void Update()
	{
		// если активен основной полигон с удвоорм
		if (playAlpha)
		{
			_renderer.enabled = true; // включение проигрывания полигона
			
			if (fade) alpha += speed * TimePause.deltaTime;
			else alpha -= speed * TimePause.deltaTime;
			
			if (fade == false && alpha <= 0)
			{
				_renderer.enabled = false;
				alpha = 0;
				playAlpha = false;
			}
			
			if (fade && alpha >= 1) 
			{
				alpha = 1;
				playAlpha = false;
				if (switchScene) 
				{
					// The game is unpaused before loading so the next scene runs at a time scale
					// of 1.
					TimePause.Pause = false;
					// With loading set, the switch goes through Loading.Level, which opens the
					// Loading scene first.
					if (switchSceneInLoading == false) Application.LoadLevel(switchSceneName);
					else Loading.Level = switchSceneName;
				}
				if (quitGame) Application.Quit();
			}

			_renMat.SetColor(NAME_COLOR, new Color(0, 0, 0, alpha));
		} // конец активности удара
	}
}
