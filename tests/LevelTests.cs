/*
 * Plays levels through Play scripts of "wait", "tap", "drag" and "load" steps, then checks job
 * statuses, goods in the bank, open panels, the playing music clip, recorded sounds and saved
 * profile values. Lv collects the shared steps: starting Level2 past its tap-to-start, reading a
 * job's status or a goods count, and the timed script that serves the train. Each test class
 * covers one part of play, and amounts are written as sums from the starting cash of 50 so each
 * assertion shows what was paid or earned.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level side, played on Level2 (Level1 has the tutorial): jobs, missions, timer, pause, train, mail, bison, music.
static class Lv
{
	/// <summary>Level2 started (the timer's "tap to start" taken); `single` turns the multi-tap mode off first.</summary>
	public static Play Start(bool single = false)
	{
		Play p = new Play("Level2");
		// Multi-tap is switched off in the profile before the level's first step, so a tap while
		// the worker is busy is refused instead of queued.
		if (single) Profile.SetBool(Profile.Keys.GameModeMulticlick, false, true);
		// The short wait lets the level set up before ClickToStart is tapped; the last wait lets
		// the tap take effect.
		return p.Do("wait 0.3", "tap ClickToStart", "wait 0.1");
	}
	public static JobStatus Status(string job) { return Host.Find(job).GetComponent<Job>().Status; }
	public static int Has(Goods g) { return Bank.GetValue(g); }
	/// <summary>The train served: rent paid at the semaphore, water sold at the watertower, wood at the logging.</summary>
	public static readonly string[] Train = { "wait 22", "tap JobSimaphore", "wait 9", "tap JobWatertower", "wait 6", "tap JobLogging", "wait 12" };
}

public class JobTests
{
	[Fact]
	public void ATapSendsAWorkerWhoWalksWorksAndReturns_GoodsPaidAndBrought()
	{
		// The tree job costs 5 cash (50 → 45) and takes the only free worker.
		Play p = Lv.Start(single: true).Do("tap JobTree");
		Assert.Equal(JobStatus.WorkerMove, Lv.Status("JobTree"));
		Assert.Equal(45, Lv.Has(Goods.Cash));
		Assert.False(BuildingWorkCenter._this.IsFreeWorker);
		p.Do("wait 1");
		// The worker on the job is found by IsJob, since other Worker objects may exist.
		Transform trace = Host.Find("WorkerTrace").transform, worker = Object.FindObjectsOfType<Worker>().First(w => w.IsJob).transform;
		Quaternion q = trace.rotation;
		// A squared norm of 1 shows the trace holds a valid rotation; the next check shows it
		// faces the way the worker does.
		Assert.Equal(1, q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w, 3);   // a step, turned the worker's way
		Assert.Equal(worker.eulerAngles.y, trace.eulerAngles.y, 1);
		p.Do("wait 1.5");
		Assert.Equal(JobStatus.Worker, Lv.Status("JobTree"));
		p.Do("wait 3");
		Assert.Equal(JobStatus.JobEnd, Lv.Status("JobTree"));
		Assert.Equal(8, Lv.Has(Goods.Wood));   // still carried
		p.Do("wait 4");
		// The worker brings 5 wood on return (8 → 13).
		Assert.Equal(13, Lv.Has(Goods.Wood));
		Assert.True(BuildingWorkCenter._this.IsFreeWorker);
		Assert.Contains(Engine.soundsPlayed, s => s.StartsWith("AxeHit"));
	}

	[Fact]
	public void NoPathAndNoFreeWorkerAreTold()
	{
		// The blocked tree is refused with NoPath and stays Waiting, unpaid.
		Play p = Lv.Start(single: true).Do("tap JobTreeBlocked");
		Assert.Equal(InfoType.NoPath, GUIInfo.GetOpenInfo);
		Assert.Equal(JobStatus.Waiting, Lv.Status("JobTreeBlocked"));
		// The stone job takes the only worker, so the well is refused with NoWorkers.
		p.Do("tap JobStone", "tap JobWell");
		Assert.Equal(InfoType.NoWorkers, GUIInfo.GetOpenInfo);
		Assert.Equal(JobStatus.Waiting, Lv.Status("JobWell"));
		Assert.Equal(45, Lv.Has(Goods.Cash));   // the well is not paid
	}

	[Fact]
	public void MultiTapQueuesAndPays_ATapAgainCancelsWithRefund_NoGoodsIsTold()
	{
		// With multi-tap, all three jobs are paid at once: 50 - 5 - 5 - 2 = 38, with the stone
		// queued behind the tree.
		Play p = Lv.Start().Do("tap JobTree", "tap JobStone", "tap JobWell", "wait 0.1");
		Assert.Equal(JobStatus.WorkerMove, Lv.Status("JobTree"));
		Assert.Equal(JobStatus.WaitingOrderMultiClick, Lv.Status("JobStone"));
		Assert.Equal(38, Lv.Has(Goods.Cash));
		// Tapping a queued job again cancels it and refunds its 2 cash (38 → 40).
		p.Do("tap JobWell");
		Assert.Equal(JobStatus.Waiting, Lv.Status("JobWell"));
		Assert.Equal(40, Lv.Has(Goods.Cash));
		p.Do("tap JobFactory", "tap JobRailroad", "tap JobRiverWall");   // stone 6: 3 + 2, then 2 more is too much
		Assert.Equal(InfoType.NoGoods, GUIInfo.GetOpenInfo);
		Assert.Equal(JobStatus.Waiting, Lv.Status("JobRiverWall"));
		Assert.Equal(1, Lv.Has(Goods.Stone));
		// Twenty seconds is long enough for the tree to finish and the queued stone job to run.
		p.Do("wait 20");
		Assert.Equal(JobStatus.JobEnd, Lv.Status("JobStone"));   // the queue went on
	}

	[Fact]
	public void TheOfficeUpgradeAddsAWorker()
	{
		// The upgrade costs 20 cash (50 → 30) and lights a second worker icon.
		Play p = Lv.Start().Do("tap Office", "wait 8");
		Assert.Equal(1, BuildingWorkCenter._this.GetLevel);
		Assert.Equal(30, Lv.Has(Goods.Cash));
		Assert.Equal(2, BuildingWorkCenter._this.workerIcons.Count(r => r.enabled));
		p.Do("tap JobTree", "tap JobStone", "wait 0.2");
		// With two workers, the stone job starts walking at once instead of waiting behind the
		// tree.
		Assert.Equal(JobStatus.WorkerMove, Lv.Status("JobStone"));   // two at once
	}
}

public class MissionTests
{
	[Fact]
	public void AllMissionsDone_Congratulations_ProgressSaved_NextLevel()
	{
		// This first round finishes only Mission1; no congratulations panel appears yet.
		Play p = Lv.Start().Do("tap JobTree", "tap JobStone", "tap JobBarrier", "tap JobWell", "tap JobRiverWall", "wait 30");
		Assert.True(Host.Find("Mission1").GetComponent<MissionBlock>().endMission);
		Assert.Null(Host.Find("PanelCongratulations"));
		// Two more rounds of well and river wall finish the remaining missions.
		p.Do("tap JobWell", "tap JobRiverWall", "wait 20", "tap JobWell", "tap JobRiverWall", "wait 25");
		Assert.NotNull(Host.Find("PanelCongratulations"));
		Assert.Equal("WinTheme", Music.GetMusic().GetComponent<AudioSource>().clip.name);
		int total = Scores.GetScoresOnThisLevel();
		// The level total includes more than the Level part of the scores.
		Assert.True(total > Scores.GetScores(ScoresType.Level));
		Assert.True(Host.Find("NewRecord").GetComponent<Renderer>().enabled);
		Assert.Contains("StarShock", Engine.soundsPlayed);   // in time: the star strikes

		// Level2 is index 1 in the saved lines: it is marked ended and ended fast, index 2
		// (Level3) is opened, and its score is stored.
		p.Do("tap CongratulationsNext", "wait 1");
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelEnd, true)[1]);
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelOpen, true)[2]);
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)[1]);
		Assert.Equal(total, Profile.GetLineInt(Profile.Keys.LevelScores)[1]);
		Assert.Equal(total, Profile.GetInt(Profile.Keys.PlayerScores, true));
		p.Do("wait 4");
		// Four seconds after Next, Level3 is loaded.
		Assert.Equal("Level3", Application.loadedLevelName);
	}
}

public class TimerTests
{
	[Fact]
	public void RedZone_TimeOver_Restart()
	{
		// The red zone starts between 130 and 133 s after the start and switches the music to the
		// time-over theme.
		Play p = Lv.Start().Do("wait 130");
		Assert.False(GUILevelTimer.GetRedZone());
		p.Do("wait 3");
		Assert.True(GUILevelTimer.GetRedZone());
		Assert.Equal("TimeOverTheme", Music.GetMusic().GetComponent<AudioSource>().clip.name);
		// By 190 s the time-over panel is open and the game is paused.
		p.Do("wait 57");
		Assert.NotNull(Host.Find("PanelTimeOver"));
		Assert.True(TimePause.Pause);
		p.Do("tap TimeOverNext", "wait 5");
		// The first output line comes before the restart; restarting passes through the Loading
		// scene back to Level2.
		Assert.Equal(new[] { "level loaded: Loading", "level loaded: Level2" }, p.output.Skip(1));
		Assert.Null(Host.Find("PanelTimeOver"));
	}
}

public class PauseTests
{
	[Fact]
	public void TheMenuStopsTime_ContinueAndOptionsGoBack()
	{
		// While the pause menu is open, both the timer and the working worker's position stay
		// unchanged for 2 s.
		Play p = Lv.Start().Do("tap JobTree", "wait 0.5", "tap ButtonMenu", "wait 0.1");
		Assert.NotNull(Host.Find("PanelMenu"));
		float timer = GUILevelTimer.GetTimer();
		Vector3 worker = Object.FindObjectsOfType<Worker>().First(w => w.IsJob).transform.position;
		p.Do("wait 2");
		Assert.Equal(timer, GUILevelTimer.GetTimer());
		Assert.Equal(worker, Object.FindObjectsOfType<Worker>().First(w => w.IsJob).transform.position);
		// Options opened from the pause menu returns to the pause menu on Back.
		p.Do("tap MenuOptions", "wait 0.1", "tap OptionsBack", "wait 0.1");
		Assert.NotNull(Host.Find("PanelMenu"));   // back to the pause menu
		p.Do("tap MenuContinue", "wait 1");
		Assert.Null(Host.Find("PanelMenu"));
		Assert.False(TimePause.Pause);
		// After Continue the timer runs again, counting down.
		Assert.True(GUILevelTimer.GetTimer() < timer);
	}

	[Fact]
	public void RestartReloadsTheLevel_ExitGoesToTheMenu()
	{
		Play p = Lv.Start().Do("tap ButtonMenu", "tap MenuRestart", "wait 0.1", "tap RestartNo", "wait 0.1");
		Assert.NotNull(Host.Find("PanelMenu"));
		// The music volume is read mid fade-in; after RestartYes it must not be higher, because it
		// fades out from that level.
		float volume = Music.GetMusic().GetComponent<AudioSource>().volume;   // still fading in
		p.Do("tap MenuRestart", "tap RestartYes");
		Assert.True(Music.GetMusic().GetComponent<AudioSource>().volume <= volume);   // it fades out from there
		p.Do("wait 5");
		Assert.Equal(new[] { "level loaded: Loading", "level loaded: Level2" }, p.output.Skip(1));
		// Exiting from a level goes back to the Menu scene.
		p.Do("tap ButtonMenu", "tap MenuExitToMenu", "tap ExitToMenuYes", "wait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}

public class TutorialTests
{
	/// <summary>
	/// Tutorial lines are the mesh names of the dialog text on the given side, so the tests match
	/// on their opening words.
	/// </summary>
	static string Says(int side) { return GUICharactersGame._this.dialogTextMeshFilter[side].sharedMesh.name; }

	[Fact]
	public void StepsAdvanceOnTheirConditions()
	{
		// In the tutorial level, tap-to-start is off while the help runs.
		Play p = new Play("Level1").Do("wait 1");
		Assert.StartsWith("Welcome", Says(1));
		Assert.False(GUILevelTimer.ClickToStart);
		p.Do("tap HelpNextLeft", "wait 1");
		Assert.StartsWith("Tap the tree", Says(1));
		p.Do("tap JobTree", "wait 1");
		Assert.StartsWith("The worker brings", Says(1));
		// Eight seconds lets the worker come back, and the mail step follows.
		p.Do("wait 8");
		Assert.StartsWith("A letter", Says(1));
		Assert.True(Host.Find("JobMail1").GetComponent<JobMail>().Show);
		p.Do("tap JobMail1", "wait 1");
		Assert.StartsWith("Now do the missions", Says(0));
		p.Do("tap HelpNextRight", "wait 1");
		Assert.False(HelpController.IsActive());
		// After the last step, the tap-to-start sign is shown.
		Assert.True(Host.Find("ClickToStart").GetComponent<Renderer>().enabled);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AStepEndsOnce_OnTwoConditionsAtOnce_OrWhenSkippedWithoutTimer(bool skippedWithoutTimer)
	{
		// Both setups must move the welcome step on exactly once, landing on "Tap the tree" and no
		// further.
		Play p = new Play("Level1");
		HelpElement welcome = Host.Find("HelpStep1").GetComponent<HelpElement>();
		if (skippedWithoutTimer)
		{
			// With the timer off, the step is set to be skipped when there is no timer and to end
			// on activation.
			BalanceLevel._this.isTimer = false;
			welcome.skipIsNoTimer = welcome.endInActivate = true;
		}
		else
		{
			// The goods and free-worker conditions already hold at the start, so two conditions
			// end the step in the same frame.
			welcome.goodsWaiting = Goods.Wood;   // 8 wood and a free worker from the start
			welcome.goodsCount = 8;
			welcome.goodsIs = welcome.waitingFreeWorker = true;
		}
		p.Do("wait 1");
		Assert.StartsWith("Tap the tree", Says(1));
	}

	[Fact]
	public void SkipEndsTheTutorial()
	{
		// Skipping the help ends the tutorial, after which the level starts and jobs run as usual.
		Play p = new Play("Level1").Do("wait 1", "tap ButtonSkipHelp", "wait 1");
		Assert.False(HelpController.IsActive());
		p.Do("tap ClickToStart", "tap JobTree", "wait 0.1");
		Assert.True(GUILevelTimer.ClickToStart);
		Assert.Equal(JobStatus.WorkerMove, Lv.Status("JobTree"));
		p.Do("wait 7");
		Assert.Contains(Object.FindObjectsOfType<JobMail>(), m => m.Show);   // the mail held for the tutorial comes
	}
}

public class TrainTests
{
	[Fact]
	public void TheTrainStopsAtTheSemaphore_ATapPaysTheRent_ItGoesOn()
	{
		// Twenty-two seconds in, the train is stopped at the semaphore with a red light, and its
		// position stays the same over the next 2 s.
		Play p = Lv.Start().Do("wait 22");
		Assert.True(ControllerRent._this.Stop());
		Assert.False(Host.Find("InfoSimaphoreBar").GetComponent<Renderer>().enabled);   // no info open, no rent bar
		Assert.Equal("SemaphoreRed", Host.Find("SemaphoreLight").GetComponent<MeshFilter>().sharedMesh.name);
		float x = Train._this.trDirection.position.x;
		p.Do("wait 2");
		Assert.Equal(x, Train._this.trDirection.position.x);
		p.Do("tap JobSimaphore", "wait 6");
		// Paying the rent adds 22 cash, and the train moves more than 3 units on.
		Assert.Equal(50 + 22, Lv.Has(Goods.Cash));
		Assert.Contains("RentCoins", Engine.soundsPlayed);
		Assert.True(Train._this.trDirection.position.x > x + 3);
	}

	[Fact]
	public void ABrokenSemaphoreKeepsTheTrainAwayUntilMended()
	{
		// In Level3 the broken semaphore keeps the train from moving; mending it costs 2 wood, and
		// afterwards the train reaches the semaphore's stopper.
		Play p = new Play("Level3").Do("wait 0.3", "tap ClickToStart", "wait 22");
		Assert.False(Train._this.IsMoving());
		p.Do("tap JobSimaphore", "wait 14");
		Assert.Equal(8 - 2, Lv.Has(Goods.Wood));
		Assert.True(Host.Find("StopperSemaphore").GetComponent<TrainStopper>().IsTrain);
		Assert.Equal("SemaphoreRed", Host.Find("SemaphoreLight").GetComponent<MeshFilter>().sharedMesh.name);
	}

	[Fact]
	public void ABrokenBridgeHoldsTheTrainUntilBothStagesAreDone()
	{
		// In Level5 the first repair tap finishes one of two stages, so the bridge stopper still
		// holds the train.
		Play p = new Play("Level5").Do("wait 0.3", "tap ClickToStart", "wait 22", "tap JobCollectionRepair", "wait 7");
		Assert.True(Host.Find("StopperBridge").GetComponent<TrainStopper>().IsTrain);   // one stage of two: still held
		p.Do("tap JobCollectionRepair", "wait 12");
		Assert.True(Host.Find("StopperSemaphore").GetComponent<TrainStopper>().IsTrain);
	}
}

public class TradeTests
{
	[Fact]
	public void TheWatertowerAndLoggingSellToTheTrain_AMendedStationIsPaid()
	{
		// The second tap on the mended station collects its 15 cash.
		Play p = Lv.Start().Do("tap JobStation", "wait 8", "tap JobStation");
		// The first three train steps bring it past the semaphore (rent 22) to the watertower
		// stopper.
		p.Do(Lv.Train.Take(3).ToArray());
		Assert.Equal(50 + 22 + 15, Lv.Has(Goods.Cash));   // rent and the station
		Assert.True(Host.Find("StopperWatertower").GetComponent<TrainStopper>().IsTrain);
		// Tapping the watertower sells all the water for 20 cash.
		p.Do(Lv.Train.Skip(3).Take(2).ToArray());
		Assert.Equal(0, Lv.Has(Goods.Water));
		Assert.Equal(50 + 22 + 15 + 20, Lv.Has(Goods.Cash));
		// At the logging, 3 wood sells for 20 more, and the train then leaves.
		p.Do(Lv.Train.Skip(5).ToArray());
		Assert.Equal(4 - 3, Lv.Has(Goods.Wood));
		Assert.Equal(50 + 22 + 15 + 40, Lv.Has(Goods.Cash));
		Assert.False(Train._this.IsMoving());   // gone
	}

	[Fact]
	public void ABrokenWatertowerIsMendedFirst_ThenItsStopperHoldsTheTrain()
	{
		// In Level4 the watertower stopper is inactive until the tower is mended for 2 wood.
		Play p = new Play("Level4").Do("wait 0.3", "tap ClickToStart");
		TrainStopper stopper = Host.Find("StopperWatertower").GetComponent<TrainStopper>();
		Assert.False(stopper.activate);
		p.Do("tap JobWatertower", "wait 7");
		Assert.Equal(8 - 2, Lv.Has(Goods.Wood));
		Assert.False(Host.Find("JobWatertower").GetComponent<JobWatertower>().repair);
		Assert.True(stopper.activate);
	}
}

public class MailTests
{
	[Fact]
	public void MailIsBroughtToAMendedPostOffice()
	{
		// Mending the post office makes a mail job appear within 12 s.
		Play p = Lv.Start().Do("tap JobPostOffice", "wait 12");
		JobMail mail = Object.FindObjectsOfType<JobMail>().First(m => m.Show);
		Assert.Equal(JobStatus.Waiting, mail.Status);
		p.Do("tap " + mail.name, "wait 0.1");
		Assert.Equal(JobStatus.WorkerMove, mail.Status);
		Worker w = Object.FindObjectsOfType<Worker>().First(x => x.IsJob);
		Vector3 post = Host.Find("JobPostOfficeEntry").transform.position;
		float nearest = 99;
		// Every 0.1 s for 10 s the worker's closest distance to the post office entry is kept; it
		// must come within 1 unit.
		for (int i = 0; i < 100; i++) { p.Do("wait 0.1"); nearest = Mathf.Min(nearest, Vector3.Distance(w.transform.position, post)); }
		Assert.True(nearest < 1, "the mail went to the post office");
		Assert.Equal(50 + 15, Lv.Has(Goods.Cash));   // the post office's rate, not the 5 of mail kept
		Assert.True(BuildingWorkCenter._this.IsFreeWorker);
	}
}

public class BisonTests
{
	[Fact]
	public void ABisonStopsTheTrainUntilChasedOff()
	{
		// After the whole train script, the bison stopper is polled every second, for at most 60
		// s, until it holds the train.
		Play p = Lv.Start().Do(Lv.Train);   // it comes 20-30 s into the time the train is off the line
		TrainStopper stopper = Host.Find("StopperBizon").GetComponent<TrainStopper>();
		for (int i = 0; i < 60 && !stopper.IsTrain; i++) p.Do("wait 1");
		Assert.Equal(JobStatus.Waiting, Lv.Status("Bizon"));
		Assert.True(stopper.IsTrain);
		p.Do("wait 3");
		Assert.True(stopper.IsTrain);
		// Chasing the bison sets its job to None, and the train goes on to the semaphore stopper.
		p.Do("tap Bizon", "wait 8");
		Assert.Equal(JobStatus.None, Lv.Status("Bizon"));
		Assert.Contains("BisonChased", Engine.soundsPlayed);
		Assert.True(Host.Find("StopperSemaphore").GetComponent<TrainStopper>().IsTrain);   // on to the next stop
	}
}

public class MusicTests
{
	static AudioSource Music() { return global::Music.GetMusic().GetComponent<AudioSource>(); }

	[Fact]
	public void ThemesFollowTheGame()
	{
		// The menu theme plays in Menu and SelectLevel, and the gameplay theme follows the level:
		// summer for Level2, winter for Level20, desert for Level40.
		Play p = new Play("Menu").Do("wait 1");
		Assert.Equal("MenuTheme", Music().clip.name);
		p.Do("load Level2", "wait 1");
		Assert.Equal("SummerTheme", Music().clip.name);
		Assert.Equal("SummerAmbience", MusicAmbience.Instance.GetComponent<AudioSource>().clip.name);
		p.Do("load Level20", "wait 2");
		Assert.Equal("WinterTheme", Music().clip.name);
		p.Do("load Level40", "wait 2");
		Assert.Equal("DesertTheme", Music().clip.name);
		p.Do("load SelectLevel", "wait 2");
		Assert.Equal("MenuTheme", Music().clip.name);
	}

	[Fact]
	public void TheLevelsVolumeSlidersMuteAtTheLow()
	{
		// Dragging the music slider 15 left lowers the volume below 1 but keeps it above 0.5.
		Play p = Lv.Start().Do("tap ButtonMenu", "tap MenuOptions", "drag VolumeMusic -15");
		Assert.InRange(Music().volume, 0.5f, 0.99f);   // a little to the left, a little lower
		// Dragging far past the low end mutes the music and sets the sound volume to 0.
		p.Do("drag VolumeMusic -200", "drag VolumeSound -200", "wait 0.1");
		Assert.True(Music().mute);
		Assert.Equal(0, Sound.GetVolume, 2);
		Engine.soundsPlayed.Clear();
		// With sound at 0, five seconds of work record no sounds, and OptionsOk saves the music
		// volume as 0.
		p.Do("tap OptionsOk", "tap MenuContinue", "tap JobTree", "wait 5");
		Assert.Empty(Engine.soundsPlayed);
		Assert.Equal(0, Profile.GetFloat(Profile.Keys.VolumeMusic, false), 2);
	}
}
