using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and empty PlayerPrefs, with scene 0 of the example's build
/// list loaded and no frame run yet.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Scenes.Start();
	}

	protected static void Load(int scene)
	{
		Engine.Load(scene);
		Program.Frames(1);
	}

	protected static Drawn Last(string name)
	{
		return GUI.drawn.LastOrDefault(d => d.name.EndsWith(name));
	}

	protected static bool Shows(string name)
	{
		return Last(name) != null;
	}

	protected static bool Says(string text)
	{
		return GUI.drawn.Any(d => d.kind == "label" && d.name == text);
	}

	protected static Drawn Button(string name)
	{
		return GUI.drawn.LastOrDefault(d => d.kind == "button" && d.name.EndsWith(name));
	}

	// Clicks the middle of the button, then runs one more frame to draw what follows.
	protected static void Press(string button)
	{
		Rect r = Button(button).rect;
		Program.Click(r.x + r.width / 2, r.y + r.height / 2);
		Program.Frames(1);
	}

	protected static int Logged(string line)
	{
		return Engine.log.Count(l => l == line);
	}

	protected static T Script<T>() where T : Component
	{
		return Object.FindObjectsOfType<T>()[0];
	}
}
