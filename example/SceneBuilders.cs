using UnityEngine;

// Every scene the game loads by name, built out of the game's own classes.
public static partial class SceneBuilders
{
	public static void Register()
	{
	}
}
