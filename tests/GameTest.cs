using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, on a fresh engine and an empty save folder, and drives it
/// through the player's commands; what the game prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly TextWriter console = Console.Out;
	protected readonly StringWriter Output = new StringWriter();
	protected readonly Commands Commands = new Commands();
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		UI.CurrentLevel = null;
		Console.SetOut(Output);
		Scenes.Start(SaveDir);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Run(params string[] lines)
	{
		int from = Output.GetStringBuilder().Length;
		foreach (string line in lines)
			Commands.Run(line);
		return Output.ToString().Substring(from);
	}

	/// <summary>Runs the commands, then returns what `show` prints.</summary>
	protected string Show(params string[] lines)
	{
		Run(lines);
		return Run("show");
	}

	/// <summary>From the splash to the main menu.</summary>
	protected void ToMenu() { Run("wait 4"); }

	/// <summary>From a fresh start into the given level's ride.</summary>
	protected GSRideController Ride(string scene = "Norway1")
	{
		ToMenu();
		UI.instance.LoadLevel(ProductInfo.Instance.GetLevel(scene));
		Run("wait 1");
		return GSRideController.instance;
	}

	protected static T Screen<T>(string name) where T : Component
	{
		return Commands.Find(name).GetComponent<T>();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
		UI.CurrentLevel = null;
		if (Directory.Exists(SaveDir))
			Directory.Delete(SaveDir, true);
	}
}
