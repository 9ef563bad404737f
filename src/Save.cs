/*
 * Persists the board in three forms: binary .mjg files under persistentDataPath for named saves, a
 * Data.sv index of save names, and a space-separated string used to send a board over the network.
 * Loading deletes the current Mahjong.map, builds a new Map, sets Map.sizeMap and places each Tile
 * at its vector; saving walks x, y, z within Map.sizeMap and writes only non-null cells. Both
 * formats give sizes first and then per-tile fields, so Tile's save and load pairs must keep the
 * same field order.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

public static class Save
{
    /// <summary>
    /// SaveMap refuses a new name with code 2 once the index holds this many names.
    /// </summary>
    public const int maxCountSaves = 20;
    private const string fileType = ".mjg";
    private static string dataFile = Application.persistentDataPath + "/Data.sv";
    public static string GetPath(string name)
    {
        return Application.persistentDataPath + "/" + name + fileType;
    }
    //return 0 - успех // return 1 - имя существует  // return 2 - слишком много записей // return 3 - ошибка записи 
    public static int SaveMap(string name, bool resave = false)//сохранение мапа к файл // resave = true - сохранение поверх старого
    {
        // An existing file is deleted before writing because OpenWrite does not truncate, which
        // would leave old bytes after a shorter save.
        if(File.Exists(GetPath(name)))
        {
            if(resave == true)
            {
                File.Delete(GetPath(name));
            }
            else
            {
                return 1;
            }
        }
        else if(LoadAll().Count == maxCountSaves)
        {
            return 2;
        }
        // Layout: int score, three int sizes, then one record per non-null tile in x, y, z order.
        BinaryWriter writer = new BinaryWriter(File.OpenWrite(GetPath(name)));
        writer.Write(Score.score);
        writer.Write(Map.sizeMap.x);
        writer.Write(Map.sizeMap.y);
        writer.Write(Map.sizeMap.z);
        for(int x = 0; x < Map.sizeMap.x; x++)
        {
            for(int y = 0; y < Map.sizeMap.y; y++)
            {
                for(int z = 0; z < Map.sizeMap.z; z++)
                {
                    if (Mahjong.map.map[x][y][z] != null)
                    {
                        if (!Mahjong.map.map[x][y][z].SaveTile(writer))
                        {
                            // A failed tile write closes the file with the bytes written so far
                            // and returns 3.
                            writer.Close();
                            return 3;
                        }
                    }
                }
            }
        }
        writer.Close();
        return 0;
    }

    /// <summary>
    /// Dereferences objectTile, so it must run after every tile's object has been created.
    /// </summary>
    public static void ResetActivations()//загрузить активности установленные перед загрузкой
    {
        for (int x = 0; x < Map.sizeMap.x; x++)
        {
            for (int y = 0; y < Map.sizeMap.y; y++)
            {
                for (int z = 0; z < Map.sizeMap.z; z++)
                {
                    if (Mahjong.map.map[x][y][z] != null)
                    {
                        Mahjong.map.map[x][y][z].objectTile.SetActive(Mahjong.map.map[x][y][z].activeWhenLoad);
                    }
                }
            }
        }
    }
    //0 - успешно // 1 - ошибка чтения файла
    public static int LoadMap(string name)
    {
        // The old board is removed first; if reading fails, Mahjong.map holds whatever was built
        // before the error.
        if (Mahjong.map != null)
        {
            Mahjong.map.Delete();
        }

        int count = 0;
        BinaryReader reader = new BinaryReader(File.OpenRead(GetPath(name)));
        try
        {
            Score.score = reader.ReadInt32();
            int sizeX = reader.ReadInt32();
            int sizeY = reader.ReadInt32();
            int sizeZ = reader.ReadInt32();
            Mahjong.map = new Map(sizeX, sizeY, sizeZ);
            Map.sizeMap = new IVector(sizeX, sizeY, sizeZ);
            // Reads exactly 72 * 2 = 144 records regardless of how many were written; running out
            // of data throws, which is caught and returned as 1.
            for(int i = 0; i < 72 * 2; i++)
            {
                Tile nTile = Tile.LoadTile(reader);
                Mahjong.map.map[nTile.vector.x][nTile.vector.y][nTile.vector.z] = nTile;
                count++;
            }
            reader.Close();
            return 0;
        }
        catch(Exception exc)
        {
            // count is how many tiles were read before the failure.
            Debug.Log(exc + "\n\n" + GetPath(name) + "\n\n" + count + "\n");
            reader.Close();
            return 1;
        }
    }

    /// <summary>
    /// Splits on single spaces: a trailing space adds no empty token, while two spaces in a row
    /// produce an empty token that int.Parse rejects.
    /// </summary>
    public static void LoadMapFromStr(string str)
    {
        if (Mahjong.map != null)
        {
            Mahjong.map.Delete();
        }
        List<string> lst = new List<string>();
        for (int i = 0, last = 0; i < str.Length; i++)
        {
            if (str[i] == ' ')
            {
                lst.Add(str.Substring(last, i - last));
                last = i + 1;
            }
            else if (str.Length == i + 1)
            {
                lst.Add(str.Substring(last, i - last + 1));
            }
        }
        // The string form carries no score, so a received board always starts at zero.
        Score.score = 0;
        if (lst.Count < 3)
        {
            throw new FormatException("Map string is incomplete");
        }
        int sizeX = int.Parse(lst[0]);
        int sizeY = int.Parse(lst[1]);
        int sizeZ = int.Parse(lst[2]);
        if (sizeX < 0 || sizeY < 0 || sizeZ < 0)
        {
            throw new FormatException("Map size is out of range");
        }
        Mahjong.map = new Map(sizeX, sizeY, sizeZ);
        Map.sizeMap = new IVector(sizeX, sizeY, sizeZ);
        // Each tile takes six tokens after the three sizes; with 15 tokens, i takes 3 and 9, and
        // with 14 the entry at 9 needs index 14 and throws.
        for (int i = 3; i < lst.Count; i += 6)
        {
            if (i + 5 >= lst.Count)
            {
                throw new FormatException("Tile entry is incomplete");
            }
            Tile nTile = Tile.LoadTileFromStr(lst, i);
            if (nTile.vector.x < 0 || nTile.vector.x >= sizeX ||
                nTile.vector.y < 0 || nTile.vector.y >= sizeY ||
                nTile.vector.z < 0 || nTile.vector.z >= sizeZ)
            {
                throw new FormatException("Tile position is out of range");
            }
            Mahjong.map.map[nTile.vector.x][nTile.vector.y][nTile.vector.z] = nTile;
        }
    }
    /// <summary>
    /// Ends with a trailing space, which LoadMapFromStr tolerates; bools are written as
    /// "True"/"False", which bool.Parse reads back.
    /// </summary>
    public static string SaveMapToStr()
    {
        string str = string.Format("{0} {1} {2} ", Map.sizeMap.x, Map.sizeMap.y, Map.sizeMap.z);
        for (int x = 0; x < Map.sizeMap.x; x++)
        {
            for (int y = 0; y < Map.sizeMap.y; y++)
            {
                for (int z = 0; z < Map.sizeMap.z; z++)
                {
                    Tile t = Mahjong.map.map[x][y][z];
                    if (t != null)
                    {
                        str += t.SaveTileToStr() + " ";
                    }
                }
            }
        }

        return str;
    }

    public static bool CheckExists(string name)
    {
        return File.Exists(GetPath(name));
    }
    /// <summary>
    /// Returns an empty list when the index file does not exist; the format is an int count
    /// followed by length-prefixed strings.
    /// </summary>
    public static List<string> LoadAll()//загрузить названий файлов
    {
        List<string> ret = new List<string>();
        if (File.Exists(dataFile))
        {
            BinaryReader reader = new BinaryReader(File.OpenRead(dataFile));
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ret.Add(reader.ReadString());
            }
            reader.Close();
        }
        return ret;
    }
    /// <summary>
    /// Deletes the save file, then rewrites the index without the entries matching name.
    /// </summary>
    public static void DeleteFile(string name)
    {
        File.Delete(GetPath(name));
        List<string> full = LoadAll();
        for (int i = 0; i < full.Count; i++)
        {
            if (full[i] == name)
            {
                full.RemoveAt(i);
            }
        }
        SaveAll(full);
    }
    public static void SaveAll(List<string> list)//сохранить названия файлов
    {
        int count = list.Count;
        // FileMode.Create truncates, so the index is replaced whole on every call.
        BinaryWriter writer = new BinaryWriter(File.Open(dataFile, FileMode.Create));
        writer.Write(count);
        for (int i = 0; i < count; i++)
        {
            writer.Write(list[i]);
        }
        writer.Close();
    }
}
