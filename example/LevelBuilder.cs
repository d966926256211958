using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The level scenes "Level1".."Level40", all made by one builder: every kind of job of the game, so that each can be
// played, the train with its track, the office and its workers, the missions and the level's GUI; Level1 also holds
// the tutorial. Some levels start with a job to mend first: every fourth from Level3 a broken semaphore (no train
// until it is mended), from Level4 a broken watertower and logging, from Level5 a broken bridge on the track.
// Objects and fields only, set as an inspector would; the values (times, prices, goods) are the level's.
// The ground (y 0) under the main camera spans x -13..13 and z -10..10: the track runs along the top (z 7) with its
// jobs below it, the other jobs stand in two rows (z 2 and -2), the office and the mail at the foot.
public static partial class LevelBuilder
{
	const float TRACK_Z = 7;
	static Dictionary<string, AudioClip> sounds;
	static Mesh[] goodsIcons;
	static Mesh pointerRed, pointerGreen;
	static GameObject dust, goodsAdded;
	static Transform track;

	public static void Build(int n)
	{
		sounds = new Dictionary<string, AudioClip>();
		goodsIcons = GoodsKinds.Select(g => Make.Mesh("Icon" + g)).ToArray();
		pointerRed = Make.Mesh("PointerRed");
		pointerGreen = Make.Mesh("PointerGreen");
		dust = Make.Prefab(() => Fading("Dust"));
		goodsAdded = Make.Prefab(GoodsAddedFx);
		Transform gui = SceneBuilders.Stage();
		BalanceGame game = Balance(n);
		Controllers(n);
		track = Make.Obj("Track").transform;
		Dictionary<string, Job> jobs = World(game, n % 4 == 0, n % 4 == 1 && n > 1).ToDictionary(j => j.name);
		Missions(jobs);
		Gui(gui);
		if (n == 1) Tutorial(gui, jobs["JobTree"], (JobMail)jobs["JobMail1"]);
	}

	static readonly Goods[] GoodsKinds = { Goods.Cash, Goods.Wood, Goods.Stone, Goods.Water };

	// --- the level's values ---

	static BalanceGame Balance(int n)
	{
		GameObject go = Make.Obj("Balance");
		BalanceLevel level = go.AddComponent<BalanceLevel>();
		level.isTimer = true;
		level.timer = 190 - n;   // seconds; the last 30% are the red zone
		level.isRent = true;
		level.SimaphoreRepair = n % 4 == 3;
		level.rentOfLevelOnRailroad1 = level.rentOfLevelOnRailroad2 = 20 + n;
		level.officeMaxLevel = 3;
		ParseGoods("cash 50 wood 8 stone 6 water 3", out level.startGoods, out level.startCount);
		level.countMailBox = 2;
		level.timerToShowMailBox = 12;
		level.isBizon = true;
		level.isWorkerTrace = true;
		BalanceGame game = go.AddComponent<BalanceGame>();
		game._rentTimeLine = 15;
		game._rentMinRndTimeToMove = 1;
		game._rentMaxRndTimeToMove = 2;
		game._timerToShowBizonFrom = 20;
		game._timerToShowBizonTo = 30;
		return game;
	}

	/// <summary>The missions (tag BalanceMission): jobs to do, goods to collect, the stages of one job.</summary>
	static void Missions(Dictionary<string, Job> jobs)
	{
		GameObject go = Make.Obj("Missions");
		go.tag = "BalanceMission";
		Func<string, BalanceMissionBlock> block = text =>
		{
			BalanceMissionBlock b = Make.Obj("Mission" + text.Split(':')[0], go.transform).AddComponent<BalanceMissionBlock>();
			b.text = Make.Mesh(text);
			b.jobs = new Job[0];
			return b;
		};
		BalanceMissionBlock work = block("Jobs: cut the tree, break the stone, build the barrier");
		work.activate = work.showLeft = true;
		work.jobs = new[] { jobs["JobTree"], jobs["JobStone"], jobs["JobBarrier"] };
		BalanceMissionBlock goods = block("Goods: collect 12 water");
		goods.activateGoods = true;
		goods.goods = Goods.Water;
		goods.goodsCount = 12;
		BalanceMissionBlock stages = block("Stages: build the river wall");
		stages.activate = stages.showStadiaOrderInJob = true;
		stages.jobs = new[] { jobs["JobRiverWall"] };
		go.AddComponent<BalanceMission>().block = new[] { work, goods, stages };
	}

