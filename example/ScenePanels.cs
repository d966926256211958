using System;
using System.Linq;
using UnityEngine;

// The 3D GUI panels (prefabs that MGUIPanelLoader copies in front of the GUI camera), one for every MGUIPanels
// value. Each panel's buttons are in the order its Start subscribes them, with the ButtonIDs its handlers read.
public static partial class SceneBuilders
{
	/// <summary>MGUIPanelLoader with a prefab for every MGUIPanels value (menu and level scenes).</summary>
	public static MGUIPanelLoader PanelLoader()
	{
		MGUIPanelLoader loader = Make.Obj("PanelLoader").AddComponent<MGUIPanelLoader>();
		// panelsForPref and prefPanels are parallel: prefab k is for enum value k.
		loader.panelsForPref = (MGUIPanels[])Enum.GetValues(typeof(MGUIPanels));
		loader.prefPanels = loader.panelsForPref.Select(PanelPrefab).ToArray();
		return loader;
	}

	static GameObject PanelPrefab(MGUIPanels p)
	{
		switch (p)
		{
			case MGUIPanels.Menu: return Panel<PanelMenu>("PanelMenu", "MenuContinue", "MenuRestart", "MenuOptions", "MenuExitToMenu");
			case MGUIPanels.Options:
			// Options and OptionsMultilanguage get the same layout, each as a prefab of its own.
			case MGUIPanels.OptionsMultilanguage: return Panel<PanelOptionsMultilanguage>("PanelOptions", Options, "OptionsBack", "OptionsOk");
			case MGUIPanels.ExitToMenu: return Panel<PanelExitToMenu>("PanelExitToMenu", "ExitToMenuYes", "ExitToMenuNo");
			case MGUIPanels.QuestionExit: return Panel<PanelQuestionExit>("PanelQuestionExit", "ExitNo", "ExitYes");
			case MGUIPanels.RestartLevel: return Panel<PanelRestartLevel>("PanelRestartLevel", "RestartYes", "RestartNo");
			case MGUIPanels.TimeOver: return Panel<PanelTimeOver>("PanelTimeOver", "TimeOverNext");
			case MGUIPanels.Congratulations: return Make.Prefab(Congratulations);
			case MGUIPanels.Profile: return Panel<PanelProfile>("PanelProfile", Profiles, "ProfileBack", "ProfileOk");
			case MGUIPanels.ProfileRemove: return Panel<PanelProfileRemove>("PanelProfileRemove", "RemoveNo", "RemoveYes");
			case MGUIPanels.Scores: return Panel<PanelRecords>("PanelRecords", Records, "RecordsBack");
			case MGUIPanels.SelectGameMode: return Panel<PanelSelectMode>("PanelGameMode", GameModes, "ModeBack", "ModeOk");
			case MGUIPanels.Thanks: return Panel<PanelThanks>("PanelThanks", "ThanksOk");
		}
		// An MGUIPanels value with no case here makes PanelLoader throw, so a new value needs a
		// case.
		throw new ArgumentException("no panel for " + p);
	}

	static GameObject Panel<T>(string name, params string[] row) where T : MGUIPanel { return Panel<T>(name, null, row); }

	/// <summary>A panel prefab: a backdrop that takes the touches behind it, the row of buttons along its foot, and
	/// what `more` adds (returning the buttons that follow the row in MGUIPanel.buttons).</summary>
	public static GameObject Panel<T>(string name, Func<T, Transform, MGUIButton[]> more, params string[] row) where T : MGUIPanel
	{
		return Make.Prefab(() =>
		{
			GameObject go = Backdrop(name);
			T panel = go.AddComponent<T>();
			// The row is centred: three buttons sit at x -2, 0 and 2 with IDs from 0. Because the
			// backdrop is turned round, the first name lands on the screen's right.
			MGUIButton[] buttons = Line(go.transform, 1 - row.Length, -4.2f, 2, 0, 0, row);
			foreach (MGUIButton b in buttons) b.GetComponent<Renderer>().sharedMaterial = Labels[1];
			// The row comes first in panel.buttons; the buttons from `more` follow, with their own
			// IDs from 0.
			panel.buttons = more == null ? buttons : buttons.Concat(more(panel, go.transform)).ToArray();
			return go;
		});
	}

	static GameObject Backdrop(string name)
	{
		// At z 2, panels lie in front of the menu group at z 5.
		GameObject go = Make.Visual(name, null, 0, 0, 2);
		go.layer = Make.GUI;
		go.transform.localRotation = Quaternion.Euler(0, 180, 0);   // faces the GUI camera: local +x is the screen's left
		BoxCollider back = go.AddComponent<BoxCollider>();
		back.size = new Vector3(14, 10, 0.1f);
		back.center = new Vector3(0, 0, -0.5f);   // behind the buttons
		return go;
	}

	static MGUIButton[] Options(PanelOptionsMultilanguage p, Transform t)
	{
		p.buttonVolumeMusic = Slider("SliderMusic", t, 3.5f);
		p.buttonVolumeSound = Slider("SliderSound", t, 2.5f);
		p.textResolution = Make.Text("ResolutionText", t, "", 0, 1.5f);
		p.clip = Make.Clip("VolumeCheck");
		p.matFlag = Make.Material("FlagLit");
		p.matFlagBlack = Make.Material("FlagDark");
		// After the row, the order is ResolutionDown, ResolutionUp, FullScreen, then the four
		// flags with IDs 0 to 3 in language order.
		return Line(t, -1.5f, 1.5f, 3, 0, 0, "ResolutionDown", "ResolutionUp")
			.Concat(new[] { Toggle("FullScreen", t, 0, 0, 0.3f) })
			.Concat(Line(t, -4.5f, -1, 3, 0, 0, Languages.Select(l => "OptionsFlag" + l).ToArray())).ToArray();
	}

