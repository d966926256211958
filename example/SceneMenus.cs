/*
 * Builds the main menu, the three story scenes and the level select at run time, creating objects
 * through Make and wiring each controller's fields by hand. Every scene starts from Stage() as its
 * GUI root and adds a music controller with the menu theme. The story scenes all go through
 * StoryScene and Story, which build a HistoryDialogController and a chain of HistoryDialogFrames
 * linked from last to first. SelectLevelScene also builds a one-line story before its
 * SceneSelectLevel, then lays out one book button per level.
 */
using System;
using System.Linq;
using UnityEngine;

// The menu scenes: the main menu, the story scenes (History, FinalFirst, FinalMaxEnd) and the level select.
public static partial class SceneBuilders
{
	/// <summary>ControllerMusic with every clip named after its part; the Music object it drives is kept across scenes.</summary>
	public static ControllerMusic MusicController(ControllerMusic.MusicTheme theme)
	{
		// The clip names set here are the ones the tests read back from the playing AudioSource,
		// such as MenuTheme, SummerTheme, TimeOverTheme and WinTheme.
		ControllerMusic m = Make.Obj("ControllerMusic").AddComponent<ControllerMusic>();
		m.theme = theme;
		m.clipMenu = Make.Clip("MenuTheme", 60);
		m.clipGamePlaySummer = Make.Clip("SummerTheme", 60);
		m.clipGamePlayWinter = Make.Clip("WinterTheme", 60);
		m.clipGamePlayDesert = Make.Clip("DesertTheme", 60);
		m.clipTimeOver = Make.Clip("TimeOverTheme", 10);
		m.clipGameOver = Make.Clip("GameOverTheme", 10);
		m.clipWin = Make.Clip("WinTheme", 10);
		m.clipSlow = Make.Clip("SlowTheme", 40);
		m.clipAmbienceSummer = Make.Clip("SummerAmbience", 30);
		m.clipAmbienceWinter = Make.Clip("WinterAmbience", 30);
		m.clipAmbienceDesert = Make.Clip("DesertAmbience", 30);
		return m;
	}

	/// <summary>ControllerSound: a clip for every SoundBase value.</summary>
	public static ControllerSound SoundBank()
	{
		ControllerSound s = Make.Obj("ControllerSound").AddComponent<ControllerSound>();
		// Enum.GetNames returns the names sorted by underlying value, so entry i is the clip for
		// the i-th SoundBase value, and a new enum member gets its clip with no change here.
		s.soundBase = Enum.GetNames(typeof(SoundBase)).Select(n => Make.Clip(n)).ToArray();
		return s;
	}

	static void MenuScene()
	{
		Transform gui = Stage();
		// A Localization object is made only when none exists yet, so coming back to the menu does
		// not add a second one.
		if (Localization._this == null) LocalizationObject(0);   // started here, not at the logo that keeps one
		Transform g = Group("MainMenu", gui, 5);
		SceneMenu menu = Make.Obj("SceneMenu").AddComponent<SceneMenu>();
		// in ElementMenu order
		menu.buttons = Line(g, -4, 3.5f, 0, -1, 0, "ButtonPlay", "ButtonOptions", "ButtonGameMode", "ButtonRecords",
			"ButtonOurGames", "ButtonExit", "ButtonBuy", "ButtonProfile");
		// All the menu buttons share one material, Labels[0], rather than each getting its own
		// copy.
		foreach (MGUIButton b in menu.buttons) b.GetComponent<Renderer>().sharedMaterial = Labels[0];
		PanelLoader();
		MusicController(ControllerMusic.MusicTheme.Menu);
		SoundBank();
		Translations();
		SceneMenuCloudCreator clouds = Make.Obj("Clouds").AddComponent<SceneMenuCloudCreator>();
		// The cloud prefab is built by a lambda: a visual scaled by 6 that picks among three cloud
		// meshes.
		clouds.prefCloud = Make.Prefab(() =>
		{
			GameObject cloud = Make.Visual("Cloud", null, 0, 0, 6);
			cloud.transform.localScale = new Vector3(6, 6, 6);
			cloud.AddComponent<SceneMenuCloud>().meshes = new[] { Make.Mesh("Cloud1"), Make.Mesh("Cloud2"), Make.Mesh("Cloud3") };
			return cloud;
		});
		Make.Obj("Eyes").AddComponent<SceneMenuEyes>()._render = Visual("EyesOpen", g, 3, 2);
	}

	// --- story scenes ---

	struct Says
	{
		/// <summary>
		/// One line of dialogue: the portrait to show, the side it stands on, and the text, which
		/// Story turns into a mesh of that name.
		/// </summary>
		public Faces face; public GUICharactersPosition pos; public string line;
		public Says(Faces f, GUICharactersPosition p, string l) { face = f; pos = p; line = l; }
	}
	const GUICharactersPosition LEFT = GUICharactersPosition.Left, RIGHT = GUICharactersPosition.Right;

