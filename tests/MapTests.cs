/*
 * Checks the board model directly: a generated layout holds 144 tiles, each kind in its count, and
 * survives a save-string round trip, and ClearDublicates keeps a tile only in its own cell.
 * Parallel runs are off for the whole assembly, since tests share static game state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapTests
{
	[Fact]
	public void RandomLayoutHoldsEveryKindInItsCountAndSurvivesTheMapString()
	{
		Play.Start();
		MapGenerator.GenerateMap(0, true, 11, 7, 5);
		Mahjong.map.HalfRespawn();
		// A set, so a tile found in several cells counts once.
		var tiles = new HashSet<Tile>();
		foreach (Tile[][] row in Mahjong.map.map)
			foreach (Tile[] stack in row)
				foreach (Tile tile in stack)
					if (tile != null)
						tiles.Add(tile);
		var counts = new int[42];
		foreach (Tile tile in tiles)
		{
			counts[tile.identifier]++;
			Assert.Same(tile, Mahjong.map[tile.vector]);
		}
		Assert.Equal(144, tiles.Count);
		for (int kind = 0; kind < 42; kind++)
			Assert.Equal(kind >= 12 && kind <= 15 || kind >= 34 && kind <= 37 ? 1 : 4, counts[kind]);

		string saved = Save.SaveMapToStr();
		Save.LoadMapFromStr(saved);
		var loaded = new HashSet<string>();
		foreach (Tile[][] row in Mahjong.map.map)
			foreach (Tile[] stack in row)
				foreach (Tile tile in stack)
					if (tile != null)
						loaded.Add(tile.SaveTileToStr());
		Assert.Equal(tiles.Select(t => t.SaveTileToStr()).OrderBy(t => t), loaded.OrderBy(t => t));
		Assert.Throws<FormatException>(() => Save.LoadMapFromStr(saved.Substring(0, saved.Length - 10)));
	}

	[Fact]
	public void ClearDublicatesDropsCellsThatAreNotTheTilesOwnOnEveryLayer()
	{
		MapGenerator.GenerateMap(0, false, 2, 1, 2);
		Tile low = new Tile(0, 0, 0, 1), high = new Tile(1, 0, 1, 2);
		// Each tile is put in its own cell and one foreign cell. The asserts show that low's own
		// cell is [0][0][0] and high's is [1][0][1].
		Mahjong.map.map[0][0][0] = Mahjong.map.map[1][0][0] = low;
		Mahjong.map.map[1][0][1] = Mahjong.map.map[0][0][1] = high;
		Mahjong.map.ClearDublicates();
		Assert.Same(low, Mahjong.map.map[0][0][0]);
		Assert.Same(high, Mahjong.map.map[1][0][1]);
		Assert.Null(Mahjong.map.map[1][0][0]);
		Assert.Null(Mahjong.map.map[0][0][1]);
	}
}
