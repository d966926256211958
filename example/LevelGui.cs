/*
 * Builds the level's HUD and panels under the GUI root. Corner makes each anchor, which
 * MGUIFixingPanelOnScreen keeps at a point of the screen. The goods bank, timer, scores, level
 * number, menu button, three mission blocks and the info panel are filled into these anchors, and
 * the options panel is placed in the panel loader's slot. The info panel's elements come from
 * Element, then get icon lines, bars or mesh lists from small helpers. For Level1, Tutorial adds
 * the faces, help arrows and shade, the step list and the skip button. Its steps look up GoodsWood
 * by name, so Gui has to run first.
 */
using System;
using System.Linq;
using UnityEngine;

// The level's GUI in front of the GUI camera (x -6.7..6.7, y -5..5; the HUD at depth 5, panels at 2): goods at the
// top left, the timer at the top, scores, level and the menu button at the top right, the missions at the bottom
// left, the info panel at the bottom right; the tutorial of Level1.
public static partial class LevelBuilder
{
	/// <summary>
	/// The anchors and the click-to-start sign sit at this depth; the tutorial's faces, arrows and
	/// shade use 4 to 4.8.
	/// </summary>
	const float HUD_Z = 5;
	static readonly MGUIFixingPanelOnScreen.PointOnScreen UP_LEFT = MGUIFixingPanelOnScreen.PointOnScreen.UpLeft,
		UP_RIGHT = MGUIFixingPanelOnScreen.PointOnScreen.UpRight, UP_CENTER = MGUIFixingPanelOnScreen.PointOnScreen.UpCenter,
		DOWN_LEFT = MGUIFixingPanelOnScreen.PointOnScreen.DownLeft, DOWN_RIGHT = MGUIFixingPanelOnScreen.PointOnScreen.DownRight;

	static void Gui(Transform gui)
	{
		GUIBank bank = Make.Obj("GoodsPanel", Corner(gui, UP_LEFT)).AddComponent<GUIBank>();
		// One icon per kind in GoodsKinds, 1.6 apart from x 0.5: Cash at 0.5, Wood 2.1, Stone 3.7,
		// Water 5.3. The names are "Goods" plus the kind, and Tutorial finds "GoodsWood" by that
		// name.
		bank.listElements = GoodsKinds.Select((g, i) => BankIcon("Goods" + g, bank.transform, 0.5f + 1.6f * i, -0.5f, g)).ToArray();
		Timer(gui);
		Transform upRight = Corner(gui, UP_RIGHT);
		// Scores (5 digits) and the level number (2 digits) sit left of the menu button, at x -4.5
		// and -2.2 from the top-right anchor.
		Scores scores = Make.Obj("Scores", upRight, -4.5f, -0.5f).AddComponent<Scores>();
		scores.num = Digits("ScoresCount", scores.transform, 0, 0, 5);
		GUINumberLevel level = Make.Obj("LevelNumber", upRight, -2.2f, -0.5f).AddComponent<GUINumberLevel>();
		level.num = Digits("LevelNumberCount", level.transform, 0, 0, 2);
		MGUIButton menu = Make.Button("ButtonMenu", upRight, 0, -0.6f, -0.5f);
		menu.gameObject.AddComponent<GUIElementMenu>().button = menu;
		// The tip starts hidden; the MGUIDescriptionElement on it becomes the button's
		// description.
		menu.description = Hidden(Vis("ButtonMenuTip", menu.transform, -1, -0.7f)).gameObject.AddComponent<MGUIDescriptionElement>();
		Transform downLeft = Corner(gui, DOWN_LEFT);
		// Three blocks, ids 0 to 2, one for each of the three BalanceMissionBlocks that Missions
		// makes.
		for (int i = 0; i < 3; i++) MissionBlockGui(i, downLeft);
		Info(Corner(gui, DOWN_RIGHT));
		MGUIPanelLoader loader = SceneBuilders.PanelLoader();
		// The slot is indexed by the MGUIPanels.Options value cast to int.
		loader.prefPanels[(int)MGUIPanels.Options] = OptionsPanel();
	}

	/// <summary>A HUD anchor that MGUIFixingPanelOnScreen keeps at a point of the screen's edge.</summary>
	static Transform Corner(Transform gui, MGUIFixingPanelOnScreen.PointOnScreen point)
	{
		// The anchor is named after its point, e.g. "HudUpLeft", and sits at HUD_Z under the GUI
		// root.
		GameObject go = Make.Obj("Hud" + point, gui, 0, 0, HUD_Z);
		go.AddComponent<MGUIFixingPanelOnScreen>().point = point;
		return go.transform;
	}

