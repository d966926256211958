/*
 * Runs the level-selection screen. Clicking a book moves the marker to it and hides the info
 * panel; 0.1 seconds later the panel is filled with that level's number, scores, preview and
 * locked or unfinished state, and eases back into place. Play and Back switch scene and block
 * every button. On start the marker goes on the book before the first closed level, or on the last
 * book when all are open. _this exposes the instance, and GetSelectBook gives the one-based number
 * of the level last shown.
 */
using UnityEngine;

public class SceneSelectLevel : MonoBehaviour {
	
	public MGUIButton[] buttons;
	public MGUIButton[] buttonsBooks;
	
	public Transform trLevelInfo;
	public Transform trLevelMetka;
	public Renderer levelScreen;
	public Texture[] levelTextures;
	public Renderer levelStar;
	public Renderer levelTextExpert;
	public Renderer levelTextEnd;
	public Renderer levelTextNoEnd;
	public Renderer levelTextLocked;
	public Renderer[] levelRenders;
	public TextMesh levelNomber;
	public TextMesh levelScores;
	public TextMesh levelScoresAll;
	public Renderer renderFadeBut;
	
	int showBookId            = -1;
	int selectClickBook; // при клике счетчик начинается с нуля, поэтому тут + 1
	bool showBook;
	bool showingBook;
	float showBookTimer;
	public BookButton oldBook;
	
	// Базовый инстанс
	public static SceneSelectLevel _this;
	
	void Awake() {
		_this = this;
	}
	
	void OnDestroy() {
		_this = null;
	}
	
	void Start () {
		buttons[0].eventPushOnButton += ClickPlay;
		buttons[1].eventPushOnButton += ClickBack;
		foreach(MGUIButton b in buttonsBooks) {
			b.eventPushOnButton += ClickBook;
		}
		
		// When this flag reads true, the history dialog is ended at once and Play and Back are
		// unblocked; otherwise the flag is saved so that later visits take the first branch.
		if (Profile.GetBool(Profile.Keys.FirstShowHistorySelectLevel, true)) {
			HistoryDialogController._this.End();
			buttons[0].BlockButton = false;
			buttons[1].BlockButton = false;
		} else {
			Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true, true);
		}
		
		Show = false;
		
