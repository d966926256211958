/*
Загрузжик сцен
*/
using UnityEngine;

public class Scenes {
	
	// Имя сцены Меню
	public static string NameMenu                 = "Menu";
	// Имя сцены Меню с показом истории
	public static string NameHistory              = "History";
	// Имя сцены первой победы в игре
	public static string NameFinalFirst           = "FinalFirst";
	// Имя сцены победы, если пройдены все уровни 100 зведами
	public static string NameFinalMaxEnd          = "FinalMaxEnd";
	// Сцена выбора уровня
	public static string NameSelectLevel          = "SelectLevel";
	
	public static string NameDemoSpecialScreen    = "DemoSpecialScreen";
	public static bool DEMO_MODE                  = true;
	public static int  DEMO_COUNT_LEVEL           = 7;
	
	/// <summary>
	/// Переход на следующий уровень!
	/// </summary>
	public static void NextLevelScene() {
		// The checks run in order: the demo limit first, then the last level to FinalFirst, then a
		// one-time FinalMaxEnd once every level is fast-finished, otherwise the next level. In
		// demo mode, finishing level 7 leads to the demo screen.
		int nowLevel = GetNomberLevel();
		
		if (DEMO_MODE && nowLevel >= DEMO_COUNT_LEVEL) {
			ScreenFade.SwitchScene(NameDemoSpecialScreen, true);
		} else if (nowLevel == Profile.MAX_LEVEL) {
			ScreenFade.SwitchScene(NameFinalFirst, true);
		} else if (!Profile.GetBool(Profile.Keys.FirstShowOverFastHistory, true) && IsFastEndAllLevel()) {
			Profile.SetBool(Profile.Keys.FirstShowOverFastHistory, true, true);
			ScreenFade.SwitchScene(NameFinalMaxEnd, true);
		} else {
			ScreenFade.SwitchScene("Level" + (nowLevel + 1), true);
		}
	}

	public static void SaveDataLevel() {
		int nowLevel = GetNomberLevel();
		
		// Пройден текущий уровень
		Profile.SetLineBool(Profile.Keys.LevelEnd, nowLevel - 1, true, Profile.MAX_LEVEL);
		
		// Если следующий уровень не доступен
		if (nowLevel != Profile.MAX_LEVEL && !Profile.GetLineBool(Profile.Keys.LevelOpen, true)[nowLevel]) {
			// nowLevel is one-based, so as a zero-based index it points at the next level:
			// finishing Level3 marks LevelEnd[2] and opens LevelOpen[3].
			Profile.SetLineBool(Profile.Keys.LevelOpen, nowLevel, true, Profile.MAX_LEVEL);
		}
		
		// A fast finish is recorded only when GameModeNoTime reads false or the level is 1, and
		// only if the timer is not in its red zone.
		if (!Profile.GetBool(Profile.Keys.GameModeNoTime, true) || nowLevel == 1) {
			
			if (!Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)[nowLevel - 1] && !GUILevelTimer.GetRedZone()) {
				Profile.SetLineBool(Profile.Keys.LevelFastEnd, nowLevel - 1, true, Profile.MAX_LEVEL);
			} 
		} 
		
		// Level and total scores are written only when this run is a record.
		if (Scores.IsLevelRecord()) {
			Profile.SetLineInt(Profile.Keys.LevelScores, nowLevel - 1, Scores.GetScoresOnThisLevel(), Profile.MAX_LEVEL);
			Profile.SetInt(Profile.Keys.PlayerScores, Scores.GetGlobalScores());
		}
	}

	public static bool IsFastEndAllLevel() {
		int count = 0;
		
		foreach(bool b in Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)) {
			if (b) {
				count++;
			}
		}
		
		// True only when the count of true fast-finish entries reaches MAX_LEVEL.
		if (count >= Profile.MAX_LEVEL) {
			return true;
		} else {
			return false;
		}
	}

	public static int GetNomberLevel() {
		string nowLevel   = Application.loadedLevelName; 
		string resault    = string.Empty;
		
		// Takes every character after the first five of the loaded scene name, so "Level12" gives
		// 12; a name of five characters or fewer leaves an empty string, and int.Parse then
		// throws.
		for( int i = 5; i < nowLevel.Length; i ++){
			resault += nowLevel[i];
		}
		
		return int.Parse(resault);
	}
}
