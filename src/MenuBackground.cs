/*
 * Loops through sprites, showing each for delay seconds and restarting once time passes delay
 * times the sprite count.
 */
using UnityEngine;

public class MenuBackground : MonoBehaviour 
{
	public Sprite[] sprites;
	public float delay;

	SpriteRenderer sRen;
	float time;
	int count;
	
	void Start () 
	{
		sRen = GetComponent<SpriteRenderer>();
		time = 0;
		count = sprites.Length;
		sRen.sprite = sprites[0];
	}
	
	void Update () 
	{
		time = time + Time.deltaTime;
		if(time > delay * count)
		{
			time = 0;
		}
		// Picks the highest index whose start time has passed; with delay 0.5 and time 1.2 it
		// shows sprites[2].
		for(int i = count - 1; i >= 0; i--)
		{
			if(time > delay * i)
			{
				sRen.sprite = sprites[i];
				break;
			}
		}
	}
}