	static void Controllers(int n)
	{
		GameObject go = Make.Obj("LevelControllers");
		go.AddComponent<JobController>();
		go.AddComponent<ControllerGameInput>();
		go.AddComponent<TimerPlaying>();
		ControllerFx fx = go.AddComponent<ControllerFx>();
		fx.listType = new[] { FxType.Framework, FxType.Dust };
		fx.listPref = new[] { Make.Prefab(Firework), dust };
		go.AddComponent<ControllerGamePref>().prefFXGoodsAdd = goodsAdded;
		ControllerMusic.MusicTheme[] themes = { ControllerMusic.MusicTheme.GamePlaySummer, ControllerMusic.MusicTheme.GamePlayWinter, ControllerMusic.MusicTheme.GamePlayDesert };
		SceneBuilders.MusicController(themes[(n - 1) * 3 / Profile.MAX_LEVEL]).stopInEndScene = true;
		SceneBuilders.SoundBank();
	}

	// --- small pieces ---

	/// <summary>"cash 5 wood 2" as goods and counts.</summary>
	static void ParseGoods(string spec, out Goods[] goods, out int[] count)
	{
		string[] w = spec.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		goods = Enumerable.Range(0, w.Length / 2).Select(i => (Goods)Enum.Parse(typeof(Goods), w[2 * i], true)).ToArray();
		count = Enumerable.Range(0, w.Length / 2).Select(i => int.Parse(w[2 * i + 1], CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>One clip per name in the scene (Sound keeps its pauses by clip).</summary>
	static AudioClip Snd(string name)
	{
		AudioClip c;
		if (!sounds.TryGetValue(name, out c)) sounds[name] = c = Make.Clip(name);
		return c;
	}
	static AudioClip[] Snds(params string[] names) { return names.Select(Snd).ToArray(); }

	static MeshRenderer Vis(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		return Make.Visual(name, parent, x, y, z).GetComponent<MeshRenderer>();
	}
	static MeshRenderer Hidden(MeshRenderer r) { r.enabled = false; return r; }
	static MeshFilter Filter(Renderer r) { return r.GetComponent<MeshFilter>(); }

	/// <summary>Renderers side by side along x (on the ground, or in a GUI row), hidden if asked.</summary>
	static MeshRenderer[] Row(Transform parent, float x, float dx, bool hidden, params string[] names)
	{
		return names.Select((n, i) => { MeshRenderer r = Vis(n, parent, x + dx * i, 0.5f, 0); r.enabled = !hidden; return r; }).ToArray();
	}

	/// <summary>A number shown in digits (MGUINumberCollectionLine).</summary>
	static MGUINumberCollectionLine Digits(string name, Transform parent, float x, float y, int length = 4)
	{
		MGUINumberCollectionLine line = SceneBuilders.NumberLine(name, parent, x, y);
		line.length = length;
		line.space = 0.25f;
		return line;
	}

	/// <summary>An effect that shrinks and goes after a second (WorkerTrace does just that).</summary>
	static GameObject Fading(string name)
	{
		GameObject go = Make.Visual(name);
		go.AddComponent<WorkerTrace>();
		return go;
	}

	static GameObject Firework()
	{
		FxFireworks fx = Make.Obj("MissionFirework").AddComponent<FxFireworks>();
		fx.prefFireworks = Make.Prefab(() => Fading("MissionSpark"));
		fx.clipStart = Snd("FireworkStart");
		fx.clipBoom = Snds("FireworkBoom1", "FireworkBoom2");
		return fx.gameObject;
	}

	static GameObject GoodsAddedFx()
	{
		GameObject go = Make.Visual("GoodsAdded");
		FXGoodsAdd fx = go.AddComponent<FXGoodsAdd>();
		fx.icoMeshFilter = go.GetComponent<MeshFilter>();
		fx.icoGoods = goodsIcons;
		fx.text = Make.Text("GoodsAddedText", go.transform, "", 0.4f);
		return go;
	}
}
