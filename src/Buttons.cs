using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tappable button: the down sprite while pressed, the up sprite again on release, and its
/// purpose done when the release is still on it.
/// </summary>
public class Buttons : MonoBehaviour
{
	public enum Purpose
	{
		None,
		Level,
		Quit,
		Exit,
		Show,
		Cancel,
		Restart,
		Save,
		Resave,
		EnterName,
		Play,
		Trash,
		Help,
		RateUs,
		Lan,
		StartServer,
		StopServer,
		ShowTextIP,
		Connect,
		StopConnect
	}
	/// <summary>
	/// The level that the exit dialog's yes loads.
	/// </summary>
	public static string exitNameScene = "Menu";
	public Sprite up, down;
	public Purpose purpose;
	public string level;
	public string url;
	public GameObject target;
	public EnterText text;
	SpriteRenderer sRenderer;
	bool pressed;
	RaycastHit hit;

	void Start()
	{
		sRenderer = GetComponent<SpriteRenderer>();
	}
	bool Hit()
	{
		return Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100) && hit.transform == transform;
	}
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = Hit();
			if (pressed && down != null)
			{
				sRenderer.sprite = down;
			}
		}
		if (Input.GetMouseButtonUp(0) && pressed)
		{
			pressed = false;
			if (up != null)
			{
				sRenderer.sprite = up;
			}
			if (Hit())
			{
				Sounds.Play(Musics.Other);
				Click();
			}
		}
	}
	void Click()
	{
		switch (purpose)
		{
		case Purpose.Level:
			// A level opened from a button is never a duel.
			NetworkManager.mode = false;
			Application.LoadLevel(level);
			break;
		case Purpose.Quit: Application.Quit(); break;
		case Purpose.Exit: Application.LoadLevel(exitNameScene); break;
		case Purpose.Show: target.SetActive(true); break;
		case Purpose.Cancel: target.GetComponent<Message>().CancelMessage(); break;
		case Purpose.Restart:
			Score.MultiScore(0);
			Mahjong.CreateNewMap(Mahjong.xSize, Mahjong.ySize);
			target.GetComponent<Message>().ApplyMessage();
			break;
		case Purpose.Save:
		case Purpose.Resave:
			SaveGame();
			break;
		case Purpose.EnterName:
			Score.ResetScore(Score.score, text.textMessage);
			Application.LoadLevel("Menu");
			break;
		case Purpose.Play:
			if (Save.LoadMap(RecordName()) == 0)
			{
				LoadList.loaded = true;
				NetworkManager.mode = false;
				Application.LoadLevel("Game");
			}
			break;
		case Purpose.Trash:
			Save.DeleteFile(RecordName());
			LoadList.thisObj.Reset();
			break;
		case Purpose.Help:
			bool help = !Mahjong.mahjong.helpCamera.activeSelf;
			Mahjong.mahjong.gameCamera.SetActive(!help);
			Mahjong.mahjong.helpCamera.SetActive(help);
			break;
		case Purpose.RateUs:
			if (url != null)
			{
				Application.OpenURL(url);
			}
			RateUsCaller.Deactivation();
			break;
		case Purpose.Lan: NetworkManager.network.StartMultiplayerScene(); break;
		case Purpose.StartServer: NetworkManager.network.StartServer(); break;
		case Purpose.StopServer: NetworkManager.network.StopServer(); break;
		case Purpose.ShowTextIP: NetworkManager.network.ShowTextIP(); break;
		case Purpose.Connect: NetworkManager.network.ConnectToServer(); break;
		case Purpose.StopConnect: NetworkManager.network.StopConnect(); break;
		}
	}
	string RecordName()
	{
		return transform.parent.FindChild("name").GetComponent<TextMesh>().text;
	}
	/// <summary>
	/// Saves under the typed name (over the old save for Resave) and shows the result,
	/// messageObjects of the target: 0 the result text, 1 the "Save again?" dialog.
	/// </summary>
	void SaveGame()
	{
		GameObject[] messages = target.GetComponent<Messages>().messageObjects;
		int result = Save.SaveMap(text.textMessage, purpose == Purpose.Resave);
		if (result == 1)
		{
			messages[1].SetActive(true);
		}
		else
		{
			if (result == 0 && purpose == Purpose.Save)
			{
				List<string> names = Save.LoadAll();
				names.Add(text.textMessage);
				Save.SaveAll(names);
			}
			messages[0].SetActive(true);
			messages[0].GetComponent<Rename>().ReName(Texts.GetText(result == 0 ? WhatText.Saved : WhatText.HasNoPlace));
		}
		transform.parent.GetComponent<Message>().ApplyMessage();
	}
}
