/*
 * Checks the help, top-ten and rate-us screens through the in-process player. Help text and its
 * seven sprite pictures are read back from the active objects in both languages, and scrolling is
 * checked against the clamped page position. The top table is checked with one inserted score.
 * Finish plays a board to the end and enters a name, and the third finish brings up the rate-us
 * dialog.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PagesTests
{
	static string[] Sprites(GameObject picture)
	{
		// Reads the sprites of the picture's first nine children and drops empty ones, so shorter
		// rows give fewer names.
		return Enumerable.Range(0, 9).Select(i => picture.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite)
			.Where(s => s != null).Select(s => s.name).ToArray();
	}

	static string[] Row(params int[] kinds)
	{
		return kinds.Select(k => "list_" + k).ToArray();
	}

	[Fact]
	public void HelpPageShowsTheWrittenRulesWithTheirPicturesInBothLanguagesAndScrolls()
	{
		Play.Start();
		string screen = Play.Tap("help");
		Assert.StartsWith("== Help", screen);
		Assert.Contains("text \"Mahjong is a board\\n", screen);
		Assert.Contains("\\n- 3 suits – Dots", screen);
		Assert.DoesNotContain("%", screen);
		// Sorting by descending y lists the pictures top to bottom, in the order of the expected
		// rows.
		GameObject[] pictures = Engine.Active().Where(go => go.GetComponent<HelpSpriteManager>() != null).OrderByDescending(go => go.transform.position.y).ToArray();
		Assert.Equal(new[] {
			Row(25, 26, 27, 28, 29, 30, 31, 32, 33), Row(0, 1, 2, 3, 4, 5, 6, 7, 8), Row(16, 17, 18, 19, 20, 21, 22, 23, 24),
			Row(38, 39, 40, 41), Row(9, 10, 11), Row(12, 13, 14, 15), Row(34, 35, 36, 37) }, pictures.Select(Sprites));

		Transform page = Engine.Active().First(go => go.name == "page").transform;
		string text = page.FindChild("text").GetComponent<TextMesh>().text;
		int lines = text.Count(c => c == '\n');
		Assert.DoesNotContain("shadow top", screen);
		Assert.Contains("tile 0 [list_25]", Player.Do("drag 400 100 400 650"));
		screen = Player.Do("drag 400 100 400 4000");
		// A far drag stops at the lower limit 6 + (lines − 10) × 1.2 + 0.75. With 30 line breaks
		// that is 6 + 24 + 0.75 = 30.75.
		Assert.Equal(6 + (lines - 10) * 1.2f + 0.75f, page.localPosition.y, 3);
		Assert.Contains("shadow top", screen);
		Player.Do("drag 400 300 400 -4000");
		Assert.Equal(6, page.localPosition.y, 3);
		Assert.StartsWith("== Menu", Play.Tap("back"));

		// The locale is set only around Play.Start and cleared before the help tap, so later
		// starts are back in English.
		Environment.SetEnvironmentVariable("LC_ALL", "ru_RU.UTF-8");
		Play.Start();
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Assert.Contains("text \"Пасьянс маджонг —\\n", Play.Tap("help"));
		Assert.Equal(7, Engine.Active().Count(go => go.GetComponent<HelpSpriteManager>() != null));
	}

	[Fact]
	public void HelpInAGameShowsTheRulesOverTheBoardAndBackReturnsToIt()
	{
		Play.Start();
		Play.NewGame();
		Map map = Mahjong.map;
		string screen = Play.Tap("help");
		Assert.StartsWith("== Game", screen);
		Assert.Contains("Mahjong is a board", screen);
		Assert.DoesNotContain("tile(Clone)", screen);
		screen = Play.Tap("back");
		Assert.Contains("tile(Clone)", screen);
		Assert.DoesNotContain("Mahjong is a board", screen);
		// Back must return to the same Map object, not lay out a new game.
		Assert.Same(map, Mahjong.map);
	}

	[Fact]
	public void TopTableListsAScoreInItsPlaceAndScrollsWithinLimits()
	{
		Play.Start();
		Score.ResetScore(18200, "Zed");
		Play.Tap("top");
		string[] rows = Engine.Active().Where(go => go.name == "row(Clone)").OrderByDescending(go => go.transform.position.y)
			.Select(go => go.transform.FindChild("number").GetComponent<SpriteRenderer>().sprite.name + " " + go.transform.FindChild("name").GetComponent<TextMesh>().text + " " + go.transform.FindChild("score").GetComponent<TextMesh>().text).ToArray();
		Assert.Equal(10, rows.Length);
		// The table runs from 20000 down to 15500 in steps of 500, so 18200 goes below 18500 as
		// fifth. 18000 moves to sixth with the name now stored under TopN6, and 15500 falls off,
		// leaving 16000 last.
		Assert.Equal("number 5 Zed 18200", rows[4]);
		Assert.Equal("number 6 " + PlayerPrefs.GetString("TopN6") + " 18000", rows[5]);
		Assert.EndsWith(" 16000", rows[9]);
		Transform top = Engine.Active().First(go => go.name == "top").transform;
		Player.Do("drag 400 100 400 4000");
		// The upper scroll limit for ten rows is (10 − 3) × 3.5 − 1.9 + 4.4 = 27, and the start
		// position is 4.4.
		Assert.Equal((10 - 3) * 3.5f - 1.9f + 4.4f, top.position.y, 3);
		Player.Do("drag 400 300 400 -4000");
		Assert.Equal(4.4f, top.position.y, 3);
		Assert.StartsWith("== Menu", Play.Tap("back"));
	}

	static void Finish()
	{
		Play.NewGame();
		Play.Clear();
		Player.Do("tap 400 300");
		Play.Tap("textPlace");
		Player.Do("type Me");
		Play.Tap("ok");
	}

	[Fact]
	public void RateUsComesAtTheThirdFinishedGameOnlyAndOpensTheStorePage()
	{
		Play.Start();
		Finish();
		Finish();
		Assert.DoesNotContain("Rate us", Player.Print());
		Finish();
		string screen = Player.Print();
		Assert.Contains("\"Rate us\"", screen);
		Assert.DoesNotContain("\"New game\"", screen);
		var output = new System.IO.StringWriter();
		// The store link is printed to standard output, so output is captured here. A fresh
		// auto-flushing writer on stdout is put back afterwards.
		Console.SetOut(output);
		screen = Play.Tap("yes");
		Console.SetOut(new System.IO.StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.StartsWith("open market://", output.ToString());
		Assert.Contains("\"New game\"", screen);
		Assert.DoesNotContain("Rate us", screen);
		Play.Tap("top");
		Assert.DoesNotContain("Rate us", Play.Tap("back"));
	}
}