	/// <summary>An icon of goods and its count (GUIElementBank); it starts empty unless it shows one kind of goods.</summary>
	static GUIElementBank BankIcon(string name, Transform parent, float x, float y, Goods shown = Goods.None)
	{
		GUIElementBank b = Make.Obj(name, parent, x, y).AddComponent<GUIElementBank>();
		b.icoRender = Vis(name + "Icon", b.transform);
		b.icoMeshFilter = Filter(b.icoRender);
		b.icoGoods = goodsIcons;
		// The index is the Goods value minus one into goodsIcons, which follows GoodsKinds' order
		// (Cash, Wood, Stone, Water). Without a shown kind, the mesh stays as Vis made it and
		// GUIElementBank gets the whole icon list.
		if (shown != Goods.None) b.icoMeshFilter.sharedMesh = goodsIcons[(int)shown - 1];
		b.number = Digits(name + "Count", b.transform, 0.5f, 0, 3);
		return b;
	}

	static void Timer(Transform gui)
	{
		GUILevelTimer t = Make.Obj("Timer", Corner(gui, UP_CENTER), 0, -0.5f).AddComponent<GUILevelTimer>();
		// Four renderers 1 apart from -1.5: green line -1.5, green mini -0.5, red mini 0.5,
		// no-timer sign 1.5.
		MeshRenderer[] r = Row(t.transform, -1.5f, 1, false, "TimerLineGreen", "TimerMiniGreen", "TimerMiniRed", "TimerOff");
		t.renderLineGreen = r[0];
		t.lineGreen = r[0].transform;
		t.renderMiniLineGreen = r[1];
		// The red mini line starts hidden; its transform serves as the timer's lineRed.
		t.renderMiniLineRed = Hidden(r[2]);
		t.lineRed = r[2].transform;
		t.renderNoTimer = r[3];
		// MGUILine goes on the two renderers whose transforms the timer keeps as lineGreen and
		// lineRed.
		r[0].gameObject.AddComponent<MGUILine>();
		r[2].gameObject.AddComponent<MGUILine>();
		Vis("TimerClock", t.transform, -2.3f).gameObject.AddComponent<MeshList>().meshes = SceneBuilders.Names("Clock", 4).Select(Make.Mesh).ToArray();
		// The click-to-start sign hangs from the GUI root, not from an anchor, and
		// IcoScalePingPong pulses its own transform.
		t.rClickToStart = Vis("ClickToStart", gui, 0, 0, HUD_Z);
		t.scaleClickToStart = t.rClickToStart.gameObject.AddComponent<IcoScalePingPong>();
		t.scaleClickToStart._trIco = t.rClickToStart.transform;
	}

	static void MissionBlockGui(int id, Transform parent)
	{
		string name = "Mission" + (id + 1);
		// The buttons sit at x 1.2, 3.6 and 6.0 from the lower-left anchor; the id is passed to
		// Make.Button as well.
		MGUIButton b = Make.Button(name, parent, id, 1.2f + 2.4f * id, 0.6f);
		MissionBlock m = b.gameObject.AddComponent<MissionBlock>();
		m.blockID = id;
		m.num = Digits(name + "Left", b.transform, 0.5f, 0, 2);
		MeshRenderer[] r = Row(b.transform, -0.5f, 0.3f, false, name + "Text", name + "Mark", name + "LeftSign", name + "Closed");
		m.text = Filter(r[0]);
		m.pixel = Filter(r[1]);
		m.pixelGreen = Make.Mesh("MissionDone");
		m.renderLeft = r[2];
		m.lineClose = Hidden(r[3]);
		// The list holds the button's own renderer with the text, mark and left sign; the closed
		// line is left out of it.
		m.listRender = new Renderer[] { b.GetComponent<MeshRenderer>(), r[0], r[1], r[2] };
	}

	// --- the info panel: an element for each InfoType, in the enum's order ---

