/*
 * Holds one board tile: its grid position, half-step offsets, sprite identifier, the positions of
 * touching tiles and its GameObject. Reposition turns the grid position into a local position
 * under Tile.table and writes the tile back into Mahjong.map at its vector, so every move goes
 * through it. Tiles serialize to a binary record or six text tokens, which Save reads and writes
 * in the same field order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class Tile
{
    /// <summary>
    /// Reposition scales grid steps by X_CONST and Y_CONST and shifts each higher layer by the _Z
    /// values.
    /// </summary>
    public const float X_CONST = 1.253f;
    public const float X_CONST_Z = -0.200f;
    public const float Y_CONST = 1.57f;
    public const float Y_CONST_Z = 0.200f;
    public bool animDestroy;
    public IVector vector;
    /// <summary>
    /// Positions recorded by AddUpTile; TilePlay.Avalible counts active ones on the same layer and
    /// rejects any one layer above.
    /// </summary>
    public List<IVector> closeTiles;
    /// <summary>
    /// When set, the tile sits half a step past vector on that axis (Reposition adds 0.5).
    /// </summary>
    public bool offsetX;
    public bool offsetY;
    public int identifier;
    public GameObject objectTile;
    /// <summary>
    /// Parent transform for every tile object; it must be set before InitTile.
    /// </summary>
    public static Transform table;
    /// <summary>
    /// Active state to restore in Save.ResetActivations; the binary form stores it and the string
    /// form always sets true.
    /// </summary>
    public bool activeWhenLoad = true;
    public Tile(int x, int y, int z, int id)
	{
        vector = new IVector(x, y, z);
        closeTiles = new List<IVector>();
        identifier = id;
        offsetX = offsetY = false;
    }
    public void AddUpTile(Tile tile)
    {
        closeTiles.Add(tile.vector);
    }
    /// <summary>
    /// Looks up each stored position in Mahjong.map and removes only the first entry whose cell
    /// currently holds this tile.
    /// </summary>
    public void DeleteFromCloseTiles(Tile tile)
    {
        for (int i = 0; i < closeTiles.Count; i++)
        {
            if (Mahjong.map[closeTiles[i]] == tile)
            {
                closeTiles.RemoveAt(i);
                break;
            }
        }
    }

    //true - успех // false - неудача
    public bool SaveTile(BinaryWriter writer)
    {
        // Any exception, such as a null objectTile or a closed stream, becomes false.
        try
        {
            writer.Write(vector.x);
            writer.Write(vector.y);
            writer.Write(vector.z);
            writer.Write(offsetX);
            writer.Write(offsetY);
            writer.Write(identifier);
            writer.Write(objectTile.activeSelf);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Each call moves half a step per axis, so a position is vector plus 0.5 when offset. Example:
    /// x 3 unoffset with xOff -1 becomes x 2 offset, that is 2.5; xOff 1 from there turns the
    /// offset off and restores x 3. Each moved axis calls Reposition, so a diagonal move
    /// repositions twice.
    /// </summary>
    public void GoHalfWithoutCheck(int xOff, int yOff)//xOff - (1 - вправо, 0 - никак, -1 - влево), yOff - (1 - вправо, 0 - никак, -1 - влево)
    {
        if(xOff == -1)
        {
            offsetX = !offsetX;
            if (offsetX == true)
            {
                vector.x--;
            }
            Reposition();
        }
        if (xOff == 1)
        {
            offsetX = !offsetX;           
            
            if (offsetX == false)
            {
                vector.x++;
            }
            Reposition();
        }
        if (yOff == -1)
        {
            offsetY = !offsetY;           
            
            if (offsetY == true)
            {
                vector.y--;
            }
            Reposition();
        }
        if (yOff == 1)
        {
            offsetY = !offsetY;           
            
            if (offsetY == false)
            {
                vector.y++;
            }
            Reposition();
        }
    }
    public void Reposition()
    {
        // Higher layers get lower local z; y adds 0.01 per row and x subtracts 0.001 per column,
        // which orders overlapping sprites.
        float localZ = -vector.z / 10.0f + vector.y / 100.0f - vector.x / 1000.0f;
        // The grid is centred: with sizeMap.x 11, vector.x 5 and no offset, (-5 + 5) * X_CONST =
        // 0, then each layer adds X_CONST_Z.
        float localX = (-(Map.sizeMap.x - 1)/2.0f + vector.x + (offsetX == true ? 0.5f : 0.0f)) * X_CONST + vector.z * X_CONST_Z;
        float localY = (-(Map.sizeMap.y - 1)/2.0f + vector.y + (offsetY == true ? 0.5f : 0.0f)) * Y_CONST + vector.z * Y_CONST_Z;
        // The transform moves only in the Game scene, but the map cell is always updated.
        if(Application.loadedLevelName == "Game")
        {
            objectTile.transform.localPosition = new Vector3(localX, localY, localZ);
            objectTile.transform.localScale = Vector3.one;

        }
        Mahjong.map[vector] = this;
    }

    /// <summary>
    /// identifier must be a valid index into Mahjong.icons, and Tile.table must already be set.
    /// </summary>
    public void InitTile()
    {
        objectTile = Mahjong.PrefabInstantiate("madjong/Prefabs/tile");
        objectTile.transform.parent = Tile.table;

        objectTile.GetComponent<SpriteRenderer>().sprite = Mahjong.icons[identifier];
        Reposition();
    }

    /// <summary>
    /// Reads the fields in SaveTile's order, with the active flag last.
    /// </summary>
    public static Tile LoadTile(BinaryReader reader)
    {
        int x = reader.ReadInt32();
        int y = reader.ReadInt32();
        int z = reader.ReadInt32();
        bool offsetX = reader.ReadBoolean();
        bool offsetY = reader.ReadBoolean();
        int identifier = reader.ReadInt32();
        Tile ret = new Tile(x, y, z, identifier);
        ret.offsetX = offsetX;
        ret.offsetY = offsetY;
        ret.activeWhenLoad = reader.ReadBoolean();
        return ret;
    }
    /// <summary>
    /// Reads the six tokens starting at from, in SaveTileToStr's order.
    /// </summary>
    public static Tile LoadTileFromStr(List<string> str, int from)
    {
        int x = int.Parse(str[from]);
        int y = int.Parse(str[from + 1]);
        int z = int.Parse(str[from + 2]);
        bool offsetX = bool.Parse(str[from + 3]);
        bool offsetY = bool.Parse(str[from + 4]);
        int identifier = int.Parse(str[from + 5]);
        Tile ret = new Tile(x, y, z, identifier);
        ret.offsetX = offsetX;
        ret.offsetY = offsetY;
        ret.activeWhenLoad = true;
        return ret;
    }
    public string SaveTileToStr()
    {
        return string.Format("{0} {1} {2} {3} {4} {5}", vector.x, vector.y, vector.z, offsetX, offsetY, identifier);
    }
}
