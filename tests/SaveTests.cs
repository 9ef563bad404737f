/*
 * Saves and loads games through the save and load screens. SaveAs fills in the save dialog and
 * returns the screen shown after ok. Layout turns the remaining tiles into a sorted list of tile
 * strings, so two boards compare whatever the tile order. The tests cover overwriting, loading
 * back layout and score, the twenty-save limit, list scrolling and deleting a save.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static string SaveAs(string name)
	{
		Play.Tap("save");
		Play.Tap("textPlace");
		Player.Do("type " + name);
		return Play.Tap("ok");
	}

	static List<string> Layout()
	{
		return MapGenerator.GetLastTiles().Select(t => t.SaveTileToStr()).OrderBy(t => t).ToList();
	}

	[Fact]
	public void GameSavedAndSavedAgainLoadsBackWithItsRemovedTilesAndScore()
	{
		Play.Start();
		Play.NewGame();
		Play.Remove(Play.Pair());
		// Waiting 1.5 s lets the removed tiles disappear before the game is saved.
		Player.Do("wait 1.5");
		Assert.Contains("\"Saved\"", SaveAs("first"));
		Player.Do("tap 400 300");
		Play.Remove(Play.Pair());
		Player.Do("wait 1.5");
		Assert.Contains("\"Save again?\"", SaveAs("first"));
		Assert.Contains("\"Saved\"", Play.Tap("yes"));
		Player.Do("tap 400 300");
		Assert.Contains("\"Saved\"", SaveAs("second"));
		Player.Do("tap 400 300");
		Assert.Equal(new[] { "first", "second" }, Save.LoadAll());
		List<string> layout = Layout();
		int score = Score.score;
		// Two removed pairs leave 144 − 4 = 140 tiles.
		Assert.Equal(140, layout.Count);

		Play.Tap("back");
		Play.Tap("yes");
		string screen = Play.Tap("load game");
		Assert.Contains("name \"first\"", screen);
		Assert.Contains("name \"second\"", screen);
		// Tapping a save's row, the parent of its name text, selects it, and after 0.3 s its play
		// button shows.
		Play.Tap(Engine.Active().First(go => go.name == "name" && go.GetComponent<TextMesh>().text == "first").transform.parent.gameObject);
		screen = Player.Do("wait 0.3");
		Assert.Contains("btn_play [btn_play]", screen);
		Assert.StartsWith("== Game", Play.Tap("btn_play"));
		Player.Do("wait 0.1");
		Assert.Equal(layout, Layout());
		Assert.Equal(score, Score.score);
		Player.Do("wait 6");
		Play.Remove(Play.Pair());
		// After 6 s idle the pair earns the plain 200, with no quick bonus.
		Assert.Equal(score + 200, Score.score);
	}

	[Fact]
	public void TwentyFirstSaveHasNoSpaceAndTrashRebuildsTheList()
	{
		Play.Start();
		Play.NewGame();
		for (int i = 1; i <= 20; i++)
		{
			SaveAs("game" + i);
			Player.Do("tap 400 300");
		}
		// With twenty saves stored, a new name is refused and no file is written, but an existing
		// name can still be overwritten.
		Assert.Contains("\"No space\"", SaveAs("game21"));
		Assert.False(File.Exists(Save.GetPath("game21")));
		Player.Do("tap 400 300");
		Assert.Contains("\"Save again?\"", SaveAs("game5"));
		Assert.Contains("\"Saved\"", Play.Tap("yes"));
		Assert.True(File.Exists(Save.GetPath("game5")));
		Player.Do("tap 400 300");

		Play.Tap("back");
		Play.Tap("yes");
		Play.Tap("load game");
		Transform list = Engine.Active().First(go => go.name == "records").transform;
		Player.Do("drag 400 100 400 4000");
		// The lower scroll limit for twenty rows is (20 − 3) × 4.7 + 1.65 = 81.55, and the start
		// is 0.
		Assert.Equal((20 - 3) * 4.7f + 1.65f, list.position.y, 3);
		Player.Do("drag 400 300 400 -4000");
		Assert.Equal(0, list.position.y, 3);
		GameObject third = Engine.Active().First(go => go.name == "name" && go.GetComponent<TextMesh>().text == "game3").transform.parent.gameObject;
		Play.Tap(Engine.Active().First(go => go.name == "name" && go.GetComponent<TextMesh>().text == "game1").transform.parent.gameObject);
		Player.Do("wait 0.3");
		Play.Tap(third);
		Player.Do("wait 0.3");
		// Selecting game3 after game1 leaves only game3's trash button, so only one save is
		// selected at a time.
		Assert.Equal(new[] { "game3" }, Engine.Active().Where(go => go.name == "btn_trash").Select(go => go.transform.parent.FindChild("name").GetComponent<TextMesh>().text));
		string screen = Play.Tap("btn_trash");
		Assert.DoesNotContain("\"game3\"", screen);
		Assert.Equal(19, Engine.Active().Count(go => go.name == "record(Clone)"));
		Assert.DoesNotContain("game3", Save.LoadAll());
		Assert.False(File.Exists(Save.GetPath("game3")));
	}
}