		// Поиск последней не открытой книги
		bool[] levelOpen = Profile.GetLineBool(Profile.Keys.LevelOpen, true);
		// Trace: with levelOpen {true, true, false, ...} the loop stops at i = 2 and showBookId
		// becomes 1, the second book. If every entry is true, the last index is bumped by one, so
		// showBookId points at the last book.
		for (int i = 0; i < levelOpen.Length; i++) {
			if (!levelOpen[i] || i == levelOpen.Length - 1) {
				if (levelOpen[i] && i == levelOpen.Length - 1) {
					i += 1;
				}
				showBookId = i - 1;
				oldBook    = (BookButton) buttonsBooks[showBookId];
				oldBook.ShowMetka = true;
				break;
			}
		}
	}
	
	void Update () {
		// While Play stays blocked, this waits until the history dialog stops playing, then
		// unblocks Play and Back.
		if (buttons[0].BlockButton && !HistoryDialogController._this.isPlaying) {
			buttons[0].BlockButton = false;
			buttons[1].BlockButton = false;
		}
		if (showBook) {
			// After the 0.1 second delay the panel is tilted to 7 degrees on z and filled; the
			// easing below then turns it back to 0.
			if ((showBookTimer += Time.deltaTime) >= 0.1f) {
				showBook = false;
				trLevelInfo.localEulerAngles = new Vector3(0, 180, 7);
				ShowBookInfo(showBookId);
			}
		}
		if (showingBook) {
			trLevelInfo.localEulerAngles = Vector3.Lerp(trLevelInfo.localEulerAngles, new Vector3(0, 180, 0), 10 * Time.deltaTime);
		}
	}
	
	
	
	void ShowBookInfo(int id) {
		Show                     = true;
		levelNomber.text         = (id + 1).ToString();
		levelScores.text         = Scores.GetScoresOnLevel(id + 1).ToString();
		levelScoresAll.text      = Profile.GetInt(Profile.Keys.PlayerScores, true).ToString();
		levelScreen.material.SetTexture("_MainTex", levelTextures[id]);
		
		// Экранчик
		levelStar.enabled = levelTextExpert.enabled  = Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)[id];
		
		// Если не открыт уровень 
		bool lockedLevel            = !Profile.GetLineBool(Profile.Keys.LevelOpen, true)[id];
		bool noEndLevel          = !Profile.GetLineBool(Profile.Keys.LevelEnd, true)[id];
		if (lockedLevel) {
			// A locked level shows the texture at index Profile.MAX_LEVEL, so levelTextures needs
			// MAX_LEVEL + 1 entries.
			levelScreen.material.SetTexture("_MainTex", levelTextures[Profile.MAX_LEVEL]);
		}
		// The fade overlay and its collider are switched on only for a locked level.
		renderFadeBut.enabled              = lockedLevel;
		renderFadeBut.GetComponent<Collider>().enabled = lockedLevel;
		
		levelTextLocked.enabled = levelTextNoEnd.enabled = false;
		
		if (lockedLevel) {
			levelTextLocked.enabled = true;
		} else if (noEndLevel) {
			levelTextNoEnd.enabled = true;
		}
		
		// Locked or unfinished levels hide the number and score renderers and clear both score
		// texts filled in above.
		if (lockedLevel || noEndLevel) {
			levelRenders[(int) ElementSelectLevel.NOMBER_LEVEL].enabled = false;
			levelRenders[(int) ElementSelectLevel.SCORES_ALL].enabled = false;
			levelRenders[(int) ElementSelectLevel.SCORES_SPRITE_ALL].enabled = false;
			levelRenders[(int) ElementSelectLevel.SCORES_SPRITE_TEXT].enabled = false;
			
			levelScores.text = string.Empty;
			levelScoresAll.text = string.Empty;
		}
		
		// Stores the level as a one-based number for GetSelectBook.
		selectClickBook   = (id + 1);
	}
	
	void ClickBook(MGUIButton b) {
		// A click on the book that is already shown is ignored; a click during the 0.1 second
		// delay restarts the delay for the clicked book.
		if (showBookId != b.ButtonID || !showingBook) {
			if (oldBook != null) {
				oldBook.ShowMetka = false;
			}
			BookButton newBook = (BookButton) b;
			oldBook = newBook;
			newBook.ShowMetka = true;
			
			trLevelMetka.localPosition = new Vector3(
				newBook.bookTransform.position.x,
				newBook.bookTransform.position.y,
				newBook.bookTransform.position.z + 0.1f
			);
			
			showBook   = true;
			showBookTimer = 0;
			Show = false;
			showBookId = b.ButtonID;
			
		}
	}
	
	public int GetSelectBook {
		get {
			return selectClickBook;
		}
	}
	
	void ClickPlay(MGUIButton b) {
		// In demo mode a level past DEMO_COUNT_LEVEL goes to the demo screen: book index 7 is
		// level 8, and 8 > 7.
		if (Scenes.DEMO_MODE && showBookId + 1 > Scenes.DEMO_COUNT_LEVEL) {
			BlockButtons();
			ScreenFade.SwitchScene(Scenes.NameDemoSpecialScreen, true);
			return;
		}
		ControllerMusic.StopSmooth();
		// Level scenes are named "Level" followed by the one-based level number.
		ScreenFade.SwitchScene("Level" + (showBookId + 1), true);
		BlockButtons();
	}
	
	void ClickBack(MGUIButton b) {
		ScreenFade.SwitchScene(Scenes.NameMenu);
		BlockButtons();
	}
	
	void BlockButtons() {
		foreach(MGUIButton b in buttons) {
			b.BlockButton = true;
		}
		foreach(MGUIButton b in buttonsBooks) {
			b.BlockButton = true;
		}
	}
	
	/// <summary>
	/// Write-only switch: it sets showingBook, which drives the easing in Update, toggles every
	/// levelRenders entry and, when hiding, clears the three texts.
	/// </summary>
	bool Show {
		set {
			showingBook = value;
			foreach(Renderer r in levelRenders) {
				r.enabled = value;
			}
			if (!value) {
				levelNomber.text    = string.Empty;
				levelScores.text    = string.Empty;
				levelScoresAll.text = string.Empty;
			}
		}
	}
}
