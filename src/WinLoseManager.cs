/*
 * End-of-game panel. OnEnable shows the top score and the current score, and outside network mode
 * also picks the sprite and title by status. OnDisable opens the first message of the Messages
 * component when status is above 0, or otherwise loads the Menu or Multiplayer scene.
 */
using UnityEngine;

public class WinLoseManager : MonoBehaviour 
{
	public SpriteRenderer sRenderer;
	public Sprite winSprite;
	public Sprite loseSprite;
	public TextMesh title;
	public TextMesh yourScore;
	public TextMesh highScore;
	public static int status = 0; // 0 - lose ; 1 - win ; 2 - newScore
	
	void OnEnable()
	{
		// In network mode the sprite and title keep their current values.
		if(NetworkManager.mode)
		{
			highScore.text = PlayerPrefs.GetInt("Top1").ToString();
			yourScore.text = Score.score.ToString();
		}
		else
		{
			// Status values other than 0, 1 or 2 leave the panel unchanged.
			switch(status)
			{
			case 0:
				sRenderer.sprite = loseSprite;
				title.text = Texts.GetText(WhatText.TryMore);
				highScore.text = PlayerPrefs.GetInt("Top1").ToString();
				yourScore.text = Score.score.ToString();
				break;
			case 1:
				sRenderer.sprite = winSprite;
				title.text = Texts.GetText(WhatText.GoodScore);
				highScore.text = PlayerPrefs.GetInt("Top1").ToString();
				yourScore.text = Score.score.ToString();
				break;
			case 2:
				sRenderer.sprite = winSprite;
				title.text = Texts.GetText(WhatText.NewHighScore);
				highScore.text = PlayerPrefs.GetInt("Top1").ToString();
				yourScore.text = Score.score.ToString();
				break;
			}
		}
	}
	void OnDisable()
	{
		if(status > 0)
		{
			GetComponent<Messages>().messageObjects[0].SetActive(true);
		}
		else
		{
			if(NetworkManager.mode)
			{
				Application.LoadLevel("Multiplayer");
			}
			else
			{
				Application.LoadLevel("Menu");
			}
		}
	}
}
