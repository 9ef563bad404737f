/*
 * Handles clicks on one tile object and the pairing rules. A release over this tile, after a press
 * on it, with one touch, no drag and no timer running, selects a free tile into the shared static
 * first or compares it with the earlier pick. A match scores 100 per tile plus a speed bonus,
 * plays a rise-and-fade animation and, in network mode, reports the remaining move count to the
 * peer; blocked or mismatched picks flash a dimmed sprite. Tiles match by the number at the end of
 * the sprite name, and flowers and seasons each match within their own group. After both tiles of
 * a pair are destroyed it checks for the end of the game and shuffles when no pair is free.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TilePlay : MonoBehaviour
{
    /// <summary>
    /// The first half of this time fades the sprite out; the second half keeps it invisible until
    /// it is hidden.
    /// </summary>
    private const float DESTROY_TIME = 1.175f;
	private Ray ray;
	private RaycastHit raycastHit;
    private Map map;
    private SpriteRenderer sRenderer;
    private SpriteRenderer firstRenderer;
    private int numSprite;
    public static int countInst;
    public static Sprite svetSprite;
    public static GameObject restartMessage;
    /// <summary>
    /// The current selection, shared by all tiles and cleared in every Start.
    /// </summary>
    static Tile first = null;
    private bool btn_downed = false;

    /// <summary>
    /// animDestroy is set first so Avalible ignores the tile at once. After a match secondDestroy
    /// is false: the first call of the pair sets it and returns, and only the second runs the end
    /// and no-move check, shuffling when tiles remain but no free pair exists.
    /// </summary>
    public void DestroyTile()
    {
        map[gameObject].animDestroy = true;
        t = DESTROY_TIME;
        sRend = GetComponent<SpriteRenderer>();
        GetComponent<BoxCollider>().enabled = false;
        Destroying();

        if (secondDestroy == false)
        {
            secondDestroy = true;
            return;
        }
        if (!EndGame() && NoMoves())
        {
            map.ShakeTiles();
        }
    }


    private static bool secondDestroy;
    private float t;
    private SpriteRenderer sRend;
    private float deltaT;
    /// <summary>
    /// Reschedules itself by name every deltaT, lowering t and raising the tile by deltaT each
    /// step, about one unit per second. When t drops below zero the object is hidden and, if no
    /// tiles remain, the win screen is set up.
    /// </summary>
    private void Destroying()
    {
        deltaT = Time.deltaTime;
        t -= deltaT;
        if (t < 0.0f)
        {
            gameObject.SetActive(false);
            // Only the last of the final pair ends the game, so it is counted once.
            if (MapGenerator.GetLastTiles(false).Count == 0)
            {
                WinLoseManager.status = 0;

                // status is 0, plus 1 for beating Top10 and 1 more for beating Top1; with Top10
                // 500, Top1 900 and score 700 it is 1.
                if (PlayerPrefs.GetInt("Top10") < Score.score)
                {
                    WinLoseManager.status = WinLoseManager.status + 1;
                    if (PlayerPrefs.GetInt("Top1") < Score.score)
                    {
                        WinLoseManager.status = WinLoseManager.status + 1;
                    }
                }
                // The status object comes from the parent Messages component and is replaced by
                // Mahjong's shared one in network mode.
                GameObject statusObj = transform.parent.GetComponent<Messages>().messageObjects[0];
                if (NetworkManager.mode)
                {
                    statusObj = Mahjong.mahjong.status;
                    statusObj.GetComponent<SpriteRenderer>().sprite = Mahjong.mahjong.win;
                    statusObj.transform.FindChild("text").GetComponent<TextMesh>().text = Texts.GetText(WhatText.YouWon);
                }
                statusObj.SetActive(true);
                
                // Same counter rule as the loss dialog: it is frozen once set to -1.
                if (PlayerPrefs.GetInt("countGames") >= 0)
                {
                    PlayerPrefs.SetInt("countGames", PlayerPrefs.GetInt("countGames") + 1);
                }
                ShowAlarm.Deny();
                Sounds.Play(Musics.Win);
            }
        }
        else
        {
            // Alpha is max((t - D/2) / D * 2, 0) with D = DESTROY_TIME: 1 at t = D, 0 from t = D/2
            // on; at t 0.8 it is about 0.36.
            sRend.color = new Color(sRend.color.r, sRend.color.g, sRend.color.b, Mathf.Max(((t - DESTROY_TIME / 2.0f) / DESTROY_TIME) * 2.0f, 0.0f));
            transform.position = new Vector3(transform.position.x, transform.position.y + deltaT, transform.position.z);
            Invoke("Destroying", deltaT);
        }
    }

    /// <summary>
    /// Swaps in the icons_extinct sprite with the same parsed number and schedules the restore
    /// after 0.5 seconds.
    /// </summary>
    public void NotAvailibleShow()
    {
        sRend = GetComponent<SpriteRenderer>();
        sRend.sprite = Mahjong.icons_extinct[ParseSprite(sRend)];
        Invoke("EndNotAvailibleShow", 0.5f);
    }

    private void EndNotAvailibleShow()
    {
        // The normal icon is restored only while the sprite's name has 'e' at index 5; otherwise
        // the sprite is left as is.
        if (sRend.sprite.name[5] == 'e')
            sRend.sprite = Mahjong.icons[ParseSprite(sRend)];
    }

    /// <summary>
    /// Every tile runs this, so the shared selection is cleared and the no-move check with shuffle
    /// repeats once per tile.
    /// </summary>
    void Start()
    {
        map = Mahjong.map;
        sRenderer = GetComponent<SpriteRenderer>();
		first = null;
        if (NoMoves())
        {
            map.ShakeTiles();
        }
    }
    /// <summary>
    /// Reads one or two trailing digits: a name ending "07" gives 7, one ending "23" gives 23; the
    /// last character must be a digit or int.Parse throws.
    /// </summary>
    public static int ParseSprite(SpriteRenderer sprR)
    {
        return int.Parse((sprR.sprite.name[sprR.sprite.name.Length - 2] >= '0' && sprR.sprite.name[sprR.sprite.name.Length - 2] <= '9' ? string.Empty + sprR.sprite.name[sprR.sprite.name.Length - 2] : string.Empty) + sprR.sprite.name[sprR.sprite.name.Length - 1]);
    }
    void Update()
    {
        if (Mahjong.timerOn)
        {
            return;
        }

        // The press arms btn_downed only if the first hit within 100 units is this object; a
        // second touch or a drag cancels it.
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out raycastHit, 100.0f))
            {
                if (raycastHit.transform.gameObject == gameObject)
                {
                    btn_downed = true;
                }
                else
                {
                    btn_downed = false;
                }
            }
            else
            {
                btn_downed = false;
            }
        }
        if (Input.touchCount > 1)
        {
            btn_downed = false;
        }
        if (Input.GetMouseButtonUp(0) && btn_downed && !DriftManager.dragging)
		{
			btn_downed = false;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out raycastHit, 100.0f))
            {
                if (raycastHit.transform.gameObject == gameObject)
                {
                    Tile tile = map[gameObject];
                    if(Avalible(tile))
                    {
                        if(first!= null)
                        {
                            firstRenderer = first.objectTile.GetComponent<SpriteRenderer>();
                            // Clicking the selected tile again deselects it and restores its
                            // normal sprite.
                            if(first.objectTile != gameObject)
                            {
                                // The highlighted sprite's name must end with the same number as
                                // the normal one for this lookup to restore it.
                                firstRenderer.sprite = Mahjong.icons[ParseSprite(firstRenderer)];
                                if (ParseSprite(first.objectTile.GetComponent<SpriteRenderer>()) == ParseSprite(sRenderer) || (IsFlower(first.objectTile.GetComponent<SpriteRenderer>().sprite.name) && IsFlower(sRenderer.sprite.name)) || (IsSeason(first.objectTile.GetComponent<SpriteRenderer>().sprite.name) && IsSeason(sRenderer.sprite.name)))
                                {
                                    Sounds.Stop(Musics.Accept);
                                    Score.IncScore(100, transform.position, false);
                                    Score.IncScore(100, first.objectTile.transform.position, false);
                                    // The bonus depends on the seconds left: floor(BONUS_TIME -
                                    // timing) of 2 gives 60, and 4 or more gives 100.
                                    if(Score.timing < Score.BONUS_TIME)
                                    {
                                        switch (Mathf.FloorToInt(Score.BONUS_TIME - Score.timing))
                                        {
                                            case 0: Score.bonus = 20; break;
                                            case 1: Score.bonus = 40; break;
                                            case 2: Score.bonus = 60; break;
                                            case 3: Score.bonus = 80; break;
                                            default: Score.bonus = 100; break;
                                        }
                                        Score.IncScore(0, Vector3.zero, true);
                                        Sounds.Play(Musics.Bonus);
                                    }
                                    else
                                    {
                                        Sounds.Play(Musics.Accept2);
                                    }
                                    Score.timing = 0.0f;
                                    Score.bonus = 0;
                                    secondDestroy = false;
                                    // Counted before this pair is destroyed, so a count of 1 means
                                    // this is the last match and the music fades.
                                    int countMoves = MapGenerator.GetLastTiles(true).Count / 2;
                                    if (countMoves == 1)
                                    {
                                        Sounds.manager.MusicOff(1.2f);
                                    }
                                    
                                    // The first tile is destroyed before this one, so the end
                                    // check runs in this tile's DestroyTile call.
                                    first.objectTile.GetComponent<TilePlay>().DestroyTile();
                                    first = null;
                                    DestroyTile();
                                    if (NetworkManager.mode)
                                    {
                                        
                                        // The peer gets the count after this pair: 20 tiles gives
                                        // 10, and "9" is sent.
                                        countMoves--;
                                        NetworkManager.network.UpdateEnemyText(countMoves.ToString());
                                        Mahjong.mahjong.txtMesh2.text = Texts.GetText(WhatText.Moves) + ": " + countMoves.ToString();
                                    }
                                }
                                else
                                {
                                    Sounds.Play(Musics.Fail);
                                    first.objectTile.GetComponent<TilePlay>().NotAvailibleShow();
                                    NotAvailibleShow();
                                    first = null;
                                    // Setting timing to BONUS_TIME means the next match earns no
                                    // bonus.
                                    Score.timing = Score.BONUS_TIME;
                                }
                            }
                            else
                            {
                                first = null;
                                firstRenderer.sprite = Mahjong.icons[ParseSprite(firstRenderer)];
                            }
                        }
                        else
                        {
                            Sounds.Play(Musics.Accept);
                            first = tile;
                            sRenderer.sprite = Mahjong.icons_svet[ParseSprite(tile.objectTile.GetComponent<SpriteRenderer>())];
                        }
                    }
                    else
                    {
                        // A tile covered from above gives no feedback; any other blocked tile
                        // flashes and cancels the bonus.
                        if(!UnderTile(tile))
                        {
                            Sounds.Play(Musics.Fail);
                            NotAvailibleShow();
                            Score.timing = Score.BONUS_TIME;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// True when an active tile one layer up covers this one: either the same cell with the same
    /// offsetX, or the half-offset neighbour on the side this tile is shifted toward. Example: this
    /// tile offset at x and the tile above unoffset means it checks x + 1 above for an unoffset
    /// tile.
    /// </summary>
    static bool UnderTile(Tile tile)
    {
        if(tile.vector.z + 1 == Map.sizeMap.z)
        {
            return false;
        }
        Tile above = Mahjong.map[new IVector(tile.vector.x, tile.vector.y, tile.vector.z + 1)];
        if(above == null || !above.objectTile.activeSelf)
        {
            return false;
        }
        if(above.offsetX == tile.offsetX)
        {
            return true;
        }
        else
        {
            if(tile.offsetX == true)
            {
                if (tile.vector.x + 1 == Map.sizeMap.x)
                {
                    return false;
                }
                Tile tmp = Mahjong.map[new IVector(tile.vector.x + 1, tile.vector.y, tile.vector.z + 1)];
                if (tmp == null)
                    return false;
                if(tmp.offsetX == false)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (tile.vector.x == 0)
                {
                    return false;
                }
                Tile tmp = Mahjong.map[new IVector(tile.vector.x - 1, tile.vector.y, tile.vector.z + 1)];
                if (tmp == null)
                    return false;
                if (tmp.offsetX == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
    /// <summary>
    /// Fewer than two remaining tiles ends the game.
    /// </summary>
    public static bool EndGame()
    {
        return MapGenerator.GetLastTiles(false).Count < 2;
    }
    /// <summary>
    /// Compares every free pair; the first match is stored in AvailibleStep by x and y and means
    /// moves exist. Fewer than two free tiles counts as no moves.
    /// </summary>
    public static bool NoMoves()
    {
        List<IVector> availible = MapGenerator.GetAvailibleList(true);
        if (availible.Count < 2)
        {
            return true;
        }
        for(int i = 0; i < availible.Count - 1; i++)
        {
            for(int j = i + 1; j < availible.Count; j++)
            {
                if ((ParseSprite(Mahjong.map[availible[i]].objectTile.GetComponent<SpriteRenderer>()) == ParseSprite(Mahjong.map[availible[j]].objectTile.GetComponent<SpriteRenderer>())) || (IsFlower(Mahjong.map[availible[i]].objectTile.GetComponent<SpriteRenderer>().sprite.name) && IsFlower(Mahjong.map[availible[j]].objectTile.GetComponent<SpriteRenderer>().sprite.name)) || (IsSeason(Mahjong.map[availible[i]].objectTile.GetComponent<SpriteRenderer>().sprite.name) && IsSeason(Mahjong.map[availible[j]].objectTile.GetComponent<SpriteRenderer>().sprite.name)))
                {
                    AvailibleStep.x1 = availible[i].x;
                    AvailibleStep.y1 = availible[i].y;
                    AvailibleStep.x2 = availible[j].x;
                    AvailibleStep.y2 = availible[j].y;
                    return false;
                }
            }
        }

        return true;
    }
    /// <summary>
    /// Names ending in 12 to 15 form one group whose members match each other; a name shorter than
    /// two characters throws.
    /// </summary>
    public static bool IsFlower(string s)
    {
        return (string.Empty + s[s.Length - 2] + s[s.Length - 1]) ==  "12" || (string.Empty + s[s.Length - 2] + s[s.Length - 1]) == "13" || (string.Empty + s[s.Length - 2] + s[s.Length - 1]) == "14" || (string.Empty + s[s.Length - 2] + s[s.Length - 1]) == "15";
    }
    /// <summary>
    /// Names ending in 34 to 37 form the season group, matched among themselves in the same way.
    /// </summary>
    public static bool IsSeason(string s)
    {
        return (string.Empty + s[s.Length - 2] + s[s.Length - 1]) == "34" || (string.Empty + s[s.Length - 2] + s[s.Length - 1]) == "35" || (string.Empty + s[s.Length - 2] + s[s.Length - 1]) == "36" || (string.Empty + s[s.Length - 2] + s[s.Length - 1]) == "37";
    }
    /// <summary>
    /// A tile is free if it is active, no active non-destroying close tile lies one layer above,
    /// and at most one such tile is on its own layer; with two, it is enclosed on both sides.
    /// Entries equal to its own position are skipped.
    /// </summary>
    private bool Avalible(Tile tile)//проверка, свободна ли то, что тестируется
    {
        if (tile != null && tile.objectTile.activeSelf)
        {
            int inclosureCount = 0;
            foreach (IVector c in tile.closeTiles)
            {
                if (tile.vector.x == c.x && tile.vector.y == c.y && tile.vector.z == c.z)
                {

                }
                else
                {
                    if (map[c].objectTile.activeSelf == true && map[c].animDestroy == false)
                    {
                        if (c.z - 1 == tile.vector.z)
                        {
                            return false;
                        }
                        if (c.z == tile.vector.z)
                        {
                            inclosureCount++;
                        }
                    }
                }
            }
            if (inclosureCount == 2)
            {
                return false;
            }
            return true;
        }
        return false;
    }
}
