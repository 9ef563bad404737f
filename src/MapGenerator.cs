/*
 * Builds the random tile layout for a new game in the shared Mahjong.map. GenerateMap replaces the
 * map and Map.sizeMap. GenerateRandomMap then repeatedly draws a tile index and two free cells
 * from FoundRandomPlaces, which takes them from GetAvailibleList(false), and places them through
 * SetPlaces until every index's stock is used up. GetLastTiles and GetAvailibleList(true) query
 * the board for remaining tiles and currently free tiles.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MapGenerator
{
    private static int randomX = 0;
    private static int randomY = 0;
    private static int z = 0;
    public static float bot = 0.3f;
    /// <summary>
    /// step is computed from bot once, when the class is initialised; assigning bot later does not
    /// change step.
    /// </summary>
    public static float step = 1f - bot;

    public static void GenerateMap(int iIndex, bool random = false, int xMax = 0, int yMax = 0, int zMax = 0)
    {
        // sizeMap must be set before GenerateRandomMap runs, because the cell scans loop over its
        // bounds.
        Mahjong.map = new Map(xMax, yMax, zMax);
        Map.sizeMap = new IVector(xMax, yMax, zMax);

        if (random)
            GenerateRandomMap();
    }

	/// <summary>
	/// Places three fixed pairs: index 0 in two cells one apart in y, index 2 in two cells side by
	/// side in x, and index 1 on layers 1 and 2 of the same column. A pair whose cells are taken is
	/// skipped without notice.
	/// </summary>
	private static void GenerateTestMap()
	{
		SetPlaces(new IVector(3, 4, 0), new IVector(3, 5, 0), 0, -1);
		
		SetPlaces(new IVector(1, 4, 0), new IVector(2, 4, 0), 2, -1);

		SetPlaces(new IVector(3, 4, 2), new IVector(3, 4, 1), 1, -1);
    }

    private static void GenerateRandomMap()
    {
        var isNotReady = true;
        // tiles holds how many tiles of each of the 42 indices are still to be placed, starting
        // from GameData.TilesCount for the index's block.
        int[] tiles = new int[42];

        for (var x = 0; x < 42; x++)
            tiles[x] = GameData.TilesCount[GetTileType(x)];

        int random = 0;

        while (isNotReady)
        {
            // RoundToInt of value * 41 yields 0 to 41, with 0 and 41 each about half as likely as
            // the other values.
            random = Mathf.RoundToInt(Random.value * 41.0f);
            // With two or more left, a same-index pair is placed and the stock drops by two; if
            // SetPlaces refuses the cells, nothing changes and the loop draws again.
            if (tiles[random] > 1)
            {
                IVector v1, v2;
                FoundRandomPlaces(out v1, out v2);

                if (SetPlaces(v1, v2, random))
                {
                    tiles[random] -= 2;
                    TilePlay.countInst += 2;
                }
            }
            else if (tiles[random] == 1)
            {
                IVector v1, v2;
                FoundRandomPlaces(out v1, out v2);

                var random2 = Mathf.RoundToInt(Random.value * 3.0f);


                // A single remaining tile is paired with a different index from its own four-index
                // block that still has stock. Block 2 is indices 12 to 15 and block 5 is 34 to 37,
                // so random2 (0 to 3) is offset by 12 or 34. Example: random 13 can pair with 12,
                // 14 or 15, whichever still has a tile.
                if (GetTileType(random) == 2)
                {
                    while (random2 + 12 == random || tiles[random2 + 12] == 0)
                        random2 = Mathf.RoundToInt(Random.value * 3.0f);

                    random2 += 12;
                }
				if (GetTileType(random) == 5)
                {
					while (random2 + 34 == random || tiles[random2 + 34] == 0)
                        random2 = Mathf.RoundToInt(Random.value * 3.0f);
					
                    random2 += 34;
                }
                
                // On success, each of the two indices loses one tile; countInst grows by two for
                // every placed pair in both branches.
                if (SetPlaces(v1, v2, random, random2))
                {
                    tiles[random]--;
                    tiles[random2]--;
                    TilePlay.countInst += 2;
                }
            }

            
            // The loop ends only after a full pass finds the stock of every index at zero.
            isNotReady = false;

            for (var x = 0; x < 42; x++)
            {
                if (tiles[x] > 0)
                {
                    isNotReady = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Maps an index to its block by fixed bounds: 0–8 give 0, 9–11 give 1, 12–15 give 2, 16–24
    /// give 3, 25–33 give 4, 34–37 give 5, and 38 and above give 6. Example: 14 is not below 9 or
    /// 12 but is below 16, so it returns 2.
    /// </summary>
    private static int GetTileType(int iIndex)
    {
        if (iIndex - 9 < 0)
            return 0;
        if (iIndex - 12 < 0)
            return 1;
        if (iIndex - 16 < 0)
            return 2;
        if (iIndex - 25 < 0)
            return 3;
        if (iIndex - 34 < 0)
            return 4;
        if (iIndex - 38 < 0)
            return 5;
        return 6;
    }

    /// <summary>
    /// Returns false when either cell is already filled or both positions are the same cell.
    /// Otherwise it creates both Tile objects, and the second cell gets random2 when one is passed
    /// and random when it is not. The same-cell test also covers two picks that end up on one cell
    /// after the horizontal shifts in FoundRandomPlaces.
    /// </summary>
    private static bool SetPlaces(IVector place1, IVector place2, int random, int random2 = -1)
    {
        if (Mahjong.map[place1] != null || Mahjong.map[place2] != null || (place1.x == place2.x && place1.y == place2.y && place1.z == place2.z))
            return false;

        Mahjong.map[place1] = new Tile(place1.x, place1.y, place1.z, random);

        if (random2 == -1)
            Mahjong.map[place2] = new Tile(place2.x, place2.y, place2.z, random);
        else
            Mahjong.map[place2] = new Tile(place2.x, place2.y, place2.z, random2);

        return true;
    }

    /// <summary>
    /// Collects tiles whose objects are still active, in x, then y, then z order. With withAnim
    /// true, tiles flagged animDestroy are left out; with false, they are kept.
    /// </summary>
    public static List<Tile> GetLastTiles(bool withAnim = true)
    {
        var tiles = new List<Tile>();

        for (var x = 0; x < Map.sizeMap.x; x++)
            for (var y = 0; y < Map.sizeMap.y; y++)
                for (var z = 0; z < Map.sizeMap.z; z++)
                    if (Mahjong.map.map[x][y][z] != null && Mahjong.map.map[x][y][z].objectTile.activeSelf)
                        if (!Mahjong.map.map[x][y][z].animDestroy && withAnim || !withAnim)
                            tiles.Add(Mahjong.map.map[x][y][z]);

        return tiles;
    }

    /// <summary>
    /// With inTiles true, lists occupied cells whose tiles can be taken: the tile is active, is not
    /// being destroyed, has no live closeTiles neighbour one layer above, and has fewer than two
    /// live neighbours on its own layer. With false, lists empty cells that can take a tile: the
    /// cell is on layer 0 or sits on a filled cell, and it lies at the left or right grid edge or
    /// next to at least one empty cell in x.
    /// </summary>
    public static List<IVector> GetAvailibleList(bool inTiles)
    {
        var aList = new List<IVector>();

        if (inTiles)
        {
            for (var x = 0; x < Map.sizeMap.x; x++)
                for (var y = 0; y < Map.sizeMap.y; y++)
                    for (var z = 0; z < Map.sizeMap.z; z++)
                    {
                        var curTile = Mahjong.map.map[x][y][z];
                        if (curTile != null && curTile.objectTile.activeSelf && !curTile.animDestroy)
                        {
                            var counter = 0;
                            var addRec = true;

                            foreach (var a in curTile.closeTiles)
                            {
                                // Each closeTiles entry is dereferenced without a null check, so
                                // it must address an existing tile; a neighbour that is inactive
                                // or being destroyed no longer blocks.
                                if (Mahjong.map[a].objectTile.activeSelf && !Mahjong.map[a].animDestroy)
                                {
                                    if (a.z - 1 == curTile.vector.z)
                                    {
                                        addRec = false;
                                        break;
                                    }
                                    else if (a.z == curTile.vector.z)
                                        counter++;
                                }
                            }
                            // Two live neighbours on the same layer mean both sides are taken.
                            // Example: live tiles at x-1 and x+1 make counter 2 and exclude the
                            // tile, while one neighbour leaves it free.
                            if (counter == 2)
                                addRec = false;

                            if (addRec)
                                aList.Add(new IVector(x, y, z));
                        }
                    }
        }
        else
            for (var x = 0; x < Map.sizeMap.x; x++)
                for (var y = 0; y < Map.sizeMap.y; y++)
                    for (var z = 0; z < Map.sizeMap.z; z++)
                        if (Mahjong.map.map[x][y][z] == null)
                        {
                            // z - 1 and x ± 1 are read only after the z == 0 and edge tests fail,
                            // so the scan stays inside the grid. Example: (2, y, 0) between filled
                            // (1, y, 0) and (3, y, 0) is left out.
                            if (z == 0 || Mahjong.map.map[x][y][z - 1] != null)
                                if (x == 0 || x == Map.sizeMap.x - 1)
                                    aList.Add(new IVector(x, y, z));
                                else if (Mahjong.map.map[x - 1][y][z] == null || Mahjong.map.map[x + 1][y][z] == null)
                                    aList.Add(new IVector(x, y, z));
                        }

        return aList;
    }


    private static void FoundRandomPlaces(out IVector place1, out IVector place2)
    {
        var curAList = GetAvailibleList(false);

        if (curAList.Count > 1)
        {
            // The index is RoundToInt of value times Count - 1; with two cells, each index comes
            // up about half the time.
            var curIndex = Mathf.RoundToInt(Random.value * (curAList.Count - 1));

            // From difficulty 2 upward (label 3), MoveTo is applied to a pick to shift it one
            // column toward a filled cell two columns away, but only when the cell in between and
            // the cell on the far side are empty. On layer 0 the first branch always applies, so
            // only a leftward shift is tried there. The rightward branch is reached only on upper
            // layers whose lower-left cell is empty.
            if (Map.difficult > 1)
            {
                if (curAList[curIndex].z == 0 || Mahjong.map[new IVector(curAList[curIndex].x - 1, curAList[curIndex].y, curAList[curIndex].z - 1)] != null)
                {
                    if (Mahjong.map[new IVector(curAList[curIndex].x - 2, curAList[curIndex].y, curAList[curIndex].z)] != null && Mahjong.map[new IVector(curAList[curIndex].x - 1, curAList[curIndex].y, curAList[curIndex].z)] == null && Mahjong.map[new IVector(curAList[curIndex].x + 1, curAList[curIndex].y, curAList[curIndex].z)] == null && curAList[curIndex].x > 0)
                        curAList[curIndex].MoveTo(-1, 0, 0);
                }
                else if (curAList[curIndex].z == 0 || Mahjong.map[new IVector(curAList[curIndex].x + 1, curAList[curIndex].y, curAList[curIndex].z - 1)] != null)
                {
                    if (Mahjong.map[new IVector(curAList[curIndex].x + 2, curAList[curIndex].y, curAList[curIndex].z)] != null && Mahjong.map[new IVector(curAList[curIndex].x + 1, curAList[curIndex].y, curAList[curIndex].z)] == null && Mahjong.map[new IVector(curAList[curIndex].x - 1, curAList[curIndex].y, curAList[curIndex].z)] == null && curAList[curIndex].x + 1 < Map.sizeMap.x)
                        curAList[curIndex].MoveTo(1, 0, 0);
                }
            }

            // The second pick is redrawn until its index differs from the first, then gets the
            // same shift.
            var curIndexOut = Mathf.RoundToInt(Random.value * (curAList.Count - 1));
            while (curIndexOut == curIndex)
                curIndexOut = Mathf.RoundToInt(Random.value * (curAList.Count - 1));

            if (Map.difficult > 1)
            {
                if (curAList[curIndexOut].z == 0 || Mahjong.map[new IVector(curAList[curIndexOut].x - 1, curAList[curIndexOut].y, curAList[curIndexOut].z - 1)] != null)
                {
                    if (Mahjong.map[new IVector(curAList[curIndexOut].x - 2, curAList[curIndexOut].y, curAList[curIndexOut].z)] != null && Mahjong.map[new IVector(curAList[curIndexOut].x - 1, curAList[curIndexOut].y, curAList[curIndexOut].z)] == null && Mahjong.map[new IVector(curAList[curIndexOut].x + 1, curAList[curIndexOut].y, curAList[curIndexOut].z)] == null && curAList[curIndexOut].x > 0)
                        curAList[curIndexOut].MoveTo(-1, 0, 0);
                }
                else if (curAList[curIndexOut].z == 0 || Mahjong.map[new IVector(curAList[curIndexOut].x + 1, curAList[curIndexOut].y, curAList[curIndexOut].z - 1)] != null)
                {
                    if (Mahjong.map[new IVector(curAList[curIndexOut].x + 2, curAList[curIndexOut].y, curAList[curIndexOut].z)] != null && Mahjong.map[new IVector(curAList[curIndexOut].x + 1, curAList[curIndexOut].y, curAList[curIndexOut].z)] == null && Mahjong.map[new IVector(curAList[curIndexOut].x - 1, curAList[curIndexOut].y, curAList[curIndexOut].z)] == null && curAList[curIndexOut].x + 1 < Map.sizeMap.x)
                        curAList[curIndexOut].MoveTo(1, 0, 0);
                }
            }

            while (curIndexOut == curIndex)
            {
                while (curIndexOut == curIndex)
                    curIndexOut = Mathf.RoundToInt(Random.value * (curAList.Count - 1));

                if (Map.difficult > 1)
                {
                    if (curAList[curIndexOut].z == 0 || Mahjong.map[new IVector(curAList[curIndexOut].x - 1, curAList[curIndexOut].y, curAList[curIndexOut].z - 1)] != null)
                    {
                        if (Mahjong.map[new IVector(curAList[curIndexOut].x - 2, curAList[curIndexOut].y, curAList[curIndexOut].z)] != null && Mahjong.map[new IVector(curAList[curIndexOut].x - 1, curAList[curIndexOut].y, curAList[curIndexOut].z)] == null && Mahjong.map[new IVector(curAList[curIndexOut].x + 1, curAList[curIndexOut].y, curAList[curIndexOut].z)] == null && curAList[curIndexOut].x > 0)
                            curAList[curIndexOut].MoveTo(-1, 0, 0);
                    }
                    else if (curAList[curIndexOut].z == 0 || Mahjong.map[new IVector(curAList[curIndexOut].x + 1, curAList[curIndexOut].y, curAList[curIndexOut].z - 1)] != null)
                    {
                        if (Mahjong.map[new IVector(curAList[curIndexOut].x + 2, curAList[curIndexOut].y, curAList[curIndexOut].z)] != null && Mahjong.map[new IVector(curAList[curIndexOut].x + 1, curAList[curIndexOut].y, curAList[curIndexOut].z)] == null && Mahjong.map[new IVector(curAList[curIndexOut].x - 1, curAList[curIndexOut].y, curAList[curIndexOut].z)] == null && curAList[curIndexOut].x + 1 < Map.sizeMap.x)
                            curAList[curIndexOut].MoveTo(1, 0, 0);
                    }
                }
            }
            place1 = curAList[curIndex];
            place2 = curAList[curIndexOut];
        }
        else
        {
            // With fewer than two free cells, IncZ is called on the map before searching again;
            // the recursion stops only once the list holds two or more cells.
            Mahjong.map.IncZ();
            FoundRandomPlaces(out place1, out place2);
        }
    } 
}
