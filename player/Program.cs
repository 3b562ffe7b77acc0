using System;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: loads the main menu, then runs the commands read from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
				data = args[++i];
			else
			{
				Console.Error.WriteLine("usage: Player [--data DIR]");
				return 2;
			}
		}
		Scenes.Start(data);
		Commands commands = new Commands();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			commands.Run(line);
		PlayerPrefs.Save();
		return 0;
	}
}