	/// <summary>A volume slider: the knob's start is the screen's left end (level 0); it slides SizeScroll to the right (level 1).</summary>
	static MGUIButtonScroll Slider(string name, Transform parent, float y)
	{
		Make.Visual(name + "Bar", parent, -1, y, 0.2f);
		MGUIButtonScroll s = Make.Box(name, parent, 0, y, 0, 0.5f).AddComponent<MGUIButtonScroll>();
		s.SizeScroll = 2;
		s.speed = 100;
		return s;
	}

	static MGUIButton[] Profiles(PanelProfile p, Transform t)
	{
		p.guiStyle = new GUIStyle();
		// The ten rows step down by 0.8 from y 3.8, so the last one is at -3.4.
		p.buttonsPlayer = Line(t, -2, 3.8f, 0, -0.8f, 0, Names("Profile", 10));
		p.buttonsRemove = Line(t, 2.5f, 3.8f, 0, -0.8f, 0, Names("ProfileRemove", 10));
		p.buttonsSelections = Visuals(t, -4, 3.8f, 0, -0.8f, Names("ProfileMark", 10));
		p.textsCreate = Texts(t, 0, 3.8f, 0, -0.8f, Names("ProfileNew", 10)).Select(x => { x.text = "new profile"; return x.GetComponent<Renderer>(); }).ToArray();
		// Profile and remove buttons stay in their own arrays, so panel.buttons holds only the
		// row.
		return new MGUIButton[0];
	}

	static MGUIButton[] Records(PanelRecords p, Transform t)
	{
		p.textName = Texts(t, -2, 3.8f, 0, -0.8f, Names("RecordName", 10));
		p.textScores = Texts(t, 2, 3.8f, 0, -0.8f, Names("RecordScore", 10));
		return new MGUIButton[0];
	}

	static MGUIButton[] GameModes(PanelSelectMode p, Transform t)
	{
		// The two mode toggles have IDs 0 and 1.
		return new[] { Toggle("ModeMulticlick", t, 0, 0, 1), Toggle("ModeNoTime", t, 1, 0, -1) };
	}

	/// <summary>The end-of-level panel: the scores counting up, the star, the record sign, confetti and fireworks.</summary>
	static GameObject Congratulations()
	{
		GameObject go = Backdrop("PanelCongratulations");
		GUICongratulations c = go.AddComponent<GUICongratulations>();
		Transform t = go.transform;
		c.button = Make.Button("CongratulationsNext", t, 0, 0, -4.2f);
		c.numbers = new[] { "ScoreLevel", "ScoreGoods", "ScoreFast", "ScoreTime", "ScoreTotal", "ScoreGame" }
			.Select((n, i) => NumberLine(n, t, 1, 3 - i)).ToArray();
		c.text = Visuals(t, -3, -3, 0, 0, "TextWin", "TextWinInTime");
		c.rendersHideOnEasy = Visuals(t, -3, 1, 0, -1, "LabelFast", "LabelTime");
		c.renders = Visuals(t, -3, 3, 0, -1, "LabelLevel", "LabelGoods").Concat(Visuals(t, -3, -1, 0, -1, "LabelTotal", "LabelGame")).ToArray();
		c.renderIsRecord = Visual("NewRecord", t, 4, 3);
		c.starRender = Visual("Star", t, 4, 0);
		c.starTransform = c.starRender.transform;
		c.starTransform.localScale = new Vector3(2.5f, 2.5f, 2.5f);   // doubled at Start, it shrinks to 4 and strikes (Shock)
		c.clipShock = Make.Clip("StarShock");
		c.fxConfit = Make.Prefab(() => Make.Visual("Confetti"));
		c.prefFxFireworksOnScreen = Make.Prefab(Fireworks);
		return go;
	}

	static GameObject Fireworks()
	{
		FxFireworks burst = Make.Obj("Firework").AddComponent<FxFireworks>();
		burst.prefFireworks = Make.Visual("FireworkSpark");
		burst.clipStart = Make.Clip("FireworkStart");
		burst.clipBoom = Make.Clips("FireworkBoom", 2);
		FxFireworksOnScreen show = Make.Obj("Fireworks").AddComponent<FxFireworksOnScreen>();
		show.prefFireworks = burst.gameObject;
		show.clipBoom = Make.Clips("FireworksBoom", 2);
		return show.gameObject;
	}

	/// <summary>A row of digits (MGUINumberCollectionLine): a digit template and the digit meshes in three colours.</summary>
	public static MGUINumberCollectionLine NumberLine(string name, Transform parent, float x, float y)
	{
		MGUINumberCollectionLine line = Make.Obj(name, parent, x, y).AddComponent<MGUINumberCollectionLine>();
		line.number = Make.Visual(name + "Digit", line.transform);
		// Each MGUINumberColor name gets ten meshes, Digit<colour>0 to 9, so the mesh for a colour
		// and digit is at colour * 10 + digit. Shown relies on the digit being the last character.
		line.meshNumbers = Enum.GetNames(typeof(MGUINumberColor)).SelectMany(c => Names("Digit" + c, 10)).Select(Make.Mesh).ToArray();
		return line;
	}
}
