/*
 * Holds the board as a jagged x-by-y-by-z grid of Tile references, with the grid size kept in the
 * static sizeMap shared by every Map. Once tiles are placed, the game code calls InitAll and
 * AllSetActive, for new boards HalfRespawn and ClearDublicates, and then PreInit, which fills each
 * tile's closeTiles. ShakeTiles reshuffles the remaining tiles when no move exists, using Swap and
 * the stacking test InOnePiramide over those closeTiles. Delete destroys every tile object and
 * drops the grid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Map
{
    /// <summary>
    /// Indexed [x][y][z], with null for an empty cell.
    /// </summary>
    public Tile[][][] map;
    /// <summary>
    /// Static, so every Map instance and every loop here uses the same bounds, and IncZ changes
    /// them for all instances.
    /// </summary>
    public static IVector sizeMap;
	public int currentStep;
	public static int difficult = 3;
	
	public Map(int xMax, int yMax, int zMax)
	{
		map = new Tile[xMax][][];
		for (int i=0; i<xMax; i++) {
			map[i] = new Tile[yMax][];
			for (int j=0; j<yMax; j++) {
				map[i][j] = new Tile[zMax];
			}
		}
		currentStep = -1;
	}
	/// <summary>
	/// A cell keeps its tile only if the tile's vector equals that cell's coordinates. A reference
	/// to the same tile left in any other cell is cleared, so each tile stays only in its own cell.
	/// </summary>
	public void ClearDublicates() {
		for (int i=0; i<sizeMap.x; i++) {
			for (int j=0; j<sizeMap.y; j++) {
				for (int k=0; k<sizeMap.z; k++) {
					if (map[i][j][k] != null && map[i][j][k].vector != new IVector(i, j, k)) {
						map[i][j][k] = null;
					}
				}
			}
		}
	}
	/// <summary>
	/// Exchanges the GameObject and identifier between two Tile entries, then calls Reposition on
	/// both. The entries and their vectors stay in their cells. Both cells must be occupied.
	/// </summary>
	void Swap(IVector one, IVector two) {
		Tile first = map[one.x][one.y][one.z];
		Tile second = map[two.x][two.y][two.z];
		GameObject swap = first.objectTile;
		first.objectTile = second.objectTile;
		second.objectTile = swap;
		int swapInt = first.identifier;
		first.identifier = second.identifier;
		second.identifier = swapInt;
		first.Reposition();
		second.Reposition();
	}
	public void ShakeTiles() {
		List<IVector> availible = MapGenerator.GetAvailibleList(true);
		List<Tile> last = MapGenerator.GetLastTiles(true);
		int count = last.Count;
		// Nothing to shuffle when no tiles remain.
		if (count == 0) {
			return;
		}
		// With fewer than two available positions, the first available tile is moved instead of
		// shuffled. It is unlinked from the remaining tiles' neighbour lists, taken out of its
		// cell, shifted one row toward the middle in y and dropped to layer 0.
		if (availible.Count < 2) {
			Tile lone = Mahjong.map[availible[0]];
			for (int i=0; i<count; i++) {
				if (lone != last[i]) {
					last[i].DeleteFromCloseTiles(lone);
				}
			}
			Mahjong.map[lone.vector] = null;
			IVector from = new IVector(lone.vector.x, lone.vector.y, lone.vector.z);
			// Integer half: with sizeMap.y = 7, 7 / 2 = 3, so y = 4 becomes 3 and y = 3 becomes 4.
			if (lone.vector.y > sizeMap.y / 2) {
				lone.vector.y--;
			} else {
				lone.vector.y++;
			}
			lone.vector.z = 0;
			// A tile already out of play in that cell takes the freed one, so it stays on the map.
			Tile other = Mahjong.map[lone.vector];
			if (other != null) {
				other.vector = from;
				Mahjong.map[from] = other;
			}
			Mahjong.map[lone.vector] = lone;
			lone.Reposition();
			if (TilePlay.NoMoves()) {
				ShakeTiles();
			}
			return;
		}
		// Orders the remaining tiles by ascending identifier before the random pairing.
		for (int i=0; i<count-1; i++) {
			for (int j=i+1; j<count; j++) {
				if (last[i].identifier > last[j].identifier) {
					Tile tmp = last[i];
					last[i] = last[j];
					last[j] = tmp;
				}
			}
		}
		int[] shuffle = new int[count];
		bool[] check = new bool[count];
		for(int i=0; i<count; i++) {
			check[i] = false;
		}
		for (int i=0; i<count; i++) {
			// The % count keeps r inside the array even if Random.value returns exactly 1.
			// Redrawing while check[r] is set yields a permutation; for example, count 4 could
			// give shuffle = {2, 0, 3, 1}.
			int r = Mathf.FloorToInt(UnityEngine.Random.value * count) % count;
			while (check[r]) {
				r = Mathf.FloorToInt(UnityEngine.Random.value * count) % count;
			}
			shuffle[i] = r;
			check[r] = true;
		}
		for (int i=0; i<count; i++) {
			// Pairs where one tile is stacked on the other are left alone. Checking both
			// directions covers either tile being the lower one.
			if (!InOnePiramide(last[i], last[shuffle[i]]) && !InOnePiramide(last[shuffle[i]], last[i])) {
				Swap(last[i].vector, last[shuffle[i]].vector);
			}
		}
		// Both branches call ShakeTiles again while TilePlay.NoMoves reports no move, so the
		// method returns only once a move exists.
		if (TilePlay.NoMoves()) {
			ShakeTiles();
		}
	}
	/// <summary>
	/// Depth-first walk over closeTiles that skips entries on one's own layer, so only the tiles
	/// PreInit recorded above are followed. Returns true if two can be reached by climbing, either
	/// directly or through intermediate tiles.
	/// </summary>
	bool InOnePiramide(Tile one, Tile two) {
		foreach (IVector ivector in one.closeTiles) {
			if (ivector.z == one.vector.z) {
				continue;
			}
			if (map[ivector.x][ivector.y][ivector.z] == two) {
				return true;
			}
			if (InOnePiramide(map[ivector.x][ivector.y][ivector.z], two)) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Adds one empty layer on top. sizeMap.z grows first, the new grid is sized to it, and old
	/// layers 0 to z-2 are copied across by reference.
	/// </summary>
	public void IncZ() {
		sizeMap.z++;
		Tile[][][] tmp = new Tile[sizeMap.x][][];
		for (int i=0; i<sizeMap.x; i++) {
			tmp[i] = new Tile[sizeMap.y][];
			for (int j=0; j<sizeMap.y; j++) {
				tmp[i][j] = new Tile[sizeMap.z];
			}
		}
		for (int i=0; i<sizeMap.x; i++) {
			for (int j=0; j<sizeMap.y; j++) {
				for (int k=0; k<sizeMap.z-1; k++) {
					tmp[i][j][k] = map[i][j][k];
				}
			}
		}
		map = tmp;
	}
    public Tile this[IVector iIndex]
    {
        get
        {
            // Out-of-range coordinates read as null, so callers can probe neighbours past the
            // board's edges without checking first.
            if (iIndex.x < 0 || iIndex.x >= sizeMap.x ||
                iIndex.y < 0 || iIndex.y >= sizeMap.y ||
                iIndex.z < 0 || iIndex.z >= sizeMap.z)
            {
                return null;
            }
            return map[iIndex.x][iIndex.y][iIndex.z];
        }
        set
        {
            if (iIndex.x < 0 || iIndex.x >= sizeMap.x ||
                iIndex.y < 0 || iIndex.y >= sizeMap.y ||
                iIndex.z < 0 || iIndex.z >= sizeMap.z)
            {
				Debug.Log(iIndex.x + " " + iIndex.y + " " + iIndex.z);
            }
            map[iIndex.x][iIndex.y][iIndex.z] = value;
        }
    }
    public Tile this[GameObject iIndexTile]
    {
        get
        {
			// Linear search over every cell in x, y, z order. Returns the first tile showing this
			// GameObject, or null.
			for (int i=0; i<sizeMap.x; i++) {
				for (int j=0; j<sizeMap.y; j++) {
					for (int k=0; k<sizeMap.z; k++) {
						if (map[i][j][k] != null && map[i][j][k].objectTile == iIndexTile) {
							return map[i][j][k];
						}
					}
				}
			}
            return null;
        }
        set
        {
            // Replaces only the first matching cell, and does nothing if no tile shows the object.
            for (int i=0; i<sizeMap.x; i++) {
				for (int j=0; j<sizeMap.y; j++) {
					for (int k=0; k<sizeMap.z; k++) {
						if (map[i][j][k] != null && map[i][j][k].objectTile == iIndexTile) {
							map[i][j][k] = value;
							return;
						}
					}
				}
			}
        }
    }
    public void AllSetActive()
    {
        for (int i = 0; i < sizeMap.x; i++)
        {
            for (int j = 0; j < sizeMap.y; j++)
            {
                for (int k = 0; k < sizeMap.z; k++)
                {
                    if (map[i][j][k] != null)
                        map[i][j][k].objectTile.SetActive(true);
                }
            }
        }
    }

    public void HalfRespawn()
    {
        // Walks layers from the top down to 1 and, in each row, finds runs of consecutive occupied
        // cells along x. A run is processed only when an empty cell ends it, so a run that reaches
        // the last column is not processed.
        for (int k = sizeMap.z - 1; k > 0; k--)
        {
            for (int j = 0; j < sizeMap.y; j++)
            {
                int begin = -1, end;
                for (int i = 0; i < sizeMap.x; i++)
                {
                    if (map[i][j][k] != null)
                    {
                        if (begin == -1)
                        {
                            begin = i;
                        }
                    }
                    else
                    {
                        if (begin != -1)
                        {
                            end = i - 1;
                            int myOffSetL = 0;
                            int myOffSetR = 0;
                            // Counts how far the layer below extends past the run on each side,
                            // stopping at the first empty cell below. If a tile on the run's own
                            // layer is met first, the count backs off by one.
                            for (; begin - myOffSetL - 1 >= 0; myOffSetL++)
                            {
                                if (map[begin - myOffSetL - 1][j][k - 1] == null)
                                    break;
                                else
                                {
                                    if (map[begin - myOffSetL - 1][j][k] != null)
                                    {
                                        myOffSetL--;
                                        break;
                                    }
                                }

                            }
                            for (; end + myOffSetR + 1 < sizeMap.x; myOffSetR++)
                            {
                                if (map[end + myOffSetR + 1][j][k - 1] == null)
                                    break;
                                else
                                {
                                    if (map[end + myOffSetR + 1][j][k] != null)
                                    {
                                        myOffSetR--;
                                        break;
                                    }
                                }
                            }

                            // Shifts the run by the difference in half steps. Example: a run at x
                            // = 3..5, with the layer below filled at 2..7 and the run's layer
                            // otherwise empty, gives myOffSetL 1 and myOffSetR 2, so offset 1
                            // moves it one half step right. A layer below at 1..7 gives 2 and 2,
                            // offset 0, and no move.
                            HalfRespawnX(j, k, begin, end, myOffSetR - myOffSetL);
                            begin = -1;
                        }
                    }
                }
            }
        }
    }
    private void HalfRespawnX(int y, int z, int xLeft, int xRight, int offset)
    {
		if (offset == 0) {
			return;
		}

        int left_right;
        if (offset < 0)
        {
            offset *= -1;
            left_right = -1;
        }
        else
        {
            left_right = 1;
        }

        // Moves the run and every tile above it within the same x range, layer by layer from z
        // upward.
        for (int k = z; k < sizeMap.z; k++)
        {
            // Starts from the end the tiles move toward, so for a rightward shift xRight is
            // handled first and each tile moves before the one behind it.
            int i = left_right > 0 ? xRight : xLeft;
            for (; left_right > 0 ? i >= xLeft: i <= xRight; i -= left_right)
            {
                if (map[i][y][k] != null)
                {
                    for (int oi = 0; oi < offset; oi++)
                    {
                        map[i][y][k].GoHalfWithoutCheck(left_right, 0);
                    }
                    map[i][y][k].Reposition();
                    // The tile's vector.x no longer equals column i, so this cell is cleared.
                    if (map[i][y][k].vector.x != i)
                    {
                        map[i][y][k] = null;
                    }
                }
            }
        }
    }
    public void InitAll()
    {
        for (int i = 0; i < sizeMap.x; i++)
            for (int j = 0; j < sizeMap.y; j++)
                for (int k = 0; k < sizeMap.z; k++)
                {
                    if (map[i][j][k] != null)
                    {
                        map[i][j][k].InitTile();
                    }
                }
	}

    public void PreInit()
    {
        for (int k = 0; k < sizeMap.z; k++)
        {
            for (int i = 0; i < sizeMap.x; i++)
            {
                for (int j = 0; j < sizeMap.y; j++)
                {
                    if (map[i][j][k] != null)
                    {

                        // A tile without offsetX records the tile directly above it, the
                        // above-left tile when that tile has offsetX, and its left and right
                        // neighbours on the same layer. So an offsetX tile at column i is treated
                        // as reaching over column i+1. Edge columns skip the missing side.
                        if (map[i][j][k].offsetX == false)
                        {
                            if (k < sizeMap.z - 1)
                                if (map[i][j][k + 1] != null)
                                {
                                    map[i][j][k].closeTiles.Add(new IVector(i, j, k + 1));
                                }
                            if (i > 0)
                            {
                                if (k < sizeMap.z - 1)
                                    if (map[i - 1][j][k + 1] != null)
                                        if (map[i - 1][j][k + 1].offsetX == true)
                                        {
                                            map[i][j][k].closeTiles.Add(new IVector(i - 1, j, k + 1));
                                        }
                                if (map[i - 1][j][k] != null)
                                {
                                    map[i][j][k].closeTiles.Add(new IVector(i - 1, j, k));
                                }
                            }
                            if (i < sizeMap.x - 1)
                            {
                                if (map[i + 1][j][k] != null)
                                    map[i][j][k].closeTiles.Add(new IVector(i + 1, j, k));
                            }

                        }
                        else
                        {
                            // Mirror case: an offsetX tile records the tile above it, the
                            // above-right tile when that tile lacks offsetX, and both same-layer
                            // neighbours.
                            if (k < sizeMap.z - 1)
                                if (map[i][j][k + 1] != null)
                                {
                                    map[i][j][k].closeTiles.Add(new IVector(i, j, k + 1));
                                }
                            if (i < sizeMap.x - 1)
                            {
                                if (k < sizeMap.z - 1)
                                    if (map[i + 1][j][k + 1] != null)
                                        if (map[i + 1][j][k + 1].offsetX == false)
                                        {
                                            map[i][j][k].closeTiles.Add(new IVector(i + 1, j, k + 1));
                                        }
                                if (map[i + 1][j][k] != null)
                                {
                                    map[i][j][k].closeTiles.Add(new IVector(i + 1, j, k));
                                }
                            }
                            if (i > 0)
                            {
                                if (map[i - 1][j][k] != null)
                                {
                                    map[i][j][k].closeTiles.Add(new IVector(i - 1, j, k));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
	/// <summary>
	/// Destroys each tile's GameObject, empties every cell and drops the grid, so this Map must not
	/// be indexed afterward. sizeMap is left unchanged.
	/// </summary>
	public void Delete() {
		for (int k=0; k<sizeMap.z; k++) {
			for (int i=0; i<sizeMap.x; i++) {
				for (int j=0; j<sizeMap.y; j++) {
					if (map[i][j][k] != null) {
						UnityEngine.GameObject.Destroy(map[i][j][k].objectTile);
						map[i][j][k] = null;
					}
				}
			}
		}
		map = null;
	}
}
