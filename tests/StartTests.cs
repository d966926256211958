/*
 * Plays the menu scenes through typed taps, drags, keys, typing and waits, then checks the loaded
 * scene, objects found by name, the printed output and the values saved in the profile. A second
 * Host.Start on the same PlayerPrefs file checks what a restart keeps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menu side: start, main menu, options, profiles, story scenes and level select, played as a person would.

public class StartTests
{
	[Fact]
	public void LogoLanguageLoadingMenu_ThenASecondStartSkipsTheLanguage()
	{
		// An unreadable wait is reported in the output, and the game still goes on to the flag
		// screen.
		Play p = new Play("Logo").Do("wait x", "wait 5");
		Assert.Equal("SelectFlag", Application.loadedLevelName);
		Assert.Contains("not a number: 'x'", p.output);
		p.Do("tap FlagGerman", "wait 2");
		Assert.Equal("Loading", Application.loadedLevelName);
		// The German flag is saved as language 2, and the menu text switches to it.
		Assert.Equal(2, Profile.GetInt(Profile.Keys.MultilanguageTicLang, false));
		p.Do("wait 4");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("Willkommen, ", Localization._this._welcome);
		Assert.Contains("labels: MenuLabelsGerman", Look.Lines());

		p.output.Clear();
		// On a restart with the same prefs file, SelectFlag still loads but moves on by itself,
		// since a language is saved.
		Host.Start("Logo", p.output.Add);   // the same PlayerPrefs
		p.Do("wait 10");
		Assert.Equal(new[] { "level loaded: Logo", "level loaded: SelectFlag", "level loaded: Loading", "level loaded: Menu" }, p.output);
		Assert.Equal("Willkommen, ", Localization._this._welcome);
		Assert.Contains("labels: MenuLabelsGerman", Look.Lines());
	}
}

public class MenuTests
{
	[Fact]
	public void FirstPlayAsksTheGameMode_ThenTheStory_ThenLevelSelect()
	{
		// The first tap on Play opens the game-mode panel instead of a scene.
		Play p = new Play("Menu").Do("tap ButtonPlay", "wait 0.1");
		Assert.NotNull(Host.Find("PanelGameMode"));
		p.Do("tap ModeNoTime", "tap ModeOk", "wait 2");
		Assert.Equal("History", Application.loadedLevelName);
		Assert.True(Profile.GetBool(Profile.Keys.GameModeNoTime, true));
		// After the story has been shown it is flagged, so the next Play goes straight to level
		// select.
		Assert.True(Profile.GetBool(Profile.Keys.FirstShowHistory, true));
		p.Do("load Menu", "tap ButtonPlay", "wait 2");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
	}

	[Fact]
	public void GameModeSwitchesAreSavedOnOkOnly()
	{
		// Back closes the panel and drops both switches, leaving multi-tap on and no-time off.
		Play p = new Play("Menu").Do("tap ButtonGameMode", "tap ModeMulticlick", "tap ModeNoTime", "tap ModeBack", "wait 0.1");
		Assert.Null(Host.Find("PanelGameMode"));
		Assert.True(Profile.GetBool(Profile.Keys.GameModeMulticlick, true));
		Assert.False(Profile.GetBool(Profile.Keys.GameModeNoTime, true));
		// OK saves the switch, and opened from the menu button the panel does not go on to play.
		p.Do("tap ButtonGameMode", "tap ModeMulticlick", "tap ModeOk", "wait 0.1");
		Assert.False(Profile.GetBool(Profile.Keys.GameModeMulticlick, true));
		Assert.Equal("Menu", Application.loadedLevelName);   // chosen from the menu: no play
	}

	[Fact]
	public void RecordsListTheProfilesAmongTheTenDefaultsByScore()
	{
		Play p = new Play("Menu");
		Profile.CreatePlayer("Ann", 1);
		Profile.SetInt(Profile.Keys.PlayerScores, 20000, true);
		p.Do("tap ButtonRecords", "wait 0.1");
		// The ten record rows are read by name; the new player's 20000 ranks fifth among the
		// defaults.
		string[] names = Enumerable.Range(0, 10).Select(i => Host.Find("RecordName" + i).GetComponent<TextMesh>().text).ToArray();
		string[] scores = Enumerable.Range(0, 10).Select(i => Host.Find("RecordScore" + i).GetComponent<TextMesh>().text).ToArray();
		Assert.Equal(new[] { "Casey", "Henry", "Ada", "Stanley", "Ann", "Grace", "Walter", "Ruth", "Oliver", "Mabel" }, names);
		Assert.Equal("20000", scores[4]);
		p.Do("key Escape", "wait 0.1");
		Assert.Null(Host.Find("PanelRecords"));
	}

	[Fact]
	public void OurGamesOpensTheAddress_ExitAsksThenQuits()
	{
		Play p = new Play("Menu").Do("tap ButtonOurGames");
		Assert.Contains("open url: https://play.google.com/store/apps/developer?id=Example+Studio", p.output);
		// Answering No closes the question and does not quit.
		p.Do("tap ButtonExit", "tap ExitNo", "wait 0.1");
		Assert.Null(Host.Find("PanelQuestionExit"));
		Assert.False(Engine.quit);
		p.Do("tap ButtonExit", "tap ExitYes", "wait 3");
		Assert.True(Engine.quit);
		Assert.Contains("application quit", p.output);
	}
}

public class OptionsTests
{
	/// <summary>
	/// Reads the knob position of a slider found by name.
	/// </summary>
	static float Level(string slider) { return Host.Find(slider).GetComponent<MGUIButtonScroll>().GetScrollLevel; }

	[Fact]
	public void VolumesChangeAtOnce_AreSavedOnOk_AndRestoredOnBack()
	{
		Play p = new Play("Menu").Do("wait 3", "tap ButtonOptions", "drag SliderMusic -60", "drag SliderSound -40");
		float music = Level("SliderMusic"), sound = Level("SliderSound");
		Assert.InRange(music, 0.2f, 0.9f);
		Assert.Equal(music, Music.GetMusic().GetComponent<AudioSource>().volume, 0.05f);   // set as the knob moves
		Assert.Equal(sound, Sound.GetVolume, 0.05f);
		// Dragging played the VolumeCheck sound.
		Assert.Contains("VolumeCheck", Engine.soundsPlayed);
		p.Do("tap OptionsOk", "wait 0.1");
		Assert.Null(Host.Find("PanelOptions"));
		Assert.Equal(music, Profile.GetFloat(Profile.Keys.VolumeMusic, false), 3);
		Assert.Equal(sound, Profile.GetFloat(Profile.Keys.VolumeSound, false), 3);

		p.Do("tap ButtonOptions", "wait 0.1");
		Assert.Equal(music, Level("SliderMusic"), 3);
		// Back undoes the drags: music and sound return to the levels saved on OK, and the profile
		// keeps them.
		p.Do("drag SliderMusic -100", "drag SliderSound 100", "tap OptionsBack", "wait 0.1");
		Assert.Equal(music, Music.GetMusic().GetComponent<AudioSource>().volume, 3);
		Assert.Equal(sound, Sound.GetVolume, 3);
		Assert.Equal(music, Profile.GetFloat(Profile.Keys.VolumeMusic, false), 3);
	}

	[Fact]
	public void ResolutionWindowModeAndLanguage()
	{
		Play p = new Play("Menu").Do("tap ButtonOptions", "wait 0.1");
		TextMesh resolution = Host.Find("ResolutionText").GetComponent<TextMesh>();
		string first = resolution.text;
		p.Do("tap ResolutionUp");
		Assert.NotEqual(first, resolution.text);
		string chosen = resolution.text;
		// FullScreen switches to window mode here, and the French flag applies at once as language
		// 3 and lights its flag.
		p.Do("tap FullScreen", "tap OptionsFlagFrench");
		Assert.Equal(3, Profile.GetInt(Profile.Keys.MultilanguageTicLang, false));
		Assert.Equal("Bienvenue, ", Localization._this._welcome);
		Assert.Equal("FlagLit", Host.Find("OptionsFlagFrench").GetComponent<Renderer>().sharedMaterial.name);
		p.Do("tap OptionsOk", "wait 0.1");
		// On OK the screen is set from the chosen text, with spaces around the x, in window mode,
		// and both sizes are saved.
		Assert.Contains("screen: " + chosen.Replace("x", " x ") + " window", p.output);
		Assert.Equal(chosen, Profile.GetInt(Profile.Keys.ResolutionWidth, false) + "x" + Profile.GetInt(Profile.Keys.ResolutionHeight, false));
		Assert.False(Profile.GetBool(Profile.Keys.FullScreen, false));
		Host.Start("Menu", p.output.Add);   // the same PlayerPrefs: the player starts in the mode it had
		Assert.Contains("screen: " + chosen.Replace("x", " x ") + " window", Look.Lines());
	}
}

public class ProfileTests
{
	[Fact]
	public void CreateByTypedName_Select_Rename_Delete_AndAnEmptyNameIsRefused()
	{
		// Tapping an empty slot, typing a name and OK creates that player and makes it active.
		Play p = new Play("Menu").Do("tap ButtonProfile", "tap Profile1", "type Ann\\n", "tap ProfileOk", "wait 0.1", "look");
		Assert.Equal(1, Profile.ActiveProfile);
		Assert.Equal("Ann", Profile.GetName(1));

		// An empty name is refused: no player is made in slot 2 and the active one stays.
		p.Do("tap ButtonProfile", "tap Profile2", "tap ProfileOk", "wait 0.1");   // no name typed
		Assert.False(Profile.PlayerIs(2));
		Assert.Equal(1, Profile.ActiveProfile);

		p.Do("tap ButtonProfile", "tap Profile0", "tap ProfileOk", "wait 0.1");
		Assert.Equal(0, Profile.ActiveProfile);

		// Three backspaces erase the name, so the cheat code replaces it, and that player then has
		// the last level open.
		p.Do("tap ButtonProfile", "tap Profile1", "type \\b\\b\\bcheatcode", "tap ProfileOk", "wait 0.1");
		Assert.Equal(Profile.CHEATCODE, Profile.GetName(1));
		Assert.Equal(1, Profile.ActiveProfile);
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelOpen, true)[Profile.MAX_LEVEL - 1]);   // looking saved no default

		// Removing asks first; yes deletes the active player, selects slot 0 and stays in the
		// profile list.
		p.Do("tap ButtonProfile", "tap ProfileRemove1", "wait 0.1", "tap RemoveYes", "wait 0.1");
		Assert.False(Profile.PlayerIs(1));
		Assert.Equal(0, Profile.ActiveProfile);
		Assert.NotNull(Host.Find("PanelProfile"));   // back to the list
	}
}

public class StoryTests
{
	/// <summary>
	/// Returns the mesh name of the first enabled dialog text, which starts with the speaker.
	/// </summary>
	static string Says() { return HistoryDialogController._this.dialogTextMeshFilter.First(f => f.GetComponent<Renderer>().enabled).sharedMesh.name; }

	[Fact]
	public void FramesAdvanceOnATapAfterAPause_AndTheLastGoesToLevelSelect()
	{
		Play p = new Play("History").Do("wait 0.5");
		Assert.StartsWith("Director:", Says());
		p.Do("tap Story", "wait 0.1");
		Assert.StartsWith("Director:", Says());   // too soon
		// A tap after a pause of a second moves on to the next frame.
		p.Do("wait 1", "tap Story", "wait 0.1");
		Assert.StartsWith("Banker:", Says());
		// Two more frames, each tapped after a pause, end the story in level select.
		p.Do("wait 1.1", "tap Story", "wait 1.1", "tap Story", "wait 2");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
	}

	[Fact]
	public void SkipGoesToLevelSelect_ExitGoesToTheMenu()
	{
		Play p = new Play("History").Do("wait 0.5", "tap ButtonSkip", "wait 2");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		// The exit button on the FinalFirst scene goes back to the menu.
		p.Do("load FinalFirst", "wait 0.5", "tap ButtonExitToMenu", "wait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}

public class LevelSelectTests
{
	/// <summary>
	/// Names a book's state by its material.
	/// </summary>
	static string Book(int n) { return Host.Find("Book" + n).GetComponent<Renderer>().sharedMaterial.name; }
	/// <summary>
	/// Whether an object found by name is drawn.
	/// </summary>
	static bool Shown(string name) { return Host.Find(name).GetComponent<Renderer>().enabled; }

	[Fact]
	public void BooksShowTheirStateAndInfo_PlayOpensTheLevel()
	{
		Play p = new Play("SelectLevel");   // the scene reads the profile as it starts, on the first frame
		// Levels 1 to 3 open, 1 ended in time with 321 points, 2 ended, so books 1 to 4 read ended
		// in time, ended, open and locked.
		for (int i = 0; i < 3; i++) Profile.SetLineBool(Profile.Keys.LevelOpen, i, true, Profile.MAX_LEVEL);
		Profile.SetLineBool(Profile.Keys.LevelEnd, 0, true, Profile.MAX_LEVEL);
		Profile.SetLineBool(Profile.Keys.LevelFastEnd, 0, true, Profile.MAX_LEVEL);
		Profile.SetLineBool(Profile.Keys.LevelEnd, 1, true, Profile.MAX_LEVEL);
		Profile.SetLineInt(Profile.Keys.LevelScores, 0, 321, Profile.MAX_LEVEL);
		Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true, true);
		p.Do("wait 0.1");
		Assert.Equal(new[] { "BookEndedInTime", "BookEnded", "BookOpen", "BookLocked" }, new[] { Book(1), Book(2), Book(3), Book(4) });
		// The open but unfinished book carries a mark.
		Assert.True(Shown("Book3Mark"));

		p.Do("tap Book1", "wait 0.3");
		// Tapping a book shows its info: the saved score and a star for a fast end.
		Assert.Equal("321", Host.Find("LevelScores").GetComponent<TextMesh>().text);
		Assert.True(Shown("SignStar"));
		p.Do("tap Book5", "wait 0.3");
		// A locked book shows the locked sign and a locked Play button.
		Assert.True(Shown("SignLocked") && Shown("PlayLocked"));
		Assert.False(Shown("Book1Mark"));
		p.Do("tap Book3", "wait 0.3");
		// An open book not yet ended shows the not-ended sign, and Play opens its level.
		Assert.True(Shown("SignNotEnded"));
		p.Do("tap ButtonPlay", "wait 4");
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void Level8GoesToTheDemoScreen_WhoseAdShows_AndWhoseButtonsBuyAndGoBack()
	{
		Play p = new Play("SelectLevel");
		Profile.SetLineBool(Profile.Keys.LevelOpen, 7, true, Profile.MAX_LEVEL);
		Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true, true);
		Profile.SetBool(Profile.Keys.FirstShowHistory, true, true);
		p.Do("wait 0.1", "tap Book8", "wait 0.3", "tap ButtonPlay", "wait 4");
		// In demo mode level 8 leads to the demo screen rather than the level.
		Assert.Equal("DemoSpecialScreen", Application.loadedLevelName);
		p.Do("wait 1", "tap AdDownload");   // the ad on our games shows after its pause
		Assert.Contains("open url: https://play.google.com/store/apps/developer?id=Example+Studio", p.output);
		// Buy opens the store page and Back returns to the menu.
		p.Do("tap ButtonBuy", "tap ButtonBack", "wait 2");
		Assert.Contains("open url: market://details?id=com.valvino.nextstophd", p.output);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
