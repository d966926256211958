using System;
using System.Linq;
using UnityEngine;

// Every scene the game loads by name, built out of the game's own classes and wired as an inspector would.
// The GUI sits in front of the GUI camera: a smaller local z is nearer, so a panel (z 2) covers the menu (z 5).
public static partial class SceneBuilders
{
	/// <summary>
	/// The order matters. Index 0 is the default that Labels show and that the logo's Localization
	/// uses. Flags, option flags, banks and localizations are all built in this order, so their
	/// indexes are language indexes.
	/// </summary>
	public static readonly string[] Languages = { "English", "Russian", "German", "French" };
	/// <summary>The label pictures of the menu, the panels and the story: material assets, so made once a run and shared
	/// by every scene; they show English until Multilanguage puts another language's textures on them.</summary>
	public static Material[] Labels;

	public static void Register()
	{
		// This must run before any scene is built, because menu buttons, panels and story frames
		// use Labels[0], [1] and [2] in this order.
		Labels = new[] { "MenuLabels", "PanelLabels", "StoryLabels" }.Select(n =>
		{
			Material m = Make.Material(n);
			// The texture name is the material name plus the language, such as MenuLabelsEnglish.
			m.mainTexture = Make.Texture(n + Languages[0]);
			return m;
		}).ToArray();
		Engine.scenes["Logo"] = LogoScene;
		Engine.scenes["SelectFlag"] = SelectFlagScene;
		Engine.scenes["Loading"] = LoadingScene;
		Engine.scenes[Scenes.NameMenu] = MenuScene;
		Engine.scenes[Scenes.NameHistory] = HistoryScene;
		Engine.scenes[Scenes.NameFinalFirst] = FinalFirstScene;
		Engine.scenes[Scenes.NameFinalMaxEnd] = FinalMaxEndScene;
		Engine.scenes[Scenes.NameSelectLevel] = SelectLevelScene;
		Engine.scenes[Scenes.NameDemoSpecialScreen] = DemoScene;
		for (int i = 1; i <= Profile.MAX_LEVEL; i++)
		{
			// The copy gives each lambda its own number. A for loop shares one i across
			// iterations, so capturing i would make every level build MAX_LEVEL + 1.
			int n = i;
			Engine.scenes["Level" + n] = () => LevelBuilder.Build(n);
		}
	}

	// --- pieces that repeat ---

	/// <summary>The cameras, input, pause and a screen fade that opens the scene; returns the GUI camera.</summary>
	public static Transform Stage()
	{
		Transform gui = Make.Cameras();
		Make.Common(gui);
		gui.Find("ScreenFade").GetComponent<ScreenFade>().startFade = true;
		return gui;
	}

	/// <summary>A group of GUI objects at that depth in front of the GUI camera.</summary>
	public static Transform Group(string name, Transform gui, float z) { return Make.Obj(name, gui, 0, 0, z).transform; }

	/// <summary>Buttons in a line from (x, y) by steps (dx, dy), with ButtonIDs counted from firstId.</summary>
	public static T[] Line<T>(Transform parent, float x, float y, float dx, float dy, int firstId, params string[] names) where T : MGUIButton
	{
		// Line(p, -4, 3.5f, 0, -1, 0, a, b, c) puts a at (-4, 3.5) with ID 0, b at (-4, 2.5) with
		// ID 1, and c at (-4, 1.5) with ID 2.
		return names.Select((n, i) => Make.Button<T>(n, parent, firstId + i, x + dx * i, y + dy * i)).ToArray();
	}
	public static MGUIButton[] Line(Transform parent, float x, float y, float dx, float dy, int firstId, params string[] names)
	{
		return Line<MGUIButton>(parent, x, y, dx, dy, firstId, names);
	}

	/// <summary>A check box: its mark (the renderer) shows while the option is on (ChickPoint off).</summary>
	public static MGUIButton Toggle(string name, Transform parent, int id, float x, float y)
	{
		MGUIButton b = Make.Button(name, parent, id, x, y);
		b.chickPointHide = true;
		return b;
	}

	/// <summary>Placeholder renderers in a line.</summary>
	public static Renderer[] Visuals(Transform parent, float x, float y, float dx, float dy, params string[] names)
	{
		return names.Select((n, i) => Make.Visual(n, parent, x + dx * i, y + dy * i).GetComponent<Renderer>()).ToArray();
	}

	/// <summary>Text meshes in a line.</summary>
	public static TextMesh[] Texts(Transform parent, float x, float y, float dx, float dy, params string[] names)
	{
		return names.Select((n, i) => Make.Text(n, parent, "", x + dx * i, y + dy * i)).ToArray();
	}

	/// <summary>prefix0 .. prefix(count-1).</summary>
	public static string[] Names(string prefix, int count, int first = 0)
	{
		// The numbers start at first: Names("Dot", 3, 1) gives Dot1, Dot2, Dot3.
		return Enumerable.Range(first, count).Select(i => prefix + i).ToArray();
	}

	static Renderer Visual(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		return Make.Visual(name, parent, x, y, z).GetComponent<Renderer>();
	}

	// --- languages ---

