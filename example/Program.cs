// The start: does the engine's part. It plays the build list from scene 0 and reads one command a
// line from standard input (see README.md) until the input ends or the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (w.Length == 0)
					continue;
				else if (w[0] == "click")
					Click(Number(w[1]), Number(w[2]));
				else if (w[0] == "drag")
					Drag(Number(w[1]), Number(w[2]), Number(w[3]), Number(w[4]));
				else if (w[0] == "key")
					Key(Enum.Parse<KeyCode>(w[1]));
				else if (w[0] == "move")
					GameObject.Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				else if (w[0] == "send")
					GameObject.Find(w[1]).SendMessage(w[2], null);
				else if (w[0] == "wait")
					Frames(int.Parse(w[1]));
				else if (w[0] == "show")
					GUI.drawn.ForEach(d => Console.WriteLine(d));
				else
					Console.WriteLine("commands: click X Y, drag X1 Y1 X2 Y2, key NAME, move NAME X Y Z, send NAME MESSAGE, wait N, show");
			} catch (Exception e) {
				Console.WriteLine(line + ": " + e.Message);
			}
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.quit; i++)
			Engine.Frame();
	}

	/// <summary>
	/// A mouse click at X,Y from the top left: pressed in one frame, released in the next.
	/// </summary>
	public static void Click(float x, float y)
	{
		Press(x, y);
		Release();
	}

	/// <summary>
	/// Pressed at the first point, moved over four frames, released at the second.
	/// </summary>
	public static void Drag(float x1, float y1, float x2, float y2)
	{
		Press(x1, y1);
		for (int i = 1; i <= 4; i++) {
			Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 4, Screen.height - (y1 + (y2 - y1) * i / 4), 0);
			Frames(1);
		}
		Release();
	}

	static void Press(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.mouseHeld = true;
		Frames(1);
	}

	static void Release()
	{
		Input.mouseHeld = false;
		Frames(1);
	}

	public static void Key(KeyCode key)
	{
		Input.keysHeld.Add(key);
		Frames(1);
		Input.keysHeld.Remove(key);
		Frames(1);
	}
}