	static void Info(Transform corner)
	{
		// The panel sits at (-3, 1.3) from the bottom-right anchor.
		GUIInfo info = Make.Obj("Info", corner, -3, 1.3f).AddComponent<GUIInfo>();
		Transform t = info.transform;
		MeshRenderer[] r = Row(t, -1.5f, 1, false, "InfoBack", "InfoIcon", "InfoText", "InfoArrow");
		info.fonRender = r[0];
		info.fonMeshFilter = Filter(r[0]);
		// Two backs for the elements: Element sets fonID 1 for titles and 2 for messages.
		info.listFon = new[] { Make.Mesh("InfoBackWhite"), Make.Mesh("InfoBackRed") };
		info.icoRender = r[1];
		info.ico = Filter(r[1]);
		info.descriptionRender = r[2];
		info.description = Filter(r[2]);
		info.arrowRender = r[3];
		// Every Jobs value in enum order, with icon and description meshes at the same index in
		// the next two lists.
		info.listJobs = (Jobs[])Enum.GetValues(typeof(Jobs));
		info.listIconsJob = info.listJobs.Select(j => Make.Mesh("Icon" + j)).ToArray();
		info.listDescriptionsJob = info.listJobs.Select(j => Make.Mesh(j.ToString())).ToArray();
		// Every InfoType but the first.
		info.listType = ((InfoType[])Enum.GetValues(typeof(InfoType))).Skip(1).ToArray();
		// The three plain messages close after 3 seconds, the others have timeToClose 0, and only
		// the office shows the arrow.
		info.elements = new GUIInfoElement[]
		{
			Lines(Element<GUIInfoPriceJob>(t, InfoType.PriceJob)),
			NoGoods(Element<GUIInfoNoGoodsJob>(t, InfoType.NoGoods, "Not enough goods", 3)),
			Element<GUIInfoNoWorker>(t, InfoType.NoWorkers, "No free worker", 3),
			Element<GUIInfoElement>(t, InfoType.NoPath, "No path: something blocks the way", 3),
			Element<GUIInfoElement>(t, InfoType.NoTrain, "No train", 3),
			Semaphore(Element<GUIInfoSimaphore>(t, InfoType.Simaphore)),
			Office(Lines(Element<GUIInfoOffice>(t, InfoType.Office, null, 0, true))),
			Bar(Element<GUIInfoFactoryJob>(t, InfoType.Factory), (e, l, lr) => { e.line = l; e.lineRender = lr; }),
			Element<GUIInfoElement>(t, InfoType.Watertower, "Watertower: wait for a train"),
			Element<GUIInfoElement>(t, InfoType.Logging, "Logging: wait for a train"),
			Element<GUIInfoElement>(t, InfoType.PatOffice, "Post office: bring mail here"),
		};
	}

	/// <summary>An element of the info panel: its title, and its own icon and text when it is a message (red back).</summary>
	static T Element<T>(Transform info, InfoType type, string text = null, float close = 0, bool arrow = false) where T : GUIInfoElement
	{
		// Each element sits 0.6 below the panel's origin. Its own renderer is the only entry in
		// renders until a helper such as Semaphore appends more.
		T e = Make.Visual("Info" + type, info, 0, -0.6f).AddComponent<T>();
		e.renders = new[] { e.GetComponent<MeshRenderer>() };
		e.timeToClose = close;
		e.showArrow = arrow;
		// Elements without text are titles with fonID 1; elements with text are messages with
		// fonID 2 and get their own icon and description meshes.
		e.fonID = text == null ? 1 : 2;
		if (text != null)
		{
			e.meshIco = Make.Mesh("Icon" + type);
			e.meshDescription = Make.Mesh(text);
		}
		return e;
	}

	/// <summary>A line of goods icons with a title: costs, gives, missing.</summary>
	static GUIInfoElementLineIco IcoLine(string name, Transform parent, float y)
	{
		GUIInfoElementLineIco l = Make.Obj(name, parent, -0.5f, y).AddComponent<GUIInfoElementLineIco>();
		l.trIcons = l.transform;
		// Three icons at x 1.9, 3.2 and 4.5, none preset, so GUIElementBank picks their meshes.
		l.icons = Enumerable.Range(1, 3).Select(i => BankIcon(name + "Goods" + i, l.transform, 0.6f + 1.3f * i, 0)).ToArray();
		l.titleRender = Vis(name + "Title", l.transform);
		l.titleMeshFilter = Filter(l.titleRender);
		// The three titles a line can show, in this order.
		l.listTitleMesh = new[] { Make.Mesh("costs"), Make.Mesh("gives"), Make.Mesh("missing") };
		return l;
	}

	static T Lines<T>(T e) where T : GUIInfoPriceJob
	{
		// Three lines at y -0.4, -0.8 and -1.2, named after the element, e.g. "InfoPriceJobLine1".
		// The constraint lets the office element take them too.
		e.lines = Enumerable.Range(1, 3).Select(i => IcoLine(e.name + "Line" + i, e.transform, -0.4f * i)).ToArray();
		return e;
	}

	static GUIInfoNoGoodsJob NoGoods(GUIInfoNoGoodsJob e)
	{
		// A single line for the missing goods.
		e.line = IcoLine(e.name + "Line", e.transform, -0.4f);
		return e;
	}

