// Shared start of every test: a fresh engine with the example's scenes, driven by its commands.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	static bool registered;

	protected Play()
	{
		Engine.Reset();
		if (!registered)
		{
			Program.RegisterScenes();
			registered = true;
		}
	}

	/// <summary>
	/// Loads the scene, then runs the example's commands, as `dotnet run --project example` does.
	/// </summary>
	protected static void Start(string scene, params string[] commands)
	{
		Engine.LoadScene(scene);
		Do(commands);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Commands.Run(command);
	}

	protected static bool Saw(string text)
	{
		return Engine.Lines.Any(l => l.Contains(text));
	}
}
