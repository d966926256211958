using System;

// The start: plays Unity's part for the game. Builds the first scene, then runs one typed command a line
// from standard input (see Host.Run) and prints what happens, until the end of input or the game quits.
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "Logo", Console.WriteLine);
		string line;
		while (!UnityEngine.Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Host.Run(line);
		}
	}
}