	static GUIInfoOffice Office(GUIInfoOffice e)
	{
		e.stadiaIcons = SceneBuilders.Names("IconOffice", 3, 1).Select(Make.Mesh).ToArray();
		// The third stage's upgrade text is empty; the level's officeMaxLevel is 3.
		e.stadiaUpgrade = new[] { "Office: upgrade it for a second worker", "Office: upgrade it for a third worker", "" }.Select(Make.Mesh).ToArray();
		e.stadiaStop = new[] { "Office: one worker", "Office: two workers", "Office: three workers, the largest" }.Select(Make.Mesh).ToArray();
		return e;
	}

	/// <summary>An element with a progress bar (the semaphore's rent, the factory's work).</summary>
	static T Bar<T>(T e, Action<T, Transform, Renderer> set) where T : GUIInfoElement
	{
		// The bar sits 0.4 below the element. The setter stores it in each element type's own line
		// fields.
		MeshRenderer line = Vis(e.name + "Bar", e.transform, 0, -0.4f);
		set(e, line.transform, line);
		return e;
	}

	static GUIInfoSimaphore Semaphore(GUIInfoSimaphore e)
	{
		// The rent icon sits at -0.8, under the bar at -0.4.
		e.ico = BankIcon(e.name + "Rent", e.transform, 0, -0.8f);
		e.icoNoTrain = Make.Mesh("IconNoTrain");
		e.desNoTrain = Make.Mesh("Semaphore: no train waiting");
		// The semaphore's setter also appends the bar to renders, next to the element's own
		// renderer.
		return Bar(e, (s, l, lr) => { s.line = l; s.lineRender = lr; s.renders = s.renders.Concat(new[] { (MeshRenderer)lr }).ToArray(); });
	}

	// --- the level's own options panel (PanelOptions: volumes only) ---

	static GameObject OptionsPanel()
	{
		// The lambda fills the panel and returns no extra buttons; the back and OK buttons are
		// named after it.
		return SceneBuilders.Panel<PanelOptions>("PanelOptions", (p, t) =>
		{
			t.gameObject.AddComponent<MGUIElement>();
			Func<string, float, MGUIButtonScroll> volume = (name, y) =>
			{
				MGUIButtonScroll knob = Make.Box(name, t, 1, y, 0, 0.6f).AddComponent<MGUIButtonScroll>();
				knob.SizeScroll = 2;
				knob.speed = 100;
				return knob;
			};
			// Two volume knobs on the same x, music at y 1.5 and sound at y 0.
			p.buttonVolumeMusic = volume("VolumeMusic", 1.5f);
			p.buttonVolumeSound = volume("VolumeSound", 0);
			p.clip = Snd("VolumeCheck");
			return new MGUIButton[0];
		}, "OptionsBack", "OptionsOk");
	}

	// --- Level1: the tutorial ---

	static void Tutorial(Transform gui, Job tree, JobMail mail)
	{
		// The mail's parent is the "Mail" object that carries ControllerJobMail, so the lookup
		// relies on that parenting.
		mail.transform.parent.GetComponent<ControllerJobMail>().helpMode = true;   // no mail until the tutorial shows one
		GUICharactersGame faces = Make.Obj("Characters", gui, 0, 0, 4.5f).AddComponent<GUICharactersGame>();
		Transform t = faces.transform;
		string[] sides = { "Right", "Left" };   // by GUICharactersPosition - 1
		// Each name gives two renderers mirrored in x by (1 - 2i): Right at +x, Left at -x. Face
		// lands at 5.5 and -5.5.
		Func<string, float, float, MeshRenderer[]> pair = (name, x, y) => sides.Select((s, i) => Vis(name + s, t, (1 - 2 * i) * x, y)).ToArray();
		faces.face = pair("Face", 5.5f, -2.5f);
		faces.faceMeshFilter = faces.face.Select(Filter).ToArray();
		faces.dialogFon = pair("Dialog", 2.5f, -2.5f);
		faces.dialogText = pair("DialogText", 2.5f, -2.4f);
		faces.dialogTextMeshFilter = faces.dialogText.Select(Filter).ToArray();
		faces.buttons = pair("HelpNext", 1.2f, -3.2f);   // clear of the jobs behind them
		// The colliders, 1 by 0.6, make the next buttons clickable.
		foreach (Renderer b in faces.buttons) b.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 0.6f, 1);
		// A mesh for each Faces name except the first.
		faces.meshesFaces = Enum.GetNames(typeof(Faces)).Skip(1).Select(f => Make.Mesh("Face" + f)).ToArray();

