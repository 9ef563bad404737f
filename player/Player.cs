// The player: does the part of Unity's player for the built game. It registers the levels and
// resources, loads the Menu, runs the frame loop, takes commands from standard input and prints
// what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
	const string Help = "commands: tap X Y, drag X1 Y1 X2 Y2, pinch X Y D1 D2, key escape, type TEXT, wait SECONDS, show, quit";

	public static void Main()
	{
		Start();
		Console.WriteLine(Print());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.WriteLine(Do(line));
		Network.Disconnect();
	}

	/// <summary>Loads the Menu, as the game starts.</summary>
	public static void Start()
	{
		Levels.Register();
		Engine.LoadLevel("Menu");
		Frame(1);
	}

	/// <summary>Runs one command and returns the screen print after it.</summary>
	public static string Do(string command)
	{
		string[] a = command.Trim().Split(' ');
		float[] n = a.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (a[0])
		{
		case "tap" when n.Length == 2:
			Input.SetTouches(new Vector2(n[0], n[1]));
			Frame(1);
			Input.SetTouches();
			Frame(3);
			break;
		case "drag" when n.Length == 4:
			Move(i => new[] { new Vector2(n[0] + (n[2] - n[0]) * i, n[1] + (n[3] - n[1]) * i) });
			break;
		case "pinch" when n.Length == 4:
			Move(i => new[] { new Vector2(n[0] - (n[2] + (n[3] - n[2]) * i) / 2, n[1]), new Vector2(n[0] + (n[2] + (n[3] - n[2]) * i) / 2, n[1]) });
			break;
		case "key" when a.Length == 2 && a[1] == "escape":
			Input.PressKey(KeyCode.Escape);
			Frame(2);
			break;
		case "type" when a.Length > 1:
			if (!TouchScreenKeyboard.Type(command.Trim().Substring(5)))
				return "no keyboard is open";
			Frame(2);
			break;
		case "wait" when n.Length == 1:
			Frame((int)Math.Round(n[0] / Engine.deltaTime));
			break;
		case "show":
			break;
		default:
			return Help;
		}
		return Print();
	}

	// Fingers down, moved in ten steps from where they start (i = 0) to where they end (i = 1), lifted.
	static void Move(Func<float, Vector2[]> fingers)
	{
		for (int i = 0; i <= 10; i++)
		{
			Input.SetTouches(fingers(i / 10f));
			Frame(1);
		}
		Input.SetTouches();
		Frame(2);
	}

	static void Frame(int count)
	{
		for (int i = 0; i < count && !Application.quit; i++)
			Engine.Frame();
	}

	/// <summary>The level, what the active camera shows (sprites and texts at their screen
	/// positions, top to bottom), and the sounds playing.</summary>
	public static string Print()
	{
		var text = new StringBuilder("== " + Application.loadedLevelName + "\n");
		Camera cam = Camera.main;
		var shown = new List<Tuple<Vector3, string>>();
		foreach (GameObject go in Engine.Active())
		{
			SpriteRenderer r = go.GetComponent<SpriteRenderer>();
			TextMesh t = go.GetComponent<TextMesh>();
			string what = "";
			if (r != null && r.enabled && r.sprite != null && r.color.a > 0)
				what += " [" + r.sprite.name + "]";
			if (t != null && t.text != "")
				what += " \"" + t.text.Replace("\n", "\\n") + "\"";
			Vector3 p = cam == null ? Vector3.zero : cam.WorldToScreenPoint(go.transform.position);
			if (what != "" && cam != null && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
				shown.Add(Tuple.Create(p, go.name + what + " " + Math.Round(p.x) + "," + Math.Round(p.y)));
		}
		foreach (var s in shown.OrderByDescending(s => Math.Round(s.Item1.y)).ThenBy(s => s.Item1.x))
			text.AppendLine(s.Item2);
		foreach (GameObject go in Engine.Active())
		{
			AudioSource source = go.GetComponent<AudioSource>();
			if (source != null && source.isPlaying && !source.mute)
				text.AppendLine("sound " + go.name);
		}
		return text.ToString().TrimEnd();
	}
}
