/*
 * Checks the Bank, work-center, scores and scene rules by calling them directly once typed
 * commands have set up a scene, then compares the returned value or the saved profile line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, where a job's test does not take that path; run in Level2 as the game runs them.

public class BankRulesTests
{
	[Fact]
	public void TheMissingGoodsListHasWhatIsShortAndByHowMuch()
	{
		new Play("Level2").Do("wait 0.1");   // cash 50 wood 8 stone 6 water 3
		Goods[] g;
		int[] c;
		// Traced: cash 50 against 60 is short by 10, wood 8 against 8 is enough, stone 6 against
		// 10 is short by 4, water 3 against 1 is enough, so only cash and stone are listed, in the
		// asked order.
		Bank.GetNoGoodsList(new[] { Goods.Cash, Goods.Wood, Goods.Stone, Goods.Water }, new[] { 60, 8, 10, 1 }, out g, out c);
		Assert.Equal(new[] { Goods.Cash, Goods.Stone }, g);
		Assert.Equal(new[] { 10, 4 }, c);
	}
}

public class WorkCenterRulesTests
{
	static Job J(string name) { return Host.Find(name).GetComponent<Job>(); }

	[Fact]
	public void SingleTapAnswersNoGoodsNoPathAndNoWorker()
	{
		Play p = Lv.Start(single: true);
		BuildingWorkCenter office = BuildingWorkCenter._this;
		Assert.Equal(WorkerMessages.None, office.TestWorkerTo(J("JobTree")));
		Assert.Equal(WorkerMessages.NoPath, office.TestWorkerTo(J("JobTreeBlocked")));
		p.Do("tap JobTree");
		// Once the tap has put the worker to use, a reachable job with goods reports NoWorker.
		Assert.Equal(WorkerMessages.NoWorker, office.TestWorkerTo(J("JobStone")));
		Bank.DecGoods(Goods.Stone, 6);
		Assert.Equal(WorkerMessages.NoGoods, office.TestWorkerTo(J("JobRiverWall")));   // goods are asked first
	}

	[Fact]
	public void MultiTapAnswersNoGoodsAndNoPathButNeverNoWorker()
	{
		Play p = Lv.Start().Do("tap JobTree", "wait 0.1");
		BuildingWorkCenter office = BuildingWorkCenter._this;
		Assert.False(office.IsFreeWorker);
		// In multi-tap mode a busy worker does not block a new job: the answer stays None.
		Assert.Equal(WorkerMessages.None, office.TestWorkerTo(J("JobStone")));
		Assert.Equal(WorkerMessages.NoPath, office.TestWorkerTo(J("JobTreeBlocked")));
		Assert.Equal(WorkerMessages.NoPath, office.NewJob(J("JobTreeBlocked")));
		Assert.Equal(JobStatus.Waiting, J("JobTreeBlocked").Status);
		p.Do("tap JobFactory", "tap JobRailroad");   // stone 6 - 3 - 2
		Assert.Equal(WorkerMessages.NoGoods, office.TestWorkerTo(J("JobRiverWall")));
	}
}

public class ScoresRulesTests
{
	[Fact]
	public void TheLevelSumIsJobsGoodsSpeedAndTimeLeft_TheGlobalSumIsTheSavedLevels()
	{
		Play p = Lv.Start().Do("tap JobTree", "wait 12");
		Profile.SetLineInt(Profile.Keys.LevelScores, 0, 300, Profile.MAX_LEVEL);
		Profile.SetLineInt(Profile.Keys.LevelScores, 5, 200, Profile.MAX_LEVEL);
		int level = Scores.GetScores(ScoresType.Level), goods = Scores.GetScores(ScoresType.FreeGoods);
		// One finished job gives 10 level points, and goods left are worth five points each.
		Assert.Equal(10, level);
		Assert.Equal(5 * (45 + 13 + 6 + 3), goods);
		Assert.Equal(100, Scores.GetScores(ScoresType.FastGame));
		int time = Scores.GetScores(ScoresType.FreeTime);
		Assert.InRange(time, 90, 99);
		Assert.Equal(level + goods + 100 + time, Scores.GetScoresOnThisLevel());
		// The global sum is only the saved lines, 300 + 200 = 500, not the level being played.
		Assert.Equal(500, Scores.GetGlobalScores());
		Assert.Equal(500 + Scores.GetScoresOnThisLevel(), Scores.GetScores(ScoresType.NewCalcGlobal));
		// Nothing is saved at index 1 yet, so this sum is a record; once the same sum is saved
		// there, it no longer is.
		Assert.True(Scores.IsLevelRecord());

		Profile.SetBool(Profile.Keys.GameModeNoTime, true, true);   // no time: jobs and goods only
		Assert.Equal(level + goods, Scores.GetScoresOnThisLevel());
		Profile.SetLineInt(Profile.Keys.LevelScores, 1, level + goods, Profile.MAX_LEVEL);
		Assert.False(Scores.IsLevelRecord());
	}
}

public class ScenesRulesTests
{
	/// <summary>
	/// Loads the given level, asks for the next scene, waits for the switch and returns the name of
	/// the scene then loaded.
	/// </summary>
	static string Next(Play p, string level)
	{
		p.Do("load " + level, "wait 0.1");
		Scenes.NextLevelScene();
		p.Do("wait 5");
		return Application.loadedLevelName;
	}

	[Fact]
	public void NextLevel_DemoLimit_LastLevel_AllFastEnding()
	{
		Play p = new Play("Level2");
		Assert.Equal("Level7", Next(p, "Level6"));
		// In demo mode the level after Level7 is the demo screen.
		Assert.Equal(Scenes.NameDemoSpecialScreen, Next(p, "Level7"));
		Scenes.DEMO_MODE = false;   // the full version
		try
		{
			Assert.Equal("Level8", Next(p, "Level7"));
			Assert.Equal(Scenes.NameFinalFirst, Next(p, "Level40"));
			for (int i = 0; i < Profile.MAX_LEVEL; i++) Profile.SetLineBool(Profile.Keys.LevelFastEnd, i, true, Profile.MAX_LEVEL);
			// With every level ended fast, the all-fast ending comes before the next level.
			Assert.Equal(Scenes.NameFinalMaxEnd, Next(p, "Level9"));
			Assert.Equal("Level10", Next(p, "Level9"));   // shown once
		}
		finally { Scenes.DEMO_MODE = true; }
	}

	[Fact]
	public void SavedData_NoTimeModeAndRedZoneAreNotFast_TheLastLevelOpensNothing()
	{
		Play p = Lv.Start().Do("wait 135");
		Assert.True(GUILevelTimer.GetRedZone());
		Scenes.SaveDataLevel();
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelEnd, true)[1]);
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelOpen, true)[2]);
		// A finish in the red zone saves the level as ended and opens the next, but not as fast.
		Assert.False(Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)[1]);
		Assert.Equal(Scores.GetScoresOnThisLevel(), Profile.GetLineInt(Profile.Keys.LevelScores)[1]);

		Profile.SetBool(Profile.Keys.GameModeNoTime, true, true);
		p.Do("load Level40", "wait 0.1");
		Scenes.SaveDataLevel();
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelEnd, true)[39]);
		// No-time mode does not count as fast here, and the last level has no next to open.
		Assert.False(Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)[39]);
		Assert.Equal(2, Profile.GetLineBool(Profile.Keys.LevelOpen, true).Count(b => b));   // 1 and 3: no 41st
		Assert.Equal(Profile.GetLineInt(Profile.Keys.LevelScores).Sum(), Profile.GetInt(Profile.Keys.PlayerScores, true));
	}
}