	static void HistoryScene()
	{
		// Its last frame sets endScene; Skip loads the level select, as in both finales.
		StoryScene(Scenes.NameSelectLevel, end => end.endScene = true,
			new Says(Faces.Director, LEFT, "Director: The railway must reach the west before winter."),
			new Says(Faces.Banker, RIGHT, "Banker: The bank will pay for every mile you lay."),
			new Says(Faces.Girl, LEFT, "Girl: Then let us choose where to begin!"));
	}

	static void FinalFirstScene()
	{
		// Unlike the other two stories, the last frame sets endFirstFinal instead of endScene.
		StoryScene(Scenes.NameSelectLevel, end => end.endFirstFinal = true,
			new Says(Faces.Director, LEFT, "Director: The last rail is laid. The line is open!"),
			new Says(Faces.BankerWonder, RIGHT, "Banker: I did not believe it could be done."));
	}

	static void FinalMaxEndScene()
	{
		StoryScene(Scenes.NameSelectLevel, end => end.endScene = true,
			new Says(Faces.GirlWonder, LEFT, "Girl: Every level finished in time. Nobody was faster!"),
			new Says(Faces.Worker, RIGHT, "Worker: Now we can rest at last."));
	}

	/// <summary>
	/// Wraps Story with its own GUI stage and the menu music, so a story scene needs no other
	/// setup.
	/// </summary>
	static void StoryScene(string skipTo, Action<HistoryDialogFrame> end, params Says[] lines)
	{
		Transform gui = Stage();
		Story(gui, skipTo, end, lines);
		MusicController(ControllerMusic.MusicTheme.Menu);
	}

	/// <summary>HistoryDialogController with a chain of frames, one a line; `end` (if any) marks a last, empty frame.</summary>
	static HistoryDialogController Story(Transform gui, string skipTo, Action<HistoryDialogFrame> end, params Says[] lines)
	{
		// The 14 by 10 box collider covers the screen, so a tap anywhere on the story reaches the
		// controller.
		GameObject go = Make.Obj("Story", gui, 0, 0, 3);
		BoxCollider touch = go.AddComponent<BoxCollider>();
		touch.size = new Vector3(14, 10, 0.1f);
		touch.center = new Vector3(0, 0, 0.5f);
		HistoryDialogController c = go.AddComponent<HistoryDialogController>();
		Transform t = go.transform;
		c.face = Visuals(t, 4, 0, -8, 0, "FaceRight", "FaceLeft");   // by GUICharactersPosition - 1
		c.faceTr = c.face.Select(r => r.transform).ToArray();
		c.faceMeshFilter = c.face.Select(r => r.GetComponent<MeshFilter>()).ToArray();
		// dialogText uses the same right-then-left order as face, so one side index serves both.
		c.dialogText = Visuals(t, 2, -2.5f, -4, 0, "SaysRight", "SaysLeft");
		c.dialogTextMeshFilter = c.dialogText.Select(r => r.GetComponent<MeshFilter>()).ToArray();
		// Skip(1) drops the first Faces name, so meshesFaces[i] holds the mesh for the enum value
		// at position i + 1.
		c.meshesFaces = Enum.GetNames(typeof(Faces)).Skip(1).Select(Make.Mesh).ToArray();
		c.matFons1 = new[] { Make.Material("StoryBackground") };
		c.matFons2 = new[] { Make.Material("StoryForeground") };
		c.fon1 = Visual("StoryBackground", t, 0, 0, 1);
		c.fon2 = Visual("StoryForeground", t, 0, 0, 0.5f);
		c.button = Visual("StoryNext", t, 5.5f, -4);
		c.textFon = Visual("StoryTextBack", t, 0, -2.5f, 0.2f);
		MGUIButton[] b = Line(t, -5, 4.2f, 10, 0, 0, "ButtonExitToMenu", "ButtonSkip");
		// Line returns the buttons in the order their names are given: exit first, then skip.
		c.buttonExitToMenu = b[0];
		c.buttonSkip = b[1];
		c.loadSceneOnSkip = skipTo;
		HistoryDialogFrame next = null;
		// The end frame is made first because frames are built backwards and each needs its
		// successor when it is created.
		if (end != null) { next = Frame(t, "StoryEnd", null); end(next); }
		// With three lines, StoryLine3 points to the end frame (or null), StoryLine2 to StoryLine3
		// and StoryLine1 to StoryLine2, so next finishes as StoryLine1.
		for (int i = lines.Length - 1; i >= 0; i--)
		{
			HistoryDialogFrame f = Frame(t, "StoryLine" + (i + 1), next);
			f.face = lines[i].face;
			f.facePos = lines[i].pos;
			f.textGUI = Make.Mesh(lines[i].line);
			f.textMat = Labels[2];
			f.showingFx = true;
			f.hideDialogOnEnd = true;
			next = f;
		}
		// next is now the first frame, so at least one line or an end frame is required; with
		// neither, next is null here.
		next.firstFrame = true;
		next.showTextFon = true;
		return c;
	}

