/*
 * Keeps the running score in statics. Start copies the prefabs, board transform and TextMesh into
 * static fields, which IncScore and MultiScore need before they run. IncScore adds the current
 * bonus, refreshes the text and spawns a floating ScoreGo. Update clears bonus once timing passes
 * BONUS_TIME. ResetScore inserts a result into a ten-entry PlayerPrefs table.
 */
using UnityEngine;

public class Score : MonoBehaviour 
{
	public const float BONUS_TIME = 6;		
	private static ScoreGo goScore;
	public static int score;
	public static bool fromSave;
	private static TextMesh mesh;
	public GameObject prefab;
	public GameObject prefabBonus;
	private static GameObject pref;
	private static GameObject prefBonus;
	public static Transform thisObject;
	public Transform mahjong;
	private static Transform _mahjong;
	public static int bonus;
	public static float timing = BONUS_TIME;
	
	public static void IncScore(int value, Vector3 where, bool isBonus = false)
	{
		score = score + value + bonus;
		mesh.text = score.ToString();
		if(isBonus)
		{
			goScore = (Instantiate(prefBonus) as GameObject).GetComponent<ScoreGo>();
			// The popup is scaled by the board's x scale so it matches the current zoom.
			goScore.transform.localScale *= _mahjong.localScale.x;
			goScore.DoAnim(Texts.GetText(WhatText.Bonus) + " " + bonus, new Color(29.0f / 255.0f, 197.0f / 255.0f, 140.0f / 255.0f), where, 1.5f);
		}
		else
		{
			goScore = (Instantiate(pref) as GameObject).GetComponent<ScoreGo>();
			goScore.transform.localScale *= _mahjong.localScale.x;
			if(value < 0)
			{
				goScore.DoAnim(value.ToString(), Color.red, where);
			}
			else
			{
				goScore.DoAnim(value.ToString(), Color.white, where);
			}
		}
	}
	public static void ResetScore(int newScore, string newName)
	{
		// Entries stay in descending order, and a new score goes above the first strictly lower
		// one. For example, 500 against Top1 800 and Top2 400 becomes Top2, shifting entries 2..9
		// down and dropping Top10. Missing keys read as 0.
		for(int i = 1; i <= 10; i++)
		{
			if(PlayerPrefs.GetInt("Top" + i) < newScore)
			{
				for(int j = 10; j > i; j--)
				{
					PlayerPrefs.SetInt("Top" + j, PlayerPrefs.GetInt("Top" + (j - 1)));
					PlayerPrefs.SetString("TopN" + j, PlayerPrefs.GetString("TopN" + (j - 1)));
				}
				PlayerPrefs.SetInt("Top" + i, newScore);
				PlayerPrefs.SetString("TopN" + i, newName);
				break;
			}
		}
	}
	public static void MultiScore(float value)
	{
		score = Mathf.RoundToInt(value * score);
		mesh.text = score.ToString();
	}
	void Start()
	{
		_mahjong = mahjong;
		thisObject = transform;
		pref = prefab;
		prefBonus = prefabBonus;
		mesh = GetComponent<TextMesh>();
		mesh.text = score.ToString();
	}
	void Update()
	{
		timing += Time.deltaTime;
		if(timing > BONUS_TIME)
		{
			timing = BONUS_TIME;
			bonus = 0;
		}
	}
}
