/*
 * Drives the game in-process through Play and Player and checks the menu, matching and scoring,
 * the shuffle when no move remains, high-score entry, restart and back, and pan and zoom limits.
 * Tests read the screen text Player prints and also inspect game objects and static state
 * directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static TextMesh Text(string name)
	{
		return Engine.Active().Last(go => go.name == name).GetComponent<TextMesh>();
	}

	static string Sprite(Tile tile)
	{
		return tile.objectTile.GetComponent<SpriteRenderer>().sprite.name;
	}

	[Fact]
	public void MenuStartsWithItsTextsTableHelpMusicAndExitDialog()
	{
		string screen = Play.Start();
		foreach (string text in new[] { "\"New game\"", "\"Load game\"", "\"Help\"", "\"Top 10\"" })
			Assert.Contains(text, screen);
		// The default table holds 20000 down to 15500 in steps of 500, under ten distinct
		// non-empty names.
		Assert.Equal(Enumerable.Range(0, 10).Select(i => 20000 - 500 * i), Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetInt("Top" + i)));
		Assert.Equal(10, Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetString("TopN" + i)).Distinct().Count(n => n != ""));
		Assert.True(File.Exists(Path.Combine(Play.Data, "help.English")) && File.Exists(Path.Combine(Play.Data, "help.Russian")));
		Assert.NotNull(NetworkManager.network);
		Assert.True(Sounds.manager.musicSource.isPlaying);

		string first = PlayerPrefs.GetString("TopN1");
		PlayerPrefs.SetString("TopN1", "Me");
		Environment.SetEnvironmentVariable("LC_ALL", "ru_RU.UTF-8");
		// Starting again must keep a changed stored name rather than rewrite the default table.
		Player.Start();
		Assert.Contains("\"Новая игра\"", Player.Print());
		Assert.Equal("Me", PlayerPrefs.GetString("TopN1"));
		Assert.Contains("Вы точно хотите выйти?", Player.Do("key escape"));
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Assert.Contains("\"Новая игра\"", Play.Tap("no"));
		Player.Do("key escape");
		Play.Tap("yes");
		Assert.True(Application.quit);
		// Reset so later tests in the run don't see quit set.
		Application.quit = false;
	}

	[Fact]
	public void MatchingPairScoresWithBonusWhenQuickAndAMismatchOrBlockedTileFlashes()
	{
		Play.Start();
		Play.NewGame();
		// After a 6 s pause the next pair scores without the quick bonus, 200 in all.
		Player.Do("wait 6");
		Tile[] pair = Play.Pair();
		Play.Tap(pair[0].objectTile);
		Assert.StartsWith("list_svet_", Sprite(pair[0]));
		string screen = Play.Tap(pair[1].objectTile);
		Assert.True(pair[0].animDestroy && pair[1].animDestroy);
		Assert.Equal(200, Score.score);
		Assert.Contains("score(Clone) \"100\"", screen);
		pair = Play.Pair();
		Play.Tap(pair[0].objectTile);
		screen = Play.Tap(pair[1].objectTile);
		// Taken straight after the first, the second pair adds 300 and shows a 100 bonus: 200 +
		// 300 = 500.
		Assert.Equal(500, Score.score);
		Assert.Contains("\"Bonus 100\"", screen);
		Player.Do("wait 1.5");
		Assert.False(pair[0].objectTile.activeSelf || pair[1].objectTile.activeSelf);
		// The two removed pairs leave 144 − 4 = 140 tiles.
		Assert.Equal(140, MapGenerator.GetLastTiles().Count);

		Tile a = Play.Free().First(), b = Play.Free().First(t => !Play.Match(a, t));
		Play.Tap(a.objectTile);
		screen = Play.Tap(b.objectTile);
		Assert.StartsWith("list_extinct_", Sprite(a));
		Assert.StartsWith("list_extinct_", Sprite(b));
		Assert.Contains("sound fail", screen);
		Player.Do("wait 0.6");
		Assert.DoesNotContain("extinct", Sprite(a));

		// Tries covered tiles that are on screen until one tap gives the fail sound. The score
		// check shows that a failed tap changes nothing.
		Tile blocked = MapGenerator.GetLastTiles().Where(t => !Play.Free().Contains(t) && Play.Point(t.objectTile) != null)
			.First(t => Play.Tap(t.objectTile).Contains("sound fail"));
		Assert.StartsWith("list_extinct_", Sprite(blocked));
		Assert.Equal(500, Score.score);
	}

	[Fact]
	public void RemovingThePairThatLeavesNoMoveShufflesTheBoard()
	{
		Play.Start();
		Play.NewGame();
		while (MapGenerator.GetLastTiles().Count > 30)
			Play.Remove(Play.Pair());
		Tile[] pair = Play.Pair();
		// The pair is flagged only while the free tiles are listed, so free and rest are taken
		// without it.
		pair[0].animDestroy = pair[1].animDestroy = true;
		var free = Play.Free();
		var rest = MapGenerator.GetLastTiles().Except(free).ToList();
		pair[0].animDestroy = pair[1].animDestroy = false;
		// There are 36 kinds: 0–12, 16–34 and 38–41. Free tiles get kinds[i % free.Count], a
		// different one each while free.Count ≤ 36, so no two free tiles match once the pair goes.
		// Covered tiles repeat the same kinds.
		int[] kinds = Enumerable.Range(0, 42).Where(k => k < 13 || k > 15 && k < 35 || k > 37).ToArray();
		for (int i = 0; i < free.Count + rest.Count; i++)
			(i < free.Count ? free[i] : rest[i - free.Count]).objectTile.GetComponent<SpriteRenderer>().sprite = Mahjong.icons[kinds[i % free.Count]];
		var before = MapGenerator.GetLastTiles().ToDictionary(t => t, t => t.objectTile);
		Play.Remove(pair);
		Assert.NotNull(Play.Pair());
		// A shuffle shows as at least one tile holding a different game object than before.
		Assert.Contains(before, p => p.Key.objectTile != p.Value);

		// One free tile left: it goes to the ground beside its row, where a removed tile stays.
		Play.Tap("restart");
		Play.Tap("yes");
		Player.Do("wait 0.1");
		var all = MapGenerator.GetLastTiles();
		// Looks for a z = 1 tile over a z = 0 tile, where the row beside it toward the board's
		// middle is also filled at z = 0.
		Tile top = all.First(t => t.vector.z == 1 && Mahjong.map[new IVector(t.vector.x, t.vector.y, 0)] != null
			&& Mahjong.map[new IVector(t.vector.x, t.vector.y > Map.sizeMap.y / 2 ? t.vector.y - 1 : t.vector.y + 1, 0)] != null);
		Tile bottom = Mahjong.map[new IVector(top.vector.x, top.vector.y, 0)];
		pair = all.Where(t => t.vector.z == 0 && Math.Abs(t.vector.y - top.vector.y) > 1).Take(2).ToArray();
		// Only the covered stack and a pair from rows at least two away stay visible. Top and
		// bottom share icon 0, and the pair gets icon 1.
		foreach (Tile tile in all.Except(pair).Except(new[] { top, bottom }))
			tile.objectTile.SetActive(false);
		foreach (Tile tile in new[] { top, bottom, pair[0], pair[1] })
			tile.objectTile.GetComponent<SpriteRenderer>().sprite = Mahjong.icons[pair.Contains(tile) ? 1 : 0];
		Play.Remove(pair);
		// The map still holds 144 distinct tiles after the removal and the move.
		Assert.Equal(144, Mahjong.map.map.SelectMany(row => row).SelectMany(stack => stack).Where(t => t != null).Distinct().Count());
		Assert.Equal(new[] { bottom, top }.OrderBy(t => t.vector.y), Play.Pair().OrderBy(t => t.vector.y));
	}

	[Fact]
	public void ClearingTheBoardEntersAHighScoreInTheTable()
	{
		Play.Start();
		Play.NewGame();
		string screen = Play.Clear();
		Assert.Contains("New high score!", screen);
		Assert.Contains("\"" + Score.score + "\"", screen);
		Assert.True(Score.score > 20000);
		Assert.Contains("Enter your name", Player.Do("tap 400 300"));
		Play.Tap("textPlace");
		Player.Do("type Ann");
		Assert.StartsWith("== Menu", Play.Tap("ok"));
		Assert.Equal("Ann", PlayerPrefs.GetString("TopN1"));
		Assert.Equal(Score.score, PlayerPrefs.GetInt("Top1"));
		// The new score takes first place, which shifts 20000 to second and 19500 to third.
		Assert.Equal(19500, PlayerPrefs.GetInt("Top3"));
	}

	[Fact]
	public void RestartLaysOutAFreshBoardAndBackReturnsToTheMenu()
	{
		Play.Start();
		Play.NewGame();
		Map before = Mahjong.map;
		Tile[] pair = Play.Pair();
		Play.Tap(pair[0].objectTile);
		Play.Tap(pair[1].objectTile);
		Assert.Contains("\"New game?\"", Play.Tap("restart"));
		Play.Tap("yes");
		Player.Do("wait 0.1");
		Assert.NotSame(before, Mahjong.map);
		Assert.Equal(144, MapGenerator.GetLastTiles().Count);
		Assert.Equal("0", Text("score").text);

		Assert.Contains("Are you sure you want to exit?", Play.Tap("back"));
		Assert.StartsWith("== Menu", Play.Tap("yes"));
		Play.Tap("new game");
		// Escape on the screen reached by new game goes back to the menu.
		Assert.StartsWith("== Menu", Player.Do("key escape"));
	}

	[Fact]
	public void OneFingerPansWithinRangeAndTwoZoomBetweenLimits()
	{
		Play.Start();
		Play.NewGame();
		Transform board = Mahjong.mahjong.transform;
		Player.Do("drag 400 240 800 0");
		Assert.Equal(Mahjong.xRange, board.localPosition.x, 3);
		Assert.Equal(-Mahjong.yRange, board.localPosition.y, 3);
		// No tile sprite is highlighted, so the drag selected nothing.
		Assert.Equal(new string[0], MapGenerator.GetLastTiles().Select(Sprite).Where(n => n.Contains("svet")));
		Player.Do("pinch 400 240 50 700");
		Assert.Equal(1.5f, board.localScale.x, 3);
		Player.Do("pinch 400 240 700 10");
		Assert.Equal(0.8f, board.localScale.x, 3);
	}
}
