using System.Collections.Generic;
using UnityEngine;

// What a player would see, in plain lines.
public static class Look
{
	public static IEnumerable<string> Lines()
	{
		yield return "scene: " + Application.loadedLevelName;
	}
}