	static readonly string[] PlayerNames = { "Player", "Игрок", "Spieler", "Joueur" };
	static readonly string[] Welcome = { "Welcome, ", "Добро пожаловать, ", "Willkommen, ", "Bienvenue, " };
	static readonly string[] WelcomeEnd = { "!", "!", "!", " !" };
	static readonly string[][] RecordNames =
	{
		new[] { "Casey", "Henry", "Ada", "Stanley", "Grace", "Walter", "Ruth", "Oliver", "Mabel", "Tom" },
		new[] { "Иван", "Мария", "Пётр", "Анна", "Сергей", "Ольга", "Павел", "Нина", "Фёдор", "Вера" },
		new[] { "Hans", "Greta", "Karl", "Lotte", "Fritz", "Anna", "Otto", "Ilse", "Max", "Emma" },
		new[] { "Jean", "Marie", "Pierre", "Claire", "Louis", "Sophie", "Henri", "Julie", "Paul", "Lucie" },
	};

	/// <summary>The texts of one language; kept across scenes (NoDestroy).</summary>
	static GameObject LocalizationObject(int lang)
	{
		GameObject go = Make.Obj("Localization");
		Localization l = go.AddComponent<Localization>();
		// lang indexes arrays that run parallel to Languages, so each one needs an entry per
		// language.
		l._welcome = Welcome[lang];
		l._welcomeEnd = WelcomeEnd[lang];
		l._playerName = PlayerNames[lang];
		l._recordsNames = RecordNames[lang];
		go.AddComponent<NoDestroy>();
		return go;
	}

	/// <summary>Multilanguage: a bank of label textures and a Localization prefab for each language.</summary>
	static void Translations()
	{
		GameObject go = Make.Obj("Multilanguage");
		Multilanguage m = go.AddComponent<Multilanguage>();
		m.loadText = true;
		m.banks = Languages.Select(lang =>
		{
			MultilanguageBank bank = Make.Obj("Bank" + lang, go.transform).AddComponent<MultilanguageBank>();
			// Every bank shares the same Labels materials and differs only in textures, such as
			// PanelLabelsGerman for PanelLabels.
			bank.materials = Labels;
			bank.textures = Labels.Select(l => Make.Texture(l.name + lang)).ToArray();
			return bank;
		}).ToArray();
		// Each prefab captures its own Select index, so prefab i builds language i.
		m.localizations = Languages.Select((lang, i) => Make.Prefab(() => LocalizationObject(i))).ToArray();
	}

	// --- scenes ---

	static void LogoScene()
	{
		Transform gui = Stage();
		GameObject go = Make.Obj("Logo");
		SceneLogo logo = go.AddComponent<SceneLogo>();
		logo.listLogo.Add(Make.Texture("LogoStudio"));
		logo.rendererMat = Visual("LogoScreen", gui, 0, 0, 5);
		logo.nextSceneName = "SelectFlag";
		go.AddComponent<GameInitializing>();
		// The logo scene makes the first Localization, in language 0; MenuScene makes one only if
		// none exists.
		LocalizationObject(0);
	}

	static void SelectFlagScene()
	{
		Transform gui = Stage();
		SceneSelectFlag s = Make.Obj("SelectFlag").AddComponent<SceneSelectFlag>();
		// The flags sit at x -4.5, -1.5, 1.5 and 4.5, with ButtonIDs 0 to 3, the same as the
		// language indexes.
		s.flags = Line(Group("Flags", gui, 5), -4.5f, 0, 3, 0, 0, Languages.Select(l => "Flag" + l).ToArray());
		Translations();
	}

	static void LoadingScene()
	{
		Transform gui = Stage();
		Transform g = Group("LoadingScreen", gui, 5);
		Loading l = Make.Obj("Loading").AddComponent<Loading>();
		l.fones = Visuals(g, 0, 0, 0, 0, "LoadingFirst", "LoadingFirstTitle", "LoadingBackground", "LoadingTitle");
		// The three dots sit at x 4, 4.5 and 5.
		l.dots = Visuals(g, 4, -3, 0.5f, 0, Names("Dot", 3, 1));
		l.ver = Make.Text("Version", g, "version 1.0", 5, -4.5f);
	}

	static void DemoScene()
	{
		Transform gui = Stage();
		Transform g = Group("DemoScreen", gui, 5);
		Visual("DemoFullVersionOffer", g, 0, 1, 1);
		SceneDemoSpecialScreen s = Make.Obj("DemoSpecialScreen").AddComponent<SceneDemoSpecialScreen>();
		MGUIButton[] b = Line(g, -4, -3.5f, 8, 0, 0, "ButtonBack", "ButtonBuy");
		s.buttonBack = b[0];
		s.buttonBuy = b[1];
		MacAppStoreBlock store = Make.Obj("StoreBlock", g).AddComponent<MacAppStoreBlock>();
		store.buttonBuy = Make.Button("ButtonStore", store.transform, 0, 0, -3.5f);
		AddMove ad = Make.Obj("OurGamesAd", g, 0, 0, -1).AddComponent<AddMove>();
		ad.renderScreen = Visual("AdScreen", ad.transform);
		ad.links = new[] { "https://play.google.com/store/apps/developer?id=Example+Studio" };
		ad.showFXScaleTo = 1;
		// The ad buttons have IDs 0 to 4, at x -4 to 4 in steps of 2.
		ad.buttons = Line(ad.transform, -4, 2.5f, 2, 0, 0, "AdClose", "AdBack", "AdNext", "AdDownload", "AdDownloadScreen");
		MusicController(ControllerMusic.MusicTheme.Menu);
	}
}