	static HistoryDialogFrame Frame(Transform parent, string name, HistoryDialogFrame next)
	{
		HistoryDialogFrame f = Make.Obj(name, parent).AddComponent<HistoryDialogFrame>();
		f.nextFrame = next;
		return f;
	}

	// --- level select ---

	static void SelectLevelScene()
	{
		Transform gui = Stage();
		// built before SceneSelectLevel, whose Start ends the story when it has been seen
		Story(gui, "", null, new Says(Faces.Girl, LEFT, "Girl: Each book is a level. Pick one and press Play."));
		Transform g = Group("SelectLevel", gui, 5);
		SceneSelectLevel s = Make.Obj("SceneSelectLevel").AddComponent<SceneSelectLevel>();
		s.buttons = Line(g, 5, -4, -10, 0, 0, "ButtonPlay", "ButtonBack");
		foreach (MGUIButton b in s.buttons) b.blockButton = true;   // until the first story ends
		Material[] books = { Make.Material("BookEnded"), Make.Material("BookEndedInTime"), Make.Material("BookLocked"), Make.Material("BookOpen") };
		// Books fill rows of ten, 1.2 apart: Book14 (i = 13) sits at x = -5.4 + 1.2 * 3 = -1.8 and
		// y = 3.6 - 1.2 * 1 = 2.4.
		s.buttonsBooks = Enumerable.Range(0, Profile.MAX_LEVEL).Select(i =>
		{
			BookButton b = Make.Button<BookButton>("Book" + (i + 1), g, i, -5.4f + 1.2f * (i % 10), 3.6f - 1.2f * (i / 10));
			b.bookTransform = b.transform;
			b.matEndLevel = books[0];
			b.matMaxEndLevel = books[1];
			b.matCloseLevel = books[2];
			b.matNotEndLevel = books[3];
			// Each book's mark sits 0.6 above it and starts hidden.
			b.metka = Visual("Book" + (i + 1) + "Mark", b.transform, 0, 0.6f, -0.1f);
			b.metka.enabled = false;
			return (MGUIButton)b;
		}).ToArray();
		Transform info = Make.Obj("LevelInfo", g, 0, -2.2f).transform;
		s.trLevelInfo = info;
		s.trLevelMetka = Make.Obj("LevelMark", g).transform;
		s.levelScreen = Visual("LevelScreen", info, -3, 0);
		// One picture per level, then a single locked picture appended as the last entry.
		s.levelTextures = Names("LevelPicture", Profile.MAX_LEVEL, 1).Concat(new[] { "LevelPictureLocked" }).Select(Make.Texture).ToArray();
		// The five signs map in order to star, expert, ended, not ended and locked below.
		Renderer[] signs = Visuals(info, 0, 0.8f, 0, 0, "SignStar", "SignExpert", "SignEnded", "SignNotEnded", "SignLocked");
		s.levelStar = signs[0];
		s.levelTextExpert = signs[1];
		s.levelTextEnd = signs[2];
		s.levelTextNoEnd = signs[3];
		s.levelTextLocked = signs[4];
		foreach (Renderer r in signs) r.enabled = false;   // shown by the book picked
		s.levelNomber = Make.Text("LevelNumber", info, "", -1, 0);
		s.levelScores = Make.Text("LevelScores", info, "", 1, 0);
		s.levelScoresAll = Make.Text("PlayerScores", info, "", 3, 0);
		// in ElementSelectLevel order
		s.levelRenders = Visuals(info, -1, 0.5f, 2, 0, "LabelLevel", "LabelPlayerScores", "PlayerScoresIcon", "PlayerScoresText");
		// The box sits at the Play button's place (5, -4) and in front of it at z -0.5.
		s.renderFadeBut = Make.Box("PlayLocked", g, 5, -4, -0.5f).GetComponent<Renderer>();   // covers Play on a locked book
		// The chained assignment turns off both the renderer and the collider, so the cover
		// neither shows nor blocks Play until enabled.
		s.renderFadeBut.enabled = s.renderFadeBut.GetComponent<Collider>().enabled = false;
		MusicController(ControllerMusic.MusicTheme.Menu);
		Make.Visual("Room").AddComponent<SceneSelectLevelCamFx>();
	}
}
