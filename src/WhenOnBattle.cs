/*
 * In Awake, adjusts objects by tag for network or single-player games. In network mode, LateUpdate
 * also hides Game_Save every frame.
 */
using UnityEngine;

public class WhenOnBattle : MonoBehaviour 
{
	void Awake () 
	{
		if(NetworkManager.mode)
		{
			switch(tag)
			{
			case "Count_Tiles1": GetComponent<TextMesh>().text = Texts.GetText(WhatText.You); break;
			case "Count_Tiles2": GetComponent<TextMesh>().text = Texts.GetText(WhatText.Enemy); break;
			case "Game_Back": GetComponent<AnchorMainCamera>().yTransform = 0.0f; break;
			case "EnableForNetworkGame": gameObject.SetActive(true); break;
			// In network mode, any object with another tag is deactivated; in single-player mode,
			// other tags are left as they are.
			default: gameObject.SetActive(false); break;
			}
		}
		else
		{
			switch(tag)
			{
			case "EnableForNetworkGame": gameObject.SetActive(false); break;
			case "Count_Tiles1": gameObject.SetActive(false); break;
			case "Count_Tiles2": gameObject.SetActive(false); break;
			}
		}
	}
	void LateUpdate()
	{
		if(tag == "Game_Save")
		{
			if(NetworkManager.mode)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
