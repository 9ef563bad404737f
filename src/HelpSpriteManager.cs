/*
 * Shows a row of tile sprites on help pages. The TileType value is the start index in
 * Mahjong.icons, and OnEnable fills the first count cached children with consecutive icons; for
 * example, Dragons uses 3 icons from index 9, so icons 9 to 11.
 */
using UnityEngine;

public class HelpSpriteManager : MonoBehaviour 
{
	public enum TileType
	{
		Points = 25,
		Bambuks = 0,
		Symbols = 16,
		Airs = 38,
		Dragons = 9,
		Flowers = 12,
		Seasons = 34
	}
	public TileType type;
	private Transform[] children = new Transform[9];

	void Awake()
	{
		for(int i = 0; i < 9; i++)
		{
			children[i] = transform.GetChild(i);
		}
	}

	void OnEnable () 
	{
		int count = 9;
		switch(type)
		{
		case TileType.Airs: 
			count = 4;
			break;
		case TileType.Dragons:
			count = 3;
			break;
		case TileType.Flowers:
			count = 4;
			break;
		case TileType.Seasons:
			count = 4;
			break;
		}
		for(int i = 0; i < count; i++)
		{
			children[i].GetComponent<SpriteRenderer>().sprite = Mahjong.icons[(int)type + i];
		}
	}
}
