using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host as a player would, in a data folder of the tests' own, and gives back what it printed.
/// </summary>
public static class Play
{
	public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	[ModuleInitializer]
	internal static void Init()
	{
		Environment.SetEnvironmentVariable("STANDIN_DATA_PATH", DataPath);
		Scenes.Register();
	}

	// A fresh install: no save file and no saved game-data values.
	public static void Fresh()
	{
		Directory.CreateDirectory(DataPath);
		foreach (var file in Directory.GetFiles(DataPath)) File.Delete(file);
		Environment.SetEnvironmentVariable("STANDIN_AD", null);
	}

	public static string Run(string scene, params string[] commands)
	{
		var output = new StringWriter();
		var was = Console.Out;
		Console.SetOut(output);
		try { Host.Start(scene); }
		finally { Console.SetOut(was); }
		return output + Then(commands);
	}

	// More commands in the same run, without a new start.
	public static string Then(params string[] commands)
	{
		var output = new StringWriter();
		var was = Console.Out;
		Console.SetOut(output);
		try { foreach (var c in commands) if (!Host.Execute(c)) break; }
		finally { Console.SetOut(was); }
		return output.ToString();
	}

	public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
	public static T Find<T>() where T : Component => Engine.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
}
