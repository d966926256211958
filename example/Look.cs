/*
 * Builds a text snapshot of the running game by searching the live scene (FindObjectOfType,
 * FindObjectsOfType and the controllers' static instances) and reading PlayerPrefs. Lines is an
 * iterator, so each check runs only as its lines are enumerated, and each helper checks that its
 * object or key exists before reading it. The lines come in a fixed order: scene and panels, logo
 * and loading, story dialog, level-select books, texts, labels, GUI texts, buttons, sound, screen,
 * player, and then level details in Level scenes. The GUI texts and the sounds come from lists the
 * engine keeps (Engine.guiTexts, Engine.soundsPlayed), not from scene objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// What a player would see, in plain lines: the scene, the panels open, what the menu scenes show, the visible
// texts, the buttons a tap would reach, the music and sounds, and the active profile with its saved progress.
public static class Look
{
	public static IEnumerable<string> Lines()
	{
		yield return "scene: " + Application.loadedLevelName;
		// ScreenFade.Playing is read only when a ScreenFade exists in the scene, because && stops
		// at the first false test.
		if (Object.FindObjectOfType<ScreenFade>() != null && ScreenFade.Playing) yield return "screen: fading";
		// The cast to MonoBehaviour gives both searches one element type for Concat; Plain strips
		// "(Clone)" so that instantiated panels show their prefab name.
		string[] panels = Object.FindObjectsOfType<MGUIPanel>().Select(p => (MonoBehaviour)p)
			.Concat(Object.FindObjectsOfType<GUICongratulations>()).Select(p => Plain(p.name)).ToArray();
		if (panels.Length > 0) yield return "panels open: " + string.Join(", ", panels);
		foreach (string l in Scene()) yield return l;
		foreach (string l in Story()) yield return l;
		foreach (string l in Books()) yield return l;
		// Empty and hidden texts are skipped, and equal texts are grouped: three meshes reading
		// "5" give "5" x3, while a single mesh gives its object name and then its text.
		string[] texts = Object.FindObjectsOfType<TextMesh>().Where(t => t.text != "" && Shown(t)).GroupBy(t => t.text)
			.Select(g => g.Count() > 1 ? "\"" + g.Key + "\" x" + g.Count() : Plain(g.First().name) + " \"" + g.Key + "\"").ToArray();
		if (texts.Length > 0) yield return "texts: " + string.Join("; ", texts);
		// Each label is reported once, by the texture name of its shared material, and only while
		// its renderer is enabled.
		string[] labels = Object.FindObjectsOfType<Renderer>().Where(r => r.enabled && SceneBuilders.Labels.Contains(r.sharedMaterial))
			.Select(r => r.sharedMaterial.mainTexture.name).Distinct().ToArray();
		if (labels.Length > 0) yield return "labels: " + string.Join(", ", labels);
		if (Engine.guiTexts.Count > 0) yield return "gui: " + string.Join(" | ", Engine.guiTexts);
		// BookButtons are left to Books. A button with chickPointHide also shows a box: " [ ]"
		// when chickPoint is true and " [x]" when it is false.
		string[] buttons = Object.FindObjectsOfType<MGUIButton>().Where(b => !(b is BookButton) && Reachable(b))
			.Select(b => Plain(b.name) + (b.chickPointHide ? (b.chickPoint ? " [ ]" : " [x]") : "")).ToArray();
		if (buttons.Length > 0) yield return "buttons: " + string.Join(", ", buttons);
		foreach (string l in Sound()) yield return l;
		yield return "screen: " + Screen.currentResolution + (Screen.fullScreen ? " full screen" : " window");
		foreach (string l in Player()) yield return l;
		if (Application.loadedLevelName.StartsWith("Level")) foreach (string l in LevelLook.Lines()) yield return l;
	}

	static string Plain(string name) { return name.Replace("(Clone)", ""); }
	/// <summary>
	/// Two decimals with the invariant culture, so 0.5 gives "0.50" whatever the machine's locale.
	/// </summary>
	static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }
	static bool Shown(Component c) { Renderer r = c.GetComponent<Renderer>(); return r != null && r.enabled; }

	/// <summary>A button that a tap on it reaches: not blocked, and the first collider under it on the GUI layer.</summary>
	static bool Reachable(MGUIButton b)
	{
		Collider c = b.GetComponent<Collider>();
		// A blocked button, or one whose collider is missing or off, is never reachable.
		if (b.blockButton || c == null || !c.enabled) return false;
		GameObject cam = GameObject.FindGameObjectWithTag("CameraGUI");
		RaycastHit hit;
		// The ray is cast from the GUI camera through the button's own screen point and sees only
		// the GUI layer, so a panel or another button lying in front of it takes the hit and the
		// button counts as covered; with no camera tagged CameraGUI the result is false.
		return cam != null && Physics.Raycast(cam.GetComponent<Camera>().ScreenPointToRay(Host.ScreenPoint(b.gameObject)), out hit, 1000, 1 << Make.GUI)
			&& hit.collider == c;
	}

	static IEnumerable<string> Scene()
	{
		SceneLogo logo = Object.FindObjectOfType<SceneLogo>();
		if (logo != null && logo.rendererMat.sharedMaterial.mainTexture != null) yield return "logo: " + logo.rendererMat.sharedMaterial.mainTexture.name;
		Loading loading = Object.FindObjectOfType<Loading>();
		if (loading != null)
			yield return "loading: " + string.Join(", ", loading.fones.Where(r => r.enabled).Select(r => r.name))
				+ ", dots " + loading.dots.Count(r => r.enabled);
	}

	static IEnumerable<string> Story()
	{
		HistoryDialogController c = HistoryDialogController._this;
		if (c == null || !c.isPlaying) yield break;
		// Index 0 is the right side and 1 the left.
		string[] side = { "right", "left" };   // by GUICharactersPosition - 1
		for (int i = 0; i < 2; i++)
		{
			if (c.face[i].enabled) yield return "story face " + side[i] + ": " + c.faceMeshFilter[i].sharedMesh.name;
			if (c.dialogText[i].enabled) yield return "story says " + side[i] + ": " + c.dialogTextMeshFilter[i].sharedMesh.name;
		}
		if (c.button.enabled) yield return "story: tap StoryNext to go on";
	}

	/// <summary>Level select: each book's look (runs of books alike), the marked one, and the picked level's signs.</summary>
	static IEnumerable<string> Books()
	{
		SceneSelectLevel s = SceneSelectLevel._this;
		if (s == null) yield break;
		List<string> runs = new List<string>();
		BookButton[] books = s.buttonsBooks.Cast<BookButton>().ToArray();
		// A book's state is its material name without "Book", plus " (marked)" when its mark
		// renderer is on.
		Func<int, string> state = i => books[i].bookTransform.GetComponent<Renderer>().sharedMaterial.name.Replace("Book", "") + (books[i].metka.enabled ? " (marked)" : "");
		for (int i = 0, j; i < books.Length; i = j)
		{
			// j moves past every following book in the same state; with states A, A, A, B the runs
			// read "1-3 A, 4 B", numbered from 1.
			for (j = i + 1; j < books.Length && state(j) == state(i); j++) { }
			runs.Add((j - i > 1 ? (i + 1) + "-" + j : (i + 1).ToString()) + " " + state(i));
		}
		yield return "books: " + string.Join(", ", runs);
		// An empty level number means no book is picked, so there are no signs to show.
		if (s.levelNomber.text == "") yield break;
		Renderer[] signs = { s.levelStar, s.levelTextExpert, s.levelTextEnd, s.levelTextNoEnd, s.levelTextLocked };
		Texture picture = s.levelScreen.sharedMaterial.mainTexture;
		yield return "book " + s.levelNomber.text + ": " + string.Join(", ", signs.Where(r => r.enabled).Select(r => r.name))
			+ (picture != null ? ", picture " + picture.name : "");
	}

	static IEnumerable<string> Sound()
	{
		if (Music.IsCreated) yield return "music: " + Playing(Music.GetMusic().GetComponent<AudioSource>());
		if (MusicAmbience.IsCreated && MusicAmbience.Instance.Playing) yield return "ambience: " + Playing(MusicAmbience.Instance.GetComponent<AudioSource>());
		if (Object.FindObjectOfType<global::Sound>() != null) yield return "sound volume " + F(global::Sound.GetVolume);
		if (Engine.soundsPlayed.Count > 0) yield return "sounds played since the last look: " + string.Join(", ", Engine.soundsPlayed);
	}

	static string Playing(AudioSource a)
	{
		// The clip name is given only while the source is playing, otherwise "none".
		return (a.isPlaying ? a.clip.name : "none") + " volume " + F(a.volume) + (a.mute ? " (muted)" : "");
	}

	/// <summary>The profiles and the active one's progress (once the game has made them: looking creates nothing).</summary>
	static IEnumerable<string> Player()
	{
		if (PlayerPrefs.HasKey(Profile.Keys.MultilanguageTicLang.ToString()))
			yield return "language: " + SceneBuilders.Languages[Profile.GetInt(Profile.Keys.MultilanguageTicLang, false)];
		if (!PlayerPrefs.HasKey(Profile.Keys.ActiveProfile.ToString())) yield break;
		int active = Profile.ActiveProfile;
		string[] names = Profile.GetNames();
		// Profiles with an empty name are left out but keep their index: names "A", "", "B" with 2
		// active give "0 A, 2 B (active)".
		yield return "profiles: " + string.Join(", ", names.Select((n, i) => n == "" ? null : i + " " + n + (i == active ? " (active)" : "")).Where(n => n != null));
		// the player's keys as Profile names them, read as they are saved (Profile's getters would save the defaults)
		Func<Profile.Keys, string> key = k => active + "#" + k;
		// A saved key counts the '1' characters of its string. With no saved key, LevelOpen counts
		// as MAX_LEVEL under the cheat code and as 1 without it, and every other key counts as 0.
		Func<Profile.Keys, int> count = k => PlayerPrefs.HasKey(key(k)) ? PlayerPrefs.GetString(key(k)).Count(c => c == '1')
			: k != Profile.Keys.LevelOpen ? 0 : Profile.IsCheatcode() ? Profile.MAX_LEVEL : 1;
		// When nothing is saved, GameModeMulticlick reads as yes and the other flags as no.
		Func<Profile.Keys, string> yes = k => PlayerPrefs.GetInt(key(k), k == Profile.Keys.GameModeMulticlick ? 1 : 0) == 1 ? "yes" : "no";
		yield return "progress of " + names[active] + ": levels open " + count(Profile.Keys.LevelOpen) + ", ended " + count(Profile.Keys.LevelEnd)
			+ ", in time " + count(Profile.Keys.LevelFastEnd) + ", scores " + PlayerPrefs.GetInt(key(Profile.Keys.PlayerScores))
			+ "; mode chosen " + yes(Profile.Keys.GameModeFirstOpenPanel) + ", multiclick " + yes(Profile.Keys.GameModeMulticlick)
			+ ", no time " + yes(Profile.Keys.GameModeNoTime) + "; story seen " + yes(Profile.Keys.FirstShowHistory);
	}
}
