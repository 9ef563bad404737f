/*
 * Runs a two-player match over Unity's legacy networking: it checks that the device has an
 * address, hosts a one-slot server or joins a typed address, and swaps the menu objects in
 * serverObjects to match. On the host, Update polls until the single client connects, then
 * generates a map, sends it as text through the StartGame RPC and loads the Game scene, so both
 * sides build the same board. During play UpdateEnemyText pushes this side's remaining move count
 * to the peer, whose UpdateTextRPC shows warnings and, at zero, schedules the loss dialog.
 * flags[0] marks a server waiting for a client, and flags[1] marks an end dialog whose music must
 * restart after leaving Game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
	/// <summary>
	/// Set once in Awake and used by both InitializeServer and Connect, so host and client must
	/// agree on it.
	/// </summary>
	private int port;
	private string ip;

	//статус (сообщения внизу экрана)
	private string status;

	/// <summary>
	/// Every method toggles these by fixed index (see the slot list in Awake), so the Inspector
	/// order must match those slots.
	/// </summary>
	public GameObject[] serverObjects;
	public EnterText ipText;

	/// <summary>
	/// Static handle through which TilePlay reports moves with UpdateEnemyText.
	/// </summary>
	public static NetworkManager network;
	public TextMesh txtMesh;

	public GameObject statusWin;
	private string textWin;
	private Musics music;
	public Sprite lose;

	/// <summary>
	/// Cleared when a game starts and set when the peer reports zero moves left.
	/// </summary>
	public static bool _end = false;

	private static Dictionary<string, int> ab;
	/// <summary>
	/// flags[0]: server started and waiting for a client; flags[1]: end dialog shown, so music
	/// restarts on leaving Game.
	/// </summary>
	private bool[] flags = new bool[2];

	/// <summary>
	/// Set when a networked game starts; TilePlay reads it to send move counts and to show the
	/// network win screen.
	/// </summary>
	public static bool mode = false;
	
	/// <summary>
	/// Runs on the client when the host sends the board; the map is loaded before the scene switch
	/// so Mahjong.map is ready, and the address entry panel is hidden.
	/// </summary>
	[RPC]
	private void StartGame(string str)//принимающая сторона
	{
		Debug.Log("Starting game...");
		_end = false;
		mode = true;
		Save.LoadMapFromStr(str);
		serverObjects[1].SetActive(false);
		Application.LoadLevel("Game");
	}

	/// <summary>
	/// The switch matches exact strings, so the count must arrive as plain digits; for example "10"
	/// shows the Last10 alarm. On "0" the peer has cleared its board, so this side is marked lost,
	/// music fades, the lose sprite goes on Mahjong's status object and the end dialog opens one
	/// second later.
	/// </summary>
	[RPC]
	private void UpdateTextRPC(string text)
	{
		txtMesh.text = Texts.GetText(WhatText.Moves) + ": " + text;
		switch (text)
		{
			case "36":
				ShowAlarm.Show(Texts.GetText(WhatText.Last32));
				break;
			case "10":
				ShowAlarm.Show(Texts.GetText(WhatText.Last10));
				break;
			case "2":
				ShowAlarm.Show(Texts.GetText(WhatText.Last2));
				break;
			case "0":
				_end = true;
				WinLoseManager.status = 0;
				Sounds.manager.MusicOff(1.2f);

				statusWin = Mahjong.mahjong.status;
				statusWin.GetComponent<SpriteRenderer>().sprite = lose;

				music = Musics.Lose;
				textWin = Texts.GetText(WhatText.YouLost);
				Invoke("OpenEndDialog", 1.0f);
				break;
		}
	}

	/// <summary>
	/// Invoked by name from UpdateTextRPC, so the string there must match. countGames grows only
	/// while non-negative, so it stops counting once it is -1.
	/// </summary>
	private void OpenEndDialog()
	{
		if (PlayerPrefs.GetInt("countGames") >= 0)
		{
			PlayerPrefs.SetInt("countGames", PlayerPrefs.GetInt("countGames") + 1);
		}
		Sounds.Play(music);
		ShowAlarm.Deny();
		Status.ShowMessage(statusWin, textWin, false, 10,
					Mahjong.mahjong.gameObject,
					Mahjong.mahjong.allMessages[0],
					Mahjong.mahjong.allMessages[1],
					Mahjong.mahjong.allMessages[2],
					Mahjong.mahjong.allMessages[3],
					Mahjong.mahjong.allMessages[4],
					Mahjong.mahjong.allMessages[5],
					Mahjong.mahjong.allMessages[6],
					Mahjong.mahjong.allMessages[7],
					Mahjong.mahjong.back.gameObject);
		flags[1] = true;
	}

	/// <summary>
	/// Invoked by name from Update after the end sound's length.
	/// </summary>
	private void MusicRestart()
	{
		Sounds.manager.MusicStart();
	}

	void Awake()
	{
		port = 50005;
		//0 сервер сообщения // 1 сервер подключение // 2 сообщения // 3 сервер кнопка // 4 подключиться кнопка // 5 назад кнопка
	}

	/// <summary>
	/// Requires an open connection and always targets the first peer, since the server accepts only
	/// one.
	/// </summary>
	public void UpdateEnemyText(string text)
	{
		networkView.RPC("UpdateTextRPC", Network.connections[0], text);
	}

	/// <summary>
	/// Keeps only the part before the first colon; an address without a colon is stored whole.
	/// </summary>
	private void UpdateIP()
	{
		int pos = Network.player.ipAddress.IndexOf(':');
		if (pos >= 0)
		{
			ip = Network.player.ipAddress.Substring(0, pos);
		}
		else
		{
			ip = Network.player.ipAddress;
		}
	}
	
	//переход на мультиплеер сцену
	public void StartMultiplayerScene()
	{
		UpdateIP();
		// With no network the scene change is refused and a TurnOnWifi message is shown instead.
		if (ip == "0.0.0.0")
		{
			Status.ShowMessage(serverObjects[2], Texts.GetText(WhatText.TurnOnWifi), true, 2, serverObjects[3], serverObjects[4], serverObjects[3], serverObjects[4]);
			return;
		}
		Application.LoadLevel("Multiplayer");
	}

	public void StartServer()//переход на текст сервера с айпишником
	{
		UpdateIP();
		if (ip == "0.0.0.0")
		{
			Status.ShowMessage(serverObjects[2], Texts.GetText(WhatText.TurnOnWifi), true, 3, serverObjects[3], serverObjects[4], serverObjects[5],
																							serverObjects[3], serverObjects[4], serverObjects[5]);
			return;
		}
		// Allows one incoming connection on port without NAT punchthrough.
		NetworkConnectionError e = Network.InitializeServer(1, port, false);
		if (e != NetworkConnectionError.NoError)
		{
			Status.ShowMessage(serverObjects[2], Texts.GetText(WhatText.ErrorServer), true, 3, serverObjects[3], serverObjects[4], serverObjects[5],
																							serverObjects[3], serverObjects[4], serverObjects[5]);
			return;
		}
		// Arms UpdateMultiplayer to start the game as soon as a client joins.
		flags[0] = true;
		// Shows this device's address so the other player can type it in.
		serverObjects[0].transform.FindChild("text2").GetComponent<TextMesh>().text = Texts.GetText(WhatText.YourIP) + " " + ip;
		serverObjects[0].SetActive(true);
		serverObjects[3].SetActive(false);
		serverObjects[4].SetActive(false);
		serverObjects[5].SetActive(false);
	}

	public void StopServer()
	{
		// Disconnects and restores the three menu buttons hidden by StartServer.
		Network.Disconnect();
		MasterServer.UnregisterHost();
		serverObjects[0].SetActive(false);
		serverObjects[3].SetActive(true);
		serverObjects[4].SetActive(true);
		serverObjects[5].SetActive(true);
	}

	//переход на текст с вводом ип адреса
	public void ShowTextIP()
	{
		// Opens the address entry panel and hides the buttons, unless there is no network.
		UpdateIP();
		if (ip == "0.0.0.0")
		{
			Status.ShowMessage(serverObjects[2], Texts.GetText(WhatText.TurnOnWifi), true, 3, serverObjects[3], serverObjects[4], serverObjects[5],
																							serverObjects[3], serverObjects[4], serverObjects[5]);
			return;
		}
		serverObjects[1].SetActive(true);
		serverObjects[3].SetActive(false);
		serverObjects[4].SetActive(false);
		serverObjects[5].SetActive(false);
	}

	public void ConnectToServer()
	{
		UpdateIP();
		if (ip == "0.0.0.0")
		{
			Status.ShowMessage(serverObjects[2], Texts.GetText(WhatText.TurnOnWifi), true, 1, serverObjects[1], serverObjects[3], serverObjects[4], serverObjects[5]);
			return;
		}

		// Uses the typed address; only an immediate failure shows ConnectionError here, and the
		// game starts when the host's StartGame arrives.
		NetworkConnectionError e = Network.Connect(ipText.textMessage, port);

		if (e != NetworkConnectionError.NoError)
		{
			Status.ShowMessage(serverObjects[2], Texts.GetText(WhatText.ConnectionError), true, 1, serverObjects[1], serverObjects[3], serverObjects[4], serverObjects[5]);
			return;
		}
	}
	public void StopConnect()
	{
		// Closes the link only when acting as client, then restores the menu.
		if (Network.isClient)
		{
			Network.CloseConnection(Network.connections[0], false);
		}
		serverObjects[1].SetActive(false);
		serverObjects[3].SetActive(true);
		serverObjects[4].SetActive(true);
		serverObjects[5].SetActive(true);
	}

	private void UpdateMultiplayer()
	{
		// Runs once: flags[0] is cleared before the RPC, so a later frame cannot send a second
		// map.
		if (Network.connections.Length == 1 && flags[0])//здесь генерируем мап//здесь создаем мап для другого игрока///здесь генерируем карту для первого экрана
		{
			_end = false;
			mode = true;
			if (Mahjong.map != null)
			{
				Mahjong.map.Delete();
			}
			MapGenerator.GenerateMap(0, true, 11, 7, 5);
			Mahjong.map.HalfRespawn();
			// The host serializes its fresh board and reloads it from the same string, so both
			// sides are built by the same parse path.
			string map = Save.SaveMapToStr();
			Debug.Log(map);

			flags[0] = false;
			networkView.RPC("StartGame", Network.connections[0], map);
			Save.LoadMapFromStr(map);
			serverObjects[0].SetActive(false);
			Application.LoadLevel("Game");
		}
	}

	void Update()
	{
		// The host's wait for a client is polled only while the Multiplayer scene is loaded.
		if (Application.loadedLevelName.Equals("Multiplayer"))
			UpdateMultiplayer();
		if (!Application.loadedLevelName.Equals("Game"))
		{
			if (flags[1])
			{
				flags[1] = false;
				// The restart waits as long as Sounds.GetLastTime reports for the end sound.
				Invoke("MusicRestart", Sounds.GetLastTime(music));
			}
		}
	}
}