		// the arrows and the shade go with the HelpController when the tutorial ends or is skipped
		HelpController help = Make.Obj("Help", gui).AddComponent<HelpController>();
		// Two arrows at depth 4, their signs hidden at start.
		help.arrow = Enumerable.Range(1, 2).Select(i =>
		{
			HelpArrow a = Make.Obj("HelpArrow" + i, help.transform, 0, 0, 4).AddComponent<HelpArrow>();
			a.distanceZ = 4;
			a.arrowTransform = Hidden(Vis("HelpArrowSign" + i, a.transform)).transform;
			return a;
		}).ToArray();
		help.renders = new Renderer[] { Hidden(Vis("HelpShade", help.transform, 0, 0, 4.8f)) };
		help.fxClip = Snd("HelpTip");
		help.showMailOnSkip = true;

		Transform steps = Make.Obj("HelpSteps").transform;
		// This finds the bank icon made in Gui; if it were missing, .transform would throw.
		Transform wood = GameObject.Find("GoodsWood").transform;
		steps.gameObject.AddComponent<HelpElements>().elements = new[]
		{
			Step(steps, "Welcome to the railway! Workers do the jobs for you.", e => { e.showButtonNext = e.blockClickOnJob = e.hideDialogOnEnd = true; }),
			Step(steps, "Tap the tree: a worker goes to cut it.", e =>
			{
				// The step waits for a click on a job of the tree's type, with the arrow on the
				// tree in the world.
				e.waitingClickOnJobs = tree.typeJob;
				e.job = tree;
				Point(e, false, tree.transform);
			}),
			Step(steps, "The worker brings the wood home. Watch your wood grow.", e =>
			{
				e.goodsWaiting = Goods.Wood;
				// 13 is the start wood of 8 (from Balance) plus the 5 the tree gives.
				e.goodsCount = 13;
				e.goodsIs = true;
				e.hideDialogOnEnd = e.hideFaceOnEnd = true;
				// The arrow is on the GUI, at the wood icon.
				Point(e, true, wood);
			}),
			Step(steps, "A letter! Tap it: a worker picks it up for cash.", e =>
			{
				// Shows the letter that helpMode has held back, here JobMail1.
				e.showMail = mail;
				e.waitingClickOnJobs = mail.typeJob;
				e.job = mail;
				e.hideDialogOnEnd = e.hideFaceOnEnd = true;
				Point(e, false, mail.transform);
			}),
			Step(steps, "Now do the missions below before the time runs out!", e =>
			{
				// Only this step swaps the speaker to the girl on the right.
				e.face = Faces.Girl;
				e.facePos = GUICharactersPosition.Right;
				e.showButtonNext = e.hideDialogOnEnd = true;
			}),
			Step(steps, null, e => { e.face = Faces.None; e.allHideFace = e.showClickToStart = e.endInActivate = true; e.showGUI = false; }),
		};

		// The skip button hangs from the top-centre anchor; its tag is one that Host.Start
		// declares.
		HelpSkipBut skip = Make.Obj("HelpSkip", Corner(gui, UP_CENTER)).AddComponent<HelpSkipBut>();
		skip.skipHelp = Make.Button("ButtonSkipHelp", skip.transform, 0, 3, -0.5f);
		skip.skipHelp.tag = "HelpButSkip";
		skip.renders = new Renderer[] { skip.skipHelp.GetComponent<MeshRenderer>(), Vis("ButtonSkipHelpLabel", skip.transform, 3, -1.1f) };
	}

	/// <summary>A tutorial step: the director says a line on the left, unless set otherwise.</summary>
	static HelpElement Step(Transform steps, string line, Action<HelpElement> set)
	{
		// Steps are numbered by their order of creation, from the child count: HelpStep1,
		// HelpStep2, ...
		HelpElement e = Make.Obj("HelpStep" + (steps.childCount + 1), steps).AddComponent<HelpElement>();
		e.face = Faces.Director;
		e.facePos = GUICharactersPosition.Left;
		// A null line leaves the step without text, as in the last step.
		e.textGUI = line == null ? null : Make.Mesh(line);
		e.textMat = Make.Material("HelpText");
		e.showGUI = e.playFx = true;
		// Clears the arrow by default; set may call Point again to aim it.
		Point(e, false);
		set(e);
		return e;
	}

	static void Point(HelpElement e, bool onGui, params Transform[] at)
	{
		e.arrowOnGUI = onGui;
		e.arrowIn = at;
		// One angle of 0 for each target.
		e.arrowAngle = at.Select(a => 0f).ToArray();
		// On the GUI the arrow is offset 0.5 down in y; in the world it is offset 1 along z.
		e.arrowMoveCenter = new Vector3(0, onGui ? -0.5f : 0, onGui ? 0 : 1);
	}
}
