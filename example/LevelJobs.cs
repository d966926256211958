/*
 * Builds the level's playing field as a lazy sequence. World first makes the rent controller, the
 * train and the decor, then yields the office and one job per kind, row by row, and last makes the
 * rocks. Build reads it through with ToDictionary by name, so job names must be unique. Each job
 * starts from Job<T>, which gives the collider, click icon, walk-to point and pointer. Bal then
 * adds BalanceJob components for costs, gains and work. Stoppers on the track hold the train at
 * the bison, semaphore, station, trade buildings, railroad and a bridge on the track.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The level's world: the office with its workers, one job of each kind, the train and its stoppers, the rent.
public static partial class LevelBuilder
{
	/// <summary>
	/// As an iterator, this creates the rent, train and decor only when enumeration starts, and the
	/// rocks only when it reaches the end.
	/// </summary>
	static IEnumerable<Job> World(BalanceGame game, bool brokenTrade, bool bridgeOnTrack)
	{
		GameObject rentObject = Make.Obj("Rent");
		// The tag is one that Host.Start declares.
		rentObject.tag = "Rent";
		ControllerRent rent = rentObject.AddComponent<ControllerRent>();
		rent.balance = game;
		rent.clipCoins = Snd("RentCoins");
		rent.clipTootBig = Snd("TootBig");
		Train();
		Decor();
		yield return Office();
		// along the track (z 7), from where the train comes in
		yield return Bizon(game, -10);
		yield return Simaphore(-6);
		yield return Station(-2);
		// Both trade buildings get the same broken flag, so they are broken on the same levels.
		yield return TrainTrade<JobWatertower>("JobWatertower", Jobs.Watertower, 2, "water 3", WorkerAnimation.water, "Watertower: fills the engine with water", brokenTrade);
		yield return TrainTrade<JobLogging>("JobLogging", Jobs.Logging, 6, "wood 3", WorkerAnimation.boards, "Logging: loads wood on the train", brokenTrade);
		yield return Railroad(10);
		// the middle row
		yield return Tree("JobTree", -11, 2);
		yield return Stone(-7);
		// Costs cash 5 and takes 4 pick strokes; AddDust gives it stone sounds and dust because of
		// its type.
		yield return Simple<JobStoneMapBlock>("JobStoneMapBlock", Jobs.RiverWallBlock, -3.5f, 2, "Big stone: break it away", "cash 5", WorkerAnimation.pick, 4);
		// With 0 hits, the barrier's work is the 2 seconds Simple passes.
		yield return Simple<JobBarrier>("JobBarrier", Jobs.RailroadSand, 3.5f, 2, "Barrier: build it", "wood 3", WorkerAnimation.hammer, 0);
		yield return Well(7);
		// Three stages, each built with a shovel for stone 2.
		yield return Stages<JobRiverWall>("JobRiverWall", Jobs.JobRiverWall, 11, 2, "River wall: build it in three stages", "stone 2", 3);
		// the lower row
		yield return Bridge(bridgeOnTrack);
		// The sawmill is mended for wood 2; then each round costs cash 3 and gives wood 4.
		yield return Repair<JobRepair>("JobRepair", Jobs.Sawmill, -7, -2, "Sawmill", "wood 2", "cash 3", "wood 4", WorkerAnimation.swingaxe, 0);
		yield return Factory(-3.5f);
		yield return WaterPump(3.5f);
		yield return PostOffice(7);
		// the foot: the mail, and a tree that no one can reach
		foreach (Job mail in Mail(new Vector3(-7, 0, -5.5f), new Vector3(-3.5f, 0, -7), new Vector3(5, 0, -6.5f))) yield return mail;
		// The second tree at (12, -6) is shut in by the rocks at x 10, which are on the Block
		// layer with a collider 4 long in z.
		yield return Tree("JobTreeBlocked", 12, -6);
		GameObject rocks = Make.Box("Rocks", null, 10, 0, -6);
		rocks.layer = Make.BLOCK;
		rocks.GetComponent<BoxCollider>().size = new Vector3(1, 1, 4);
	}

	/// <summary>A job on the ground: a collider on the Job layer, its click icon, the point a worker walks to, its
	/// pointer and what the info panel says of it.</summary>
	static T Job<T>(string name, Jobs type, float x, float z, string info, Transform parent = null, float size = 1.5f) where T : Job
	{
		GameObject go = Make.Obj(name, parent, x, 0, z);
		go.layer = Make.JOB;
		// The collider is square in x and z, size by 1 by size; the office passes 2.5.
		go.AddComponent<BoxCollider>().size = new Vector3(size, 1, size);
		T job = go.AddComponent<T>();
		job.typeJob = type;
		// The click icon hangs 2 above the job and starts hidden.
		job.icoClick = Hidden(Vis(name + "Clicked", go.transform, 0, 2));
		// The walk-to point is at local z -size, -1.5 by default; Office moves its own.
		job.inMove = Make.Obj(name + "Entry", go.transform, 0, 0, -size).transform;
		MeshRenderer pointer = Vis(name + "Pointer", go.transform, 0, 0.1f);
		job.jobPointer = pointer.gameObject.AddComponent<JobPointer>();
		job.jobPointer.meshFilter = Filter(pointer);
		job.jobPointer.meshFilter.sharedMesh = pointerRed;   // JobPointer starts in red mode
		job.jobPointer.red = pointerRed;
		job.jobPointer.green = pointerGreen;
		// The info icon is named "Icon" plus the job's name, e.g. "IconJobTree".
		job.infoIconsJob = Make.Mesh("Icon" + name);
		job.infoDescriptionsJob = Make.Mesh(info);
		return job;
	}

	/// <summary>A BalanceJob on the job: what it costs ("cash 5 wood 2"), what it gives, and the work: seconds, or
	/// strokes of the tool when hits > 0.</summary>
	static BalanceJob Bal(Component job, string pay, string give, float time, WorkerAnimation work, int hits = 0,
		bool cargo = false, bool loop = false, WorkerAnimation home = WorkerAnimation.run, float produce = 0)
	{
		// Every call adds another BalanceJob, so the office, semaphore, station, mail and
		// repairable jobs each carry two, told apart by the field each one is stored in.
		BalanceJob b = job.gameObject.AddComponent<BalanceJob>();
		ParseGoods(pay, out b.payGoods, out b.payCount);
		ParseGoods(give, out b.barterGoods, out b.barterCount);
		// With hits the time is dropped: the stone has 4 hits and timeForJob 0, so its work ends
		// on strokes, not on a timer.
		b.timeForJob = hits > 0 ? 0 : time;
		// Every BalanceJob uses the hit loop with the same 0.3-second timers; only the stroke
		// count differs.
		b.hitLoop = true;
		b.hitLoopMaxTimer = 0.3f;
		b.hitLoopCountToEndJob = hits;
		b.hitTimerPastEnd = 0.3f;
		b.cargo = cargo;
		b.loopJob = loop;
		b.animWorking = work;
		b.animRunToHome = home;
		b.scores = 10;
		b.showTimerWork = true;
		// The production time is 0 for all jobs except the water pump's 5; Factory sets its own
		// afterwards.
		b.timerWorkingFactory = produce;
		return b;
	}

	static TrainStopper Stopper(string name, float x, float speed, bool active = false)
	{
		// Stoppers hang from the track object at the track's z; radius and braking speed are the
		// same for all.
		TrainStopper s = Make.Obj(name, track, x, 0, TRACK_Z).AddComponent<TrainStopper>();
		s.radios = 1.2f;
		s.speedTrain = speed;
		s.speedStopping = 8;
		// Only the stoppers for the railroad, the bridge on the track, the watertower and the
		// logging start active; those for the station, semaphore and bison start off.
		s.activate = active;
		return s;
	}

	// --- the office and its workers ---

	static BuildingWorkCenter Office()
	{
		// The office is at (0, -6), with no parent and a 2.5 collider.
		BuildingWorkCenter o = Job<BuildingWorkCenter>("Office", Jobs.Office, 0, -6, "Office: upgrade it for one more worker", null, 2.5f);
		Transform t = o.transform;
		// Replaces the default entry at (0, 0, -2.5) with (-1.5, 0, 2).
		o.inMove.localPosition = new Vector3(-1.5f, 0, 2);
		o.movePoint = new[] { Make.Obj("OfficeDoor", t, 0, 0, 2).transform, Make.Obj("OfficeBackDoor", t, 1.5f, 0, 2).transform };
		o.prefWorker = Make.Prefab(Worker);
		// Building costs cash 20 and wood 2, upgrading costs cash 30 and stone 3; both take 5
		// hammer strokes and loop.
		o.balance = Bal(o, "cash 20 wood 2", "", 0, WorkerAnimation.hammer, 5, loop: true);
		o.balanceUpdate = Bal(o, "cash 30 stone 3", "", 0, WorkerAnimation.hammer, 5, loop: true);
		o.workerIcons = Row(t, -1, 1, false, SceneBuilders.Names("WorkerFree", 3, 1));
		// All six start hidden, then the first house and the first yard (indices 0 and 3) are
		// shown.
		o.rendersOffice = Row(t, -1, 1, true, "OfficeHouse1", "OfficeHouse2", "OfficeHouse3", "OfficeYard1", "OfficeYard2", "OfficeYard3");
		o.rendersOffice[0].enabled = o.rendersOffice[3].enabled = true;
		o.clipHitUpdate = Snd("OfficeHit");
		o.clipEndUpdate = Snd("OfficeUpgraded");
		o.updateArrow = Vis("OfficeUpgradeArrow", t, 0, 3);
		return o;
	}

	/// <summary>
	/// Each entry is an object name and a WorkerAnimation name, split on the space, e.g. "Axe
	/// swingaxe" gives WorkerAxe tied to swingaxe; Enum.Parse throws on a name that is not in the
	/// enum.
	/// </summary>
	static readonly string[] WorkerTools = { "Axe swingaxe", "Hammer hammer", "Pick pick", "Shovel shovel", "Bucket water",
		"Letter mail", "Timber run_timber", "Stones stone", "Boards boards" };

	static GameObject Worker()
	{
		GameObject go = Make.Obj("Worker");
		Worker w = go.AddComponent<Worker>();
		w.speed = 5;
		// One looping one-second clip for each WorkerAnimation name except the first.
		go.AddComponent<Animation>().clips = Enum.GetNames(typeof(WorkerAnimation)).Skip(1).Select(a => Make.Anim(a, 1, WrapMode.Loop)).ToArray();
		w.shadow = Vis("WorkerShadow", go.transform);
		Make.Obj("WorkerBody", go.transform).AddComponent<SkinnedMeshRenderer>().sharedMesh = Make.Mesh("WorkerBody");
		foreach (string[] tool in WorkerTools.Select(s => s.Split(' ')))
			Hidden(Vis("Worker" + tool[0], go.transform)).gameObject.AddComponent<WorkerThings>().animations =
				new[] { (WorkerAnimation)Enum.Parse(typeof(WorkerAnimation), tool[1]) };
		w.prefTimerWork = Make.Prefab(() =>
		{
			GUITimerWork timer = Make.Visual("WorkTimer").AddComponent<GUITimerWork>();
			MeshRenderer line = Vis("WorkTimerLine", timer.transform, 0, 0.1f);
			timer.line = line.transform;
			timer.renders = new Renderer[] { timer.GetComponent<MeshRenderer>(), line };
			return timer.gameObject;
		});
		w.prefIcoRender = Make.Prefab(() =>
		{
			GameObject icon = Make.Obj("WorkerInsideIcon");
			Vis("WorkerInsideSign", icon.transform, 0, 1);
			return icon;
		});
		w.prefTrace = Make.Prefab(() => Fading("WorkerTrace"));
		return go;
	}

	// --- jobs by kind ---

	/// <summary>A job that is only work: no goods back.</summary>
	static T Simple<T>(string name, Jobs type, float x, float z, string info, string pay, WorkerAnimation work, int hits) where T : Job
	{
		T job = Job<T>(name, type, x, z, info);
		// A simple job gives nothing and works for 2 seconds unless hits are set.
		job.balance = Bal(job, pay, "", 2, work, hits);
		Vis(name + "Model", job.transform);
		AddDust(job);
		return job;
	}

	static void AddDust(Job job)
	{
		// Only a JobStoneMapBlock gets the hit sounds and dust; any other job is left as it is.
		JobStoneMapBlock stone = job as JobStoneMapBlock;
		if (stone == null) return;
		stone.soundHit = Snds("StoneHit1", "StoneHit2");
		stone.fxDust = dust;
	}

	static JobTree Tree(string name, float x, float z)
	{
		JobTree tree = Job<JobTree>(name, Jobs.Trees, x, z, "Tree: cut it for wood");
		// Costs cash 5, gives wood 5 after 2 seconds of axe work, and the worker runs home
		// carrying timber.
		tree.balance = Bal(tree, "cash 5", "wood 5", 2, WorkerAnimation.swingaxe, cargo: true, home: WorkerAnimation.run_timber);
		tree.plaskTreeRender = Vis(name + "Crown", tree.transform, 0, 1);
		tree.plaskTree = tree.plaskTreeRender.transform;
		tree.shadowRender = Vis(name + "Shadow", tree.transform);
		tree.shadow = tree.shadowRender.transform;
		// Two stumps at the same spot (step 0), both hidden at start.
		tree.stumps = Row(tree.transform, 0, 0, true, name + "Stump1", name + "Stump2");
		tree.soundHit = Snds("AxeHit1", "AxeHit2");
		tree.soundFalling = Snd("TreeFalling");
		tree.fxDust = dust;
		return tree;
	}

	static JobStone Stone(float x)
	{
		JobStone stone = Job<JobStone>("JobStone", Jobs.Stone, x, 2, "Stone: break it for stone");
		// Costs cash 5 and gives stone 5 after 4 pick strokes; the worker carries stones home.
		stone.balance = Bal(stone, "cash 5", "stone 5", 0, WorkerAnimation.pick, 4, cargo: true, home: WorkerAnimation.stone);
		stone.plaskRender = Vis("StoneRock", stone.transform);
		stone.plask = stone.plaskRender.transform;
		stone.stumps = Row(stone.transform, 0, 0, true, "StoneRubble1", "StoneRubble2");
		stone.soundHit = Snds("PickHit1", "PickHit2");
		stone.fxDust = dust;
		return stone;
	}

	static JobWell Well(float x)
	{
		JobWell well = Job<JobWell>("JobWell", Jobs.Well, x, 2, "Well: draw water");
		// A looping job: each round costs cash 2 and gives water 3.
		well.balance = Bal(well, "cash 2", "water 3", 2, WorkerAnimation.water, cargo: true, loop: true, home: WorkerAnimation.water);
		well.clipWorking = Snd("WellChain");
		Vis("WellModel", well.transform);
		return well;
	}

	/// <summary>A job built in stages, one plank shown for each stage done.</summary>
	static T Stages<T>(string name, Jobs type, float x, float z, string info, string pay, int count) where T : Job
	{
		T job = Job<T>(name, type, x, z, info);
		job.balance = Bal(job, pay, "", 2, WorkerAnimation.shovel);
		// The planks start hidden, 0.5 apart from -0.5; three stages give -0.5, 0 and 0.5.
		MeshRenderer[] planks = Row(job.transform, -0.5f, 0.5f, true, SceneBuilders.Names(name + "Stage", count, 1));
		AudioClip[] hits = Snds("BuildHit1", "BuildHit2");
		// The planks, sounds and dust go only to a JobRiverWall or a JobCollectionRepair, or a
		// type derived from one, each through its own cast.
		JobRiverWall wall = job as JobRiverWall;
		JobCollectionRepair repair = job as JobCollectionRepair;
		if (wall != null) { wall.repairPlask = planks; wall.soundHit = hits; wall.fxRepair = dust; wall.clipEndStadia = Snd("StageDone"); }
		if (repair != null) { repair.repairPlask = planks; repair.soundHit = hits; repair.fxRepair = dust; repair.clipEndStadia = Snd("StageDone"); }
		return job;
	}

	/// <summary>The bridge: in the lower row, or on the track between the bison and the semaphore, where its stopper holds
	/// the train until it is mended.</summary>
	static JobCollectionRepair Bridge(bool onTrack)
	{
		// Two stages, each costing wood 2.
		JobCollectionRepair b = Stages<JobCollectionRepair>("JobCollectionRepair", Jobs.RailroadBridge, onTrack ? -8 : -11, onTrack ? 5 : -2, "Bridge: mend it in two stages", "wood 2", 2);
		// On the track, the bridge's stopper at x -8 starts active.
		if (onTrack) b.stopper = Stopper("StopperBridge", -8, 0, true);
		return b;
	}

	static JobStation Station(float x)
	{
		JobStation s = Stages<JobStation>("JobStation", Jobs.Station, x, 5, "Station: mend it in two stages", "wood 2 stone 1", 2);
		// The station's stopper has speed 0.6 and starts inactive.
		s.stopper = Stopper("StopperStation", x, 0.6f);
		// The second balance costs nothing and gives cash 15.
		s.balanceStation = Bal(s, "", "cash 15", 0, WorkerAnimation.None);
		s.clipCoins = Snd("StationCoins");
		s.infoIconsPastRepair = Make.Mesh("IconStationOpen");
		s.infoDescriptionsPastRepair = Make.Mesh("Station: each train that passes pays 15");
		return s;
	}

	static JobRailroad Railroad(float x)
	{
		JobRailroad r = Job<JobRailroad>("JobRailroad", Jobs.Railroad, x, 5, "Railroad: mend the broken rails");
		// Mending costs wood 2 and stone 2 and takes 4 hammer strokes; the stopper holds the train
		// from the start.
		r.balance = Bal(r, "wood 2 stone 2", "", 0, WorkerAnimation.hammer, 4);
		// Offset 2 in z from the job at z 5, which puts it on the track's z of 7.
		r.badPlask = Vis("RailsBroken", r.transform, 0, 0, 2);
		r.stopper = Stopper("StopperRailroad", x, 0.5f, true);
		r.soundHit = Snds("RailHit1", "RailHit2");
		r.fxRepair = dust;
		return r;
	}

	/// <summary>A building that works once mended (JobRepair and its kinds): the repair, then its work.</summary>
	static T Repair<T>(string name, Jobs type, float x, float z, string title, string repairPay, string pay, string give,
		WorkerAnimation work, float produce, bool broken = true) where T : JobRepair
	{
		T job = Job<T>(name, type, x, z, title + ": mend it");
		job.repair = broken;
		job.balanceRepair = Bal(job, repairPay, "", 2, WorkerAnimation.hammer, loop: true);
		// Cargo only when goods are given and nothing is produced: true for the sawmill and
		// factory, false for the pump and post office.
		job.balance = Bal(job, pay, give, 2, work, cargo: give.Length > 0 && produce == 0, loop: true, produce: produce);
		job.plask = Filter(Vis(name + "Building", job.transform));
		job.meshRepair = Make.Mesh(title + "Broken");
		job.meshRepairEnd = Make.Mesh(title + "Mended");
		job.clipHitRepair = Snd("RepairHit");
		job.clipRepairEnd = Snd("RepairDone");
		job.infoIconsPastRepair = Make.Mesh("Icon" + title);
		// For the sawmill this reads "Sawmill: pays cash 3 gives wood 4".
		job.infoDescriptionsPastRepair = Make.Mesh(title + ": " + (pay.Length > 0 ? "pays " + pay : "") + (give.Length > 0 ? " gives " + give : "") + (produce > 0 ? " every " + produce + " s" : ""));
		return job;
	}

	static JobFactory Factory(float x)
	{
		// Mended for stone 3; each round costs wood 2 and water 1 and gives cash 20. Cargo was
		// decided with produce 0, so it stays on after the timer is set to 6.
		JobFactory f = Repair<JobFactory>("JobFactory", Jobs.Quarry, x, -2, "Factory", "stone 3", "wood 2 water 1", "cash 20", WorkerAnimation.boards, 0);
		f.balance.timerWorkingFactory = 6;
		f.balance.hideInPoint = true;
		f.factoryWorkEnd = Make.Mesh("FactoryReady");
		f.clipWorking = Snd("FactoryWorking");
		f.clipWorkEnd = Snd("FactoryReady");
		f.fxSmoke = Make.Obj("FactorySmoke", f.transform, 0, 2).AddComponent<ParticleSystem>();
		f.infoDescriptionsProgress = Make.Mesh("Factory: producing, wait");
		return f;
	}

	static JobWaterPump WaterPump(float x)
	{
		// Mended for stone 2 and wood 1; afterwards it costs nothing and gives water 2 every 5
		// seconds, with no worker animation.
		JobWaterPump p = Repair<JobWaterPump>("JobWaterPump", Jobs.WaterPump, x, -2, "Water pump", "stone 2 wood 1", "", "water 2", WorkerAnimation.None, 5);
		p.clipWorking = Snd("PumpWorking");
		p.renderVint = Vis("WaterPumpWheel", p.transform, 0, 1);
		p.meshListAnim = p.renderVint.gameObject.AddComponent<MeshListAnimation>();
		p.meshListAnim.meshFilter = Filter(p.renderVint);
		// Three wheel frames, 0.2 seconds each.
		p.meshListAnim.listMeshesFrames = SceneBuilders.Names("PumpWheel", 3, 1).Select(Make.Mesh).ToArray();
		p.meshListAnim.timerPauseSpeed = 0.2f;
		return p;
	}

	static JobPostOffice PostOffice(float x)
	{
		// Nothing is paid or given after mending; the description from Repair is replaced next.
		JobPostOffice p = Repair<JobPostOffice>("JobPostOffice", Jobs.PostOffice, x, -2, "Post office", "wood 2", "", "", WorkerAnimation.None, 0);
		p.clipMail = Snd("PostOfficeMail");
		p.infoDescriptionsPastRepair = Make.Mesh("Post office: bring the mail here");
		return p;
	}

	/// <summary>The watertower and the logging: they sell to a train stopped at them.</summary>
	static T TrainTrade<T>(string name, Jobs type, float x, string pay, WorkerAnimation work, string title, bool broken) where T : JobBuildingBarterTrain
	{
		// The repair title is the text before the colon, e.g. "Watertower". Mending costs wood 2;
		// serving costs the pay goods and gives cash 20.
		T job = Repair<T>(name, type, x, 5, title.Split(':')[0], "wood 2", pay, "cash 20", work, 0, broken);
		// Repair set cargo on, because goods are given and nothing is produced; it is turned off
		// here.
		job.balance.cargo = false;
		job.infoDescriptionsPastRepair = Make.Mesh(title + " for 20 cash when a train stops");
		// Dropping the first three letters, "Job", gives names such as "StopperWatertower".
		job.stopper = Stopper("Stopper" + name.Substring(3), x, 0, true);
		job.icoNoWater = Hidden(Vis(name + "Waiting", job.transform, 0, 2.5f));
		job.meshInfoWorking = Make.Mesh(title.Split(':')[0] + ": serving the train");
		job.clipWater = Snd("TrainArrived");
		job.clipCoins = Snd("TradeCoins");
		job.clipStartJob = Snd("TradeStart");
		return job;
	}

	static JobSimaphore Simaphore(float x)
	{
		JobSimaphore s = Job<JobSimaphore>("JobSimaphore", Jobs.Simaphore, x, 5, "Semaphore: open it for the train, the railway pays the rent");
		// The main balance costs nothing and takes 3 hammer strokes; the repair costs wood 2 over
		// 2 seconds.
		s.balance = Bal(s, "", "", 0, WorkerAnimation.hammer, 3, loop: true);
		s.balanceRepair = Bal(s, "wood 2", "", 2, WorkerAnimation.hammer);
		s.plask = Filter(Vis("SemaphoreLight", s.transform, 0, 2));
		// The light starts on the off mesh, which is also its normal colour.
		s.colorNormal = s.plask.sharedMesh = Make.Mesh("SemaphoreOff");
		s.colorRed = Make.Mesh("SemaphoreRed");
		s.colorGreen = Make.Mesh("SemaphoreGreen");
		s.meshRepair = Make.Mesh("SemaphoreBroken");
		s.stopper = Stopper("StopperSemaphore", x, 0);
		// Marks this stopper as the semaphore's.
		s.stopper.simaphore = true;
		s.clipHitUpdate = Snd("SemaphoreHit");
		s.clipEndUpdate = Snd("SemaphoreMended");
		s.icoAttention = Attention("SemaphoreAttention", s.transform);
		return s;
	}

	static IcoPingPong Attention(string name, Transform parent)
	{
		IcoPingPong ico = Make.Obj(name, parent).AddComponent<IcoPingPong>();
		ico.ico = Hidden(Vis(name + "Sign", ico.transform, 0, 3));
		return ico;
	}

	static Bizon Bizon(BalanceGame game, float x)
	{
		// The herd controller parents the bison job and shares the game's balance.
		ControllerJobBizon herd = Make.Obj("Bizons").AddComponent<ControllerJobBizon>();
		herd.balance = game;
		Bizon b = Job<Bizon>("Bizon", Jobs.Bizon, x, TRACK_Z, "Bison on the track: chase it off", herd.transform);
		b.balance = Bal(b, "", "", 1.5f, WorkerAnimation.shovel);
		b.animBizon = Make.Visual("BizonBody", b.transform).AddComponent<Animation>();
		// Four clips of 1.5 seconds each.
		b.animBizon.clips = SceneBuilders.Names("stoping", 4, 1).Select(a => Make.Anim(a, 1.5f)).ToArray();
		b.stopper = Stopper("StopperBizon", x, 0);
		b.clipBizonShow = Snds("BisonRoar1", "BisonRoar2");
		b.clipBizonWorker = Snd("BisonChased");
		b.icoAttention = Attention("BizonAttention", b.transform);
		return b;
	}

	static IEnumerable<Job> Mail(params Vector3[] at)
	{
		Transform bag = Make.Obj("Mail").AddComponent<ControllerJobMail>().transform;
		// ToArray makes all three letters at once, before World yields any of them.
		return at.Select((p, i) =>
		{
			JobMail m = Job<JobMail>("JobMail" + (i + 1), Jobs.Mail, p.x, p.z, "Mail: pick it up", bag);
			// Picking up a letter gives cash 5; taking it to the post office gives cash 15.
			m.balance = Bal(m, "", "cash 5", 1, WorkerAnimation.mail, cargo: true, home: WorkerAnimation.mail);
			m.balanceMailToPostOffice = Bal(m, "", "cash 15", 1, WorkerAnimation.mail, cargo: true, home: WorkerAnimation.mail);
			MeshRenderer box = Vis(m.name + "Letter", m.transform, 0, 0.5f), shadow = Vis(m.name + "Shadow", m.transform);
			m.box = box.transform;
			m.shadow = shadow.transform;
			m.renderMail = new Renderer[] { box, shadow };
			m.animBox = box.gameObject.AddComponent<Animation>();
			m.animBox.clips = new[] { Make.Anim("Down", 0.5f), Make.Anim("Loop", 0.6f) };
			m.clipShow = Snd("MailDrop");
			return (Job)m;
		}).ToArray();
	}

	// --- the train ---

	static void Train()
	{
		GameObject go = Make.Obj("Train");
		go.tag = "Train";
		Train t = go.AddComponent<Train>();
		AnimationClip clip = Make.Anim("TrackLine", 20);
		// A 20-second run from x -16 to 16 at the track's z: 1.6 units per second, past the whole
		// ground from -13 to 13.
		clip.SetCurve("", typeof(Transform), "localPosition.x", new AnimationCurve(new Keyframe(0, -16), new Keyframe(20, 16)));
		clip.SetCurve("", typeof(Transform), "localPosition.z", new AnimationCurve(new Keyframe(0, TRACK_Z), new Keyframe(20, TRACK_Z)));
		t.clipDirections = new[] { clip };
		// Each path object starts at the train's start point, x -16 on the track, with its own
		// Animation.
		Func<string, Transform> path = name => { GameObject p = Make.Obj(name, go.transform, -16, 0, TRACK_Z); p.AddComponent<Animation>(); return p.transform; };
		t.trDirection = path("TrainPath");
		t.vagonsDirection = new[] { path("WagonPath1"), path("WagonPath2") };
		Transform engine = Car("Engine", go.transform, "Moving", "Boiler", "Cab").transform;
		t.trTrain = engine;
		t.smokeBlack = Make.Obj("SmokeBlack", engine, 0, 2).AddComponent<ParticleSystem>();
		t.smokeWhite = Make.Obj("SmokeWhite", engine, 0, 2).AddComponent<ParticleSystem>();
		MeshScrollingPingpong smoke = Vis("SmokeStrip", engine, 0, 2.5f).gameObject.AddComponent<MeshScrollingPingpong>();
		smoke.countFrameX = 4;
		smoke.countAnimKeysFrame = 4;
		smoke.endKeysFrameX = 3;
		// The tender and the mail wagon are fixed cars; vagonsRnd holds the mail wagon and a goods
		// wagon.
		t.vagons = new[] { Car("Tender", go.transform, "Take 001", "Coal"), Car("WagonMail", go.transform, "Take 001", "Box", "Roof") };
		t.vagonsRnd = new[] { t.vagons[1], Car("WagonGoods", go.transform, "Take 001", "Platform", "Load") };
		// Collected after every car is built, so every renderer under the train is included.
		t.renders = go.GetComponentsInChildren<Renderer>();
		t.clipTootSmall = Snds("TootSmall1", "TootSmall2");
		t.clipTootWaiting = Snds("TootWaiting1", "TootWaiting2");
		t.clipStopVapor = Snd("TrainVapor");
		t.clipTootBig = Snd("TootBig");
		t.clipMove = Snd("TrainMove");
		t.clipStopping = Snd("TrainBrakes");
	}

	static Transform Car(string name, Transform train, string anim, params string[] parts)
	{
		// Cars start at x -100, far off the ground.
		GameObject car = Make.Obj(name, train, -100, 0, TRACK_Z);
		car.AddComponent<Animation>().clips = new[] { Make.Anim(anim, 1, WrapMode.Loop) };
		foreach (string p in parts) Vis(name + p, car.transform);
		return car.transform;
	}

	/// <summary>The river (its water scrolls) and the rails.</summary>
	static void Decor()
	{
		// The river lies just below the ground at z -3.8, between the lower row (z -2) and the
		// mail.
		MeshScrolling river = Vis("River", null, 0, -0.1f, -3.8f).gameObject.AddComponent<MeshScrolling>();
		river.countFrameX = 4;
		river.fps = 8;
		river.playAnimation = new[] { true };
		river.startKeysFrameX = river.startKeysFrameY = new[] { 0 };
		river.countAnimKeysFrame = new[] { 4 };
		// The rails are scaled to 32 along x, the length of the train's run from -16 to 16, at the
		// track's z.
		Vis("Rails", track, 0, -0.05f, TRACK_Z).transform.localScale = new Vector3(32, 1, 0.5f);
	}
}
