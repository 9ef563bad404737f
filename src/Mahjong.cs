/*
 * Runs the game scene. Awake registers the shared instance, scales the board to 0.8 and moves two
 * button anchors to match. Start then builds the board in one of three ways: from a saved game
 * when LoadList.loaded is set, for a network match with a countdown, or as a new map. Update opens
 * the exit prompt on Escape, reports a lost network connection, and clamps the board's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mahjong : MonoBehaviour {
	const float HEIGHT_BTN = 1.637544f;
	public static Sprite[] icons;
	public static Sprite[] icons_svet;
	public static Sprite[] icons_extinct;
	public static Map map; 
	public GameObject exitMessage, restartMessage;
	public AnchorMainCamera back, save, help;

	public static int xSize, ySize;
	public static float xRange, yRange;

	public static Mahjong mahjong;
	public TextMesh txtMesh, txtMesh2, timer;
	public static bool timerOn;
	public GameObject status;
	public GameObject exitObject;
	public GameObject[] allMessages;
	public Sprite win;
	public GameObject gameCamera;
	public GameObject helpCamera;
	
	
	void Awake () {
		mahjong = this;
		timerOn = false;
		Input.multiTouchEnabled = true;
		Resize(0.8f, true);
		Tile.table = transform.GetChild(0);
		// Score carries over when a saved game is being loaded.
		if (!LoadList.loaded) {
			Score.score = 0;
		}
	}
	public void Resize(float scale, bool moveButtons = false) {
		transform.localScale = new Vector3(scale, scale, scale);
		if (moveButtons) {
			// Scales the point half a button height from yTransform instead of yTransform itself.
			// With yTransform 0 and scale 0.8: (0 + 0.8188) × 0.8 − 0.8188 ≈ −0.164.
			back.yTransform = (back.yTransform + HEIGHT_BTN / 2) * scale - HEIGHT_BTN / 2;
			help.yTransform = (help.yTransform - HEIGHT_BTN / 2) * scale + HEIGHT_BTN / 2;
		}
	}
	
	public static GameObject PrefabInstantiate(string s) {
		return Instantiate(Resources.Load<GameObject>(s)) as GameObject;
	}
	
	void Start () {
		TilePlay.restartMessage = restartMessage;
		xSize = 11;
		ySize = 7;
		
		if (LoadList.loaded) {
			Debug.Log("Downloading...");
			// Cleared at once, so the next scene start builds a new board unless loaded is set
			// again.
			LoadList.loaded = false;
			map.InitAll();
			map.AllSetActive();
			map.PreInit();
			Save.ResetActivations();
		} else if (NetworkManager.mode) {
			Debug.Log("Network mode...");
			timerOn = true;
			Score.score = 0;
			NetworkManager.network.txtMesh = txtMesh;
			StartCoroutine(GameTimer());
			map.InitAll();
			map.AllSetActive();
			map.ClearDublicates();
			map.PreInit();
		} else {
			Debug.Log("New Game...");
			CreateNewMap(xSize, ySize);
		}
	}
	
	/// <summary>
	/// Shows 3, 2, 1 one second apart, then the Go text for a second, then clears it. timerOn stays
	/// true for those four seconds.
	/// </summary>
	private IEnumerator GameTimer() {
		int i = 3;
		while (i > 0) {
			timer.text = i.ToString();
			yield return new WaitForSeconds(1);
			i--;
		}
		timer.text = Texts.GetText(WhatText.Go);
		yield return new WaitForSeconds(1);
		timer.text = "";
		timerOn = false;
	}
	
	public static void CreateNewMap(int xSize, int ySize) {
		if (map != null) {
			map.Delete();
		}
		MapGenerator.GenerateMap(0, true, xSize, ySize, 5);
		// After generation the steps run in this order: tiles are initialised and shown,
		// HalfRespawn shifts runs, ClearDublicates drops stale cell references, and PreInit builds
		// neighbour lists from the final positions.
		map.InitAll();
		map.AllSetActive();
		map.HalfRespawn();
		map.ClearDublicates();
		map.PreInit();
	}
	
	/// <summary>
	/// Returns the highest layer holding an active tile, or -1 when there is none.
	/// </summary>
	private int CurrentHeight() {
		for (int k=Map.sizeMap.z-1; k>=0; k--) {
			for (int i=0; i<Map.sizeMap.x; i++) {
				for (int j=0; j<Map.sizeMap.y; j++) {
					if (map.map[i][j][k] != null && map.map[i][j][k].objectTile.activeSelf) {
						return k;
					}
				}
			}
		}
		return -1;
	}
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Buttons.exitNameScene = "Menu";
			ShowAlarm.Deny();
			this.exitMessage.SetActive(true);
		}
		
		if (NetworkManager.mode && Network.connections.Length == 0 && !NetworkManager._end) {
			foreach (GameObject o in allMessages) {
				o.SetActive(false);
			}
			ShowAlarm.Deny();
			Status.ShowMessage(NetworkManager.network.serverObjects[2], Texts.GetText(WhatText.Disconnect), false, 1, new GameObject[] {this.gameObject, exitObject});
		}
		// Allowed pan is a quarter of the map's extent. With sizeMap.x 11 and scale 0.8, xRange =
		// 11 / 4 × X_CONST × 0.8 = 2.2 × X_CONST.
		xRange = Map.sizeMap.x / 4f * Tile.X_CONST * transform.localScale.x;
		yRange = Map.sizeMap.y / 4f * Tile.Y_CONST * transform.localScale.y;
		if (transform.localPosition.x > xRange) {
			transform.localPosition = new Vector3(xRange, transform.localPosition.y, transform.localPosition.z);
		}
		if (transform.localPosition.x < -xRange) {
			transform.localPosition = new Vector3(-xRange, transform.localPosition.y, transform.localPosition.z);
		}
		if (transform.localPosition.y > yRange) {
			transform.localPosition = new Vector3(transform.localPosition.x, yRange, transform.localPosition.z);
		}
		if (transform.localPosition.y < -yRange) {
			transform.localPosition = new Vector3(transform.localPosition.x, -yRange, transform.localPosition.z);
		}
	}
}
