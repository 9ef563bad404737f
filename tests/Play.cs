using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Drives the player as a user would, in a data folder of the tests' own.</summary>
static class Play
{
	public static readonly string Data = Path.Combine(Path.GetTempPath(), "mahjong-tests-" + Environment.ProcessId);

	[ModuleInitializer]
	internal static void Init()
	{
		Environment.SetEnvironmentVariable("MAHJONG_DATA", Data);
	}

	/// <summary>A first start: no saves, no table, no games played.</summary>
	public static string Start()
	{
		foreach (string file in Directory.Exists(Data) ? Directory.GetFiles(Data) : new string[0])
			File.Delete(file);
		PlayerPrefs.DeleteAll();
		Application.quit = false;
		Player.Start();
		return Player.Print();
	}

	/// <summary>A screen point of the object that nothing covers, or null.</summary>
	public static Vector3? Point(GameObject go)
	{
		Vector3 c = Camera.main.WorldToScreenPoint(go.transform.position);
		RaycastHit hit;
		foreach (Vector3 p in from dx in new[] { 0, -12, 12 } from dy in new[] { 0, -20, 20, -26, 26 } select c + new Vector3(dx, dy, 0))
			if (Physics.Raycast(Camera.main.ScreenPointToRay(p), out hit, 100) && hit.transform == go.transform)
				return p;
		return null;
	}

	public static string Tap(GameObject go)
	{
		Vector3 p = Point(go).Value;
		return Player.Do(FormattableString.Invariant($"tap {p.x} {p.y}"));
	}

	/// <summary>Taps the button or other object of that name.</summary>
	public static string Tap(string name)
	{
		return Tap(Engine.Active().Last(go => go.name == name));
	}

	public static string NewGame()
	{
		Tap("new game");
		return Tap("1 player");
	}

	public static bool Match(Tile a, Tile b)
	{
		string x = a.objectTile.GetComponent<SpriteRenderer>().sprite.name, y = b.objectTile.GetComponent<SpriteRenderer>().sprite.name;
		return TilePlay.ParseSprite(a.objectTile.GetComponent<SpriteRenderer>()) == TilePlay.ParseSprite(b.objectTile.GetComponent<SpriteRenderer>())
			|| TilePlay.IsFlower(x) && TilePlay.IsFlower(y) || TilePlay.IsSeason(x) && TilePlay.IsSeason(y);
	}

	public static List<Tile> Free()
	{
		return MapGenerator.GetAvailibleList(true).Select(v => Mahjong.map[v]).ToList();
	}

	/// <summary>A free matching pair, or null.</summary>
	public static Tile[] Pair()
	{
		List<Tile> free = Free();
		foreach (Tile a in free)
			foreach (Tile b in free)
				if (a != b && Match(a, b))
					return new[] { a, b };
		return null;
	}

	public static string Remove(Tile[] pair)
	{
		Tap(pair[0].objectTile);
		return Tap(pair[1].objectTile);
	}

	/// <summary>Removes free pairs until the board is clear, and lets the last ones fade.</summary>
	public static string Clear()
	{
		Tile[] pair;
		while ((pair = Pair()) != null)
			Remove(pair);
		return Player.Do("wait 1.5");
	}
}
