// The engine's part: builds a scene from code (example/Scenes) and runs its frames, reading the
// commands of README.md from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Torronor;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.WriteLine("usage: example SCENE [--prefs FILE] [--ads DIR]");
			return 2;
		}
		for (int i = 1; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") Engine.PrefsFile = args[i + 1];
			else if (args[i] == "--ads") Host.AdsUrl = AdServer.Start(args[i + 1]);
		}
		RegisterScenes();
		Engine.LoadScene(args[0]);
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Run(line);
		AdServer.Stop();
		return 0;
	}

	/// <summary>
	/// Calls Register() of every scene builder class in example/Scenes.
	/// </summary>
	public static void RegisterScenes()
	{
		foreach (Type type in typeof(Program).Assembly.GetTypes().Where(t => t.Namespace == "Scenes"))
		{
			MethodInfo register = type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
			if (register != null) register.Invoke(null, null);
		}
	}
}

/// <summary>
/// Where the example's start options reach the scene builders.
/// </summary>
public static class Host
{
	/// <summary>
	/// The ad server stand-in's url when started with --ads; HTTPClientMain.url is set to it.
	/// </summary>
	public static string AdsUrl = "";
}
