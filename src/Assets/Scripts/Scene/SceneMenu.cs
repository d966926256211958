/*
 * Wires the main menu's buttons to handlers that either switch scene through a fade or load an
 * overlay panel. Awake publishes the instance in the static _this and OnDestroy clears it. Start
 * indexes buttons by ElementMenu values, so the order of the inspector array has to match that
 * enum. The Play handler picks its target from two profile flags and blocks every button once it
 * has started a scene switch.
 */
using UnityEngine;

public class SceneMenu : MonoBehaviour {

	public MGUIButton[] buttons;
	
	// Базовый инстанс
	public static SceneMenu _this;
	
	void Awake() {
		_this = this;
	}
	
	void OnDestroy() {
		_this = null;
	}
	
	void Start () {
		// Each ElementMenu value used here must be a valid index into buttons, or Start throws
		// before any later handler is subscribed.
		buttons[(int) ElementMenu.BUTTON_PLAY].eventPushOnButton    += ClickPlay;
		buttons[(int) ElementMenu.BUTTON_OPTIONS].eventPushOnButton += ClickOptions;
		buttons[(int) ElementMenu.BUTTON_GM].eventPushOnButton      += ClickGameMode;
		buttons[(int) ElementMenu.BUTTON_SCORE].eventPushOnButton   += ClickRecords;
		buttons[(int) ElementMenu.BUTTON_OUR_GAME].eventPushOnButton+= ClickButtomOurGame;
		buttons[(int) ElementMenu.BUTTON_EXIT].eventPushOnButton    += ClickExit;
		buttons[(int) ElementMenu.BUTTON_BUY].eventPushOnButton     += ClickButtomBuy;
		buttons[(int) ElementMenu.BUTTON_PROFILE].eventPushOnButton += ClickProfile;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Кнопка - купить полную версию
	/// </summary>
	void ClickButtomBuy(MGUIButton b) {
		ScreenFade.SwitchScene(Scenes.NameDemoSpecialScreen);
	}
	/// <summary>
	/// Кнопка - наши игры
	/// </summary>
	void ClickButtomOurGame(MGUIButton b) {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	/// <summary>
	/// Кнопка - играть
	/// </summary>
	public void ClickPlay(MGUIButton b) {
		// When GameModeFirstOpenPanel reads true, Play switches scene at once; otherwise it opens
		// the game-mode panel. ClickGameMode sets this flag, so after that panel has been opened
		// once, Play goes straight to a scene.
		if (Profile.GetBool(Profile.Keys.GameModeFirstOpenPanel, true)) {
			// The first time FirstShowHistory reads false, the flag is saved and the History scene
			// plays; every later press goes to level selection instead.
			if (Profile.GetBool(Profile.Keys.FirstShowHistory, true)) {
				ScreenFade.SwitchScene(Scenes.NameSelectLevel);
			} else {
				Profile.SetBool(Profile.Keys.FirstShowHistory, true, true);
				ScreenFade.SwitchScene(Scenes.NameHistory);
			}
			// Sets BlockButton on every menu button once a scene switch has begun.
			BlockButtons();
		} else {
			MGUIPanelLoader.LoadPanel(MGUIPanels.SelectGameMode);
		}
	}
	/// <summary>
	/// Кнопка - настройки
	/// </summary>
	void ClickOptions(MGUIButton b) {
		MGUIPanelLoader.LoadPanel(MGUIPanels.Options);
	}
	/// <summary>
	/// Кнопка - режим игры
	/// </summary>
	void ClickGameMode(MGUIButton b) {
		// Saving the flag here makes later Play presses skip the game-mode panel.
		Profile.SetBool(Profile.Keys.GameModeFirstOpenPanel, true, true);
		MGUIPanelLoader.LoadPanel(MGUIPanels.SelectGameMode);
	}
	/// <summary>
	/// Кнопка - рекорды
	/// </summary>
	void ClickRecords(MGUIButton b) {
		MGUIPanelLoader.LoadPanel(MGUIPanels.Scores);
	}
	/// <summary>
	/// Кнопка - выход
	/// </summary>
	void ClickExit(MGUIButton b) {
		MGUIPanelLoader.LoadPanel(MGUIPanels.QuestionExit);
	}
	/// <summary>
	/// Кнопка - профили игроков
	/// </summary>
	void ClickProfile(MGUIButton b) {
		MGUIPanelLoader.LoadPanel(MGUIPanels.Profile);
	}
	
	void BlockButtons() {
		foreach(MGUIButton b in buttons) {
			b.BlockButton = true;
		}
	}
}
