/*
 * Drives the engine from typed text. Start declares the project's tags, layers, script order and
 * frame step, routes Engine.Report to the print callback, registers the scene builders and loads
 * the first scene. Run splits each line into a command word and its argument and turns it into
 * simulated input followed by stepped frames. Touch sets a touch, runs one frame and clears it, so
 * a tap takes two frames and a drag twelve. Objects are looked up by name, and their screen points
 * come from the camera tagged for their layer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host's part: project settings (tags, layers, script order), the scenes by name, and the typed commands.
public static class Host
{
	/// <summary>
	/// The callback given to Start; Print drops lines while it is still null.
	/// </summary>
	static Action<string> output;
	/// <summary>
	/// Seconds per frame; wait turns seconds into frames with it, so "wait 1" gives Round(1 / 0.02)
	/// = 50 frames.
	/// </summary>
	const float STEP = 0.02f;

	/// <summary>Declares the project settings and builds the first scene.</summary>
	public static void Start(string firstScene, Action<string> print)
	{
		output = print;
		// UnionWith adds nothing twice, so calling Start again does not duplicate tags.
		Engine.tags.UnionWith(new[] { "MainCamera", "CameraGUI", "Rent", "Train", "BalanceMission", "HelpButSkip" });
		// The three layers are added only while the list holds its single starting entry, so a
		// second Start does not append them again.
		if (Engine.layers.Count == 1) Engine.layers.AddRange(new[] { "GUI", "Job", "Block" });
		if (Engine.scriptOrder.Count == 0) Engine.scriptOrder.Add(typeof(ControllerInput));
		Engine.frameStep = STEP;
		// Unsubscribing first leaves Print attached once, however many times Start runs.
		Engine.Report -= Print;
		Engine.Report += Print;
		SceneBuilders.Register();
		Engine.Reset();
		Engine.LoadScene(firstScene);
	}

	static void Print(string line) { if (output != null) output(line); }

	static bool Number(string text, out float value)
	{
		// Parsing with the invariant culture reads "0.5" the same on every locale; on failure the
		// text is printed and the caller does nothing.
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return true;
		Print("not a number: '" + text + "'");
		return false;
	}

	/// <summary>Runs one typed command.</summary>
	public static void Run(string line)
	{
		// Splits into at most two parts, so "type a b" keeps its inner space in arg. An empty line
		// leaves p[0] empty and falls to the default branch.
		string[] p = line.Trim().Split(new[] { ' ' }, 2);
		string arg = p.Length > 1 ? p[1].Trim() : "";
		switch (p[0])
		{
			case "tap": Tap(arg); break;
			case "drag": Drag(arg); break;
			case "hold": Hold(arg); break;
			case "release": Touch(Input.mousePosition, TouchPhase.Ended); break;
			case "key": Key(arg); break;
			// The escapes \n and \b become newline and backspace. The frame count uses the
			// argument before replacement: "ab" runs 3 frames.
			case "type": Input.Type(arg.Replace("\\n", "\n").Replace("\\b", "\b")); Frames(arg.Length + 1); break;
			case "wait": float seconds; if (Number(arg, out seconds)) Frames((int)Math.Round(seconds / STEP)); break;
			// Clearing the played sounds means the next look lists only sounds played since this
			// one.
			case "look": foreach (string l in Look.Lines()) Print(l); Engine.soundsPlayed.Clear(); break;
			case "load": Engine.LoadScene(arg); break;
			default: Print("unknown command: " + p[0] + " (tap NAME, drag NAME DX, hold NAME, release, key KEY, type TEXT, wait SECONDS, look, load SCENE)"); break;
		}
	}

	public static void Frames(int n)
	{
		// Stops early once Engine.quit is set.
		for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
	}

	/// <summary>The active object of that name in the scene (the last one made, as the newest panel is on top).</summary>
	public static GameObject Find(string name)
	{
		// Matches the plain name or the "(Clone)" name that Instantiate gives a copy; returns null
		// when nothing matches.
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.LastOrDefault(g => g.name == name || g.name == name + "(Clone)");
	}

	/// <summary>The screen point of an object, seen through the camera that shows its layer.</summary>
	public static Vector3 ScreenPoint(GameObject go)
	{
		GameObject camera = go.layer == LayerMask.NameToLayer("GUI") ? GameObject.FindGameObjectWithTag("CameraGUI") : GameObject.FindGameObjectWithTag("MainCamera");
		BoxCollider box = go.GetComponent<BoxCollider>();
		// With a BoxCollider, the point is its centre in world space, so the touch lands on the
		// collider rather than on the pivot.
		Vector3 world = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
		return camera.GetComponent<Camera>().WorldToScreenPoint(world);
	}

	static GameObject Named(string name)
	{
		GameObject go = Find(name);
		if (go == null) Print("nothing named " + name + " here");
		return go;
	}

	static void Tap(string name)
	{
		GameObject go = Named(name);
		if (go == null) return;
		Vector3 p = ScreenPoint(go);
		Touch(p, TouchPhase.Began);
		Touch(p, TouchPhase.Ended);
	}

	static void Drag(string arg)
	{
		string[] p = arg.Split(' ');
		GameObject go = Named(p[0]);
		if (go == null) return;
		float dx = 0;
		if (p.Length > 1 && !Number(p[1], out dx)) return;
		Vector3 from = ScreenPoint(go);
		Touch(from, TouchPhase.Began);
		// Ten Moved steps of dx/10 each, one frame apiece: dx 50 gives offsets 5, 10, ... 50.
		for (int i = 1; i <= 10; i++) Touch(from + new Vector3(dx * i / 10, 0, 0), TouchPhase.Moved);
		Touch(from + new Vector3(dx, 0, 0), TouchPhase.Ended);
	}

	/// <summary>Puts a finger on it and leaves it there (Stationary) until release.</summary>
	static void Hold(string name)
	{
		GameObject go = Named(name);
		if (go == null) return;
		Touch(ScreenPoint(go), TouchPhase.Began);
		// This touch is not cleared here; it stays set until the next Touch call, such as release,
		// clears it.
		Input.SetTouch(ScreenPoint(go), TouchPhase.Stationary);
	}

	static void Touch(Vector3 p, TouchPhase phase)
	{
		// Set, step one frame, then clear, so each phase is seen for exactly one frame.
		Input.SetTouch(p, phase);
		Frames(1);
		Input.ClearTouches();
	}

	static void Key(string name)
	{
		KeyCode key;
		// Case-insensitive, so "space" parses as KeyCode.Space.
		if (!Enum.TryParse(name, true, out key)) { Print("no key " + name); return; }
		Input.PressKey(key);
		Frames(1);
		Input.ReleaseKey(key);
	}
}
