using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Starts the game as the example does, on PlayerPrefs of the test's own, and plays typed commands.
public class Play
{
	public readonly List<string> output = new List<string>();

	public Play(string firstScene)
	{
		// A new prefs file each run, so no saved progress or settings carry between runs.
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Host.Start(firstScene, output.Add);
	}

	public Play Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
		// Returns itself so commands chain.
		return this;
	}

	public string Text { get { return string.Join("\n", output); } }
}
