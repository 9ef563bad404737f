/*
 * Picks an up and a down button sprite by language, since sprites holds two per language; language
 * 1 uses sprites 2 and 3.
 */
using UnityEngine;

public class VKLocalization : MonoBehaviour 
{
	Buttons btns;
	SpriteRenderer sRenderer;
	public Sprite[] sprites;

	void Start () 
	{
		btns = GetComponent<Buttons>();
		sRenderer = GetComponent<SpriteRenderer>();
		int n = (int)Settings.language;
		sRenderer.sprite = btns.up = sprites[n * 2];
		btns.down = sprites[n * 2 + 1];
	}
}
