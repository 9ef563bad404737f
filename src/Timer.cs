/*
 * Countdown kept in a static time. While tActive, each frame subtracts deltaTime and shows the
 * floored remaining seconds, or a fixed message once time is below zero. Otherwise it shows a
 * fixed label.
 */
using UnityEngine;

public class Timer : MonoBehaviour 
{
	
	public static bool tActive;
	TextMesh tMesh;
	static float time = 0;
	public static void Reset()
	{
		time = 0;
	}
	public static void ResetToInt(int value)
	{
		time = value;
	}
	public static void AddSeconds(int seconds)
	{
		time = time + seconds;
	}
	public static int Seconds
	{
		get
		{
			return Mathf.FloorToInt(time);
		}
	}
	void Start () 
	{
		tMesh = GetComponent<TextMesh>();
	}
	
	void Update () 
	{
		if(tActive)
		{
			time = time - Time.deltaTime;
			if(time < 0)
			{
				tMesh.text = "Время вышло!";
			}
			else
			{
				tMesh.text = "Осталось времени: " + Mathf.FloorToInt(time);
			}
		}
		else
		{
			tMesh.text = "Таймер :)";
		}
	}
}
