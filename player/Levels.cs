// The player's levels and prefabs, built in code with the components and field values that the
// game's scripts use. Art is blank: a sprite is only its name; sounds are silent clips.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every scene and shared object of the player in code. Register adds three tile-sheet
/// sprite sets, passes Prefabs to Engine.Build and files the six scene builders in Engine.levels
/// under their scene names. Prefabs fills the static fields with template objects, and the scene
/// builders hand those templates to components as prefab references, so the fields must be set
/// before any scene is built. Every object comes from small helpers: Obj places it, Picture, Text,
/// Label and Box add parts, and Button and Level make clickable buttons. Panel, Message, Status,
/// YesNo and Field assemble dialogs that start hidden and list the objects they hide.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Templates made once by Prefabs and read by the scene builders; tile also marks that Register
	/// has already run.
	/// </summary>
	static GameObject tile, record, sounds, network, score, bonus, rateUs, topRow, helpPicture;

	/// <summary>The resources and prefabs, and the levels, once.</summary>
	public static void Register()
	{
		// tile is the first object Prefabs creates, so once it is set a repeated call skips
		// registering the sprites and scenes again.
		if (tile != null)
			return;
		// Each sheet gets 42 sprites under its own path; for example "list_svet" yields
		// list_svet_0 through list_svet_41 at madjong/lists/list_svet.
		foreach (string list in new[] { "list", "list_svet", "list_extinct" })
			Engine.Resource("madjong/lists/" + list, Enumerable.Range(0, 42).Select(i => new Sprite(list + "_" + i)).ToArray());
		Engine.Build(Prefabs);
		Engine.levels["Menu"] = Menu;
		Engine.levels["PreGame"] = PreGame;
		Engine.levels["Game"] = Game;
		Engine.levels["Help"] = Help;
		Engine.levels["Top"] = Top;
		Engine.levels["Multiplayer"] = Multiplayer;
	}

	static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is attached before the position is set because the parent setter keeps the
		// world position. x, y and z therefore end up relative to the parent: z 5 under a camera
		// at z -10 lands at world z -5.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static SpriteRenderer Picture(GameObject go, string sprite)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(sprite);
		return r;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		// z -0.1 puts the text just in front of its parent, since cameras sit at z -10 and look
		// toward +z.
		TextMesh mesh = Obj(name, parent, x, y, -0.1f).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static TextMesh Label(string name, GameObject parent, float x, float y, WhatText what)
	{
		TextMesh mesh = Text(name, parent, x, y);
		// The text stays empty here; the LanguageManager records which WhatText entry belongs to
		// this mesh.
		mesh.gameObject.AddComponent<LanguageManager>().whatIsThis = what;
		return mesh;
	}

	static BoxCollider Box(GameObject go, float width, float height)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// Depth is always 0.1; only width and height vary.
		box.size = new Vector3(width, height, 0.1f);
		return box;
	}

	static GameObject View(string name, float x, float y)
	{
		GameObject go = Obj(name, null, x, y, -10);
		// Every camera is tagged MainCamera and stands at z -10, so Camera.main picks whichever of
		// them is active and enabled.
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	/// <summary>An icon button, or with a label a wide one.</summary>
	static Buttons Button(string name, GameObject parent, float x, float y, Buttons.Purpose purpose, GameObject target = null, WhatText? label = null)
	{
		// At z -0.2 the button is nearer the camera than plain text at -0.1 under the same parent.
		GameObject go = Obj(name, parent, x, y, -0.2f);
		Buttons b = go.AddComponent<Buttons>();
		// An icon button shows its own name as sprite and a labelled one the shared "button"
		// picture; the pressed sprite adds " down", so "save" gives save and save down.
		b.up = Picture(go, label == null ? name : "button").sprite;
		b.down = new Sprite(b.up.name + " down");
		// The collider is 1.6 by 1.6 for an icon and 4.5 by 1.4 for a labelled button.
		Box(go, label == null ? 1.6f : 4.5f, label == null ? 1.6f : 1.4f);
		b.purpose = purpose;
		b.target = target;
		if (label != null)
			Label("label", go, 0, 0, label.Value);
		return b;
	}

	static Buttons Level(string name, GameObject parent, float x, float y, string level, WhatText? label = null)
	{
		Buttons b = Button(name, parent, x, y, Buttons.Purpose.Level, null, label);
		b.level = level;
		return b;
	}

	/// <summary>A dialog panel with its text, inactive until shown.</summary>
	static GameObject Panel(string name, GameObject parent, float x, float y, float z, WhatText? text = null)
	{
		// Every panel starts inactive and shows the "dialog" picture. Its child "text" is a
		// localized label when text is given, otherwise an empty mesh that the end panel's
		// WinLoseManager later takes as its title.
		GameObject go = Hidden(Obj(name, parent, x, y, z));
		Picture(go, "dialog");
		if (text != null)
			Label("text", go, 0, 1.5f, text.Value);
		else
			Text("text", go, 0, 1.5f);
		return go;
	}

	static Message Message(GameObject go, params GameObject[] hides)
	{
		Message m = go.AddComponent<Message>();
		m.hideObjects = hides;
		// Only hideObjects receives the given list; the three other lists share one empty array,
		// so none is null. Game later replaces resumeObjects on the restart dialog.
		m.hideObjectsMP = m.resumeObjects = m.resumeObjectsMP = new GameObject[0];
		return m;
	}

	static Status Status(GameObject go, params GameObject[] hides)
	{
		Status s = go.AddComponent<Status>();
		s.hideObjects = hides;
		// As with Message, the resume list is an empty array rather than null.
		s.resumeObjects = new GameObject[0];
		return s;
	}

	/// <summary>A yes / no pair on a dialog.</summary>
	static Buttons YesNo(GameObject dialog, Buttons.Purpose yes, GameObject target = null)
	{
		// No sits on the right and cancels with the dialog as its target. Yes sits on the left and
		// is returned so callers can set its url or text field.
		Button("no", dialog, 2.5f, -1.5f, Buttons.Purpose.Cancel, dialog, WhatText.No);
		return Button("yes", dialog, -2.5f, -1.5f, yes, target, WhatText.Yes);
	}

	/// <summary>A text field with its placeholder; up: its dialog moves up for the keyboard.</summary>
	static EnterText Field(GameObject dialog, bool up)
	{
		// With up set, the dialog also gets AnchorMainCamera and UpMessage; the network connect
		// dialog passes false and gets neither.
		if (up)
		{
			dialog.AddComponent<AnchorMainCamera>();
			dialog.AddComponent<UpMessage>();
		}
		GameObject go = Obj("textPlace", dialog, 0, 0, -0.1f);
		go.AddComponent<TextMesh>();
		// The 8 by 1.2 collider on textPlace is the clickable area. The "..." placeholder is a
		// sibling under the dialog and is handed to HideTextPlaceholder.
		Box(go, 8, 1.2f);
		go.AddComponent<HideTextPlaceholder>().textPlaceholder = Text("placeholder", dialog, 0, 0, "...").gameObject;
		return go.AddComponent<EnterText>();
	}

	static void Prefabs()
	{
		// tile and record are filed with Engine.Resource under a path, while the other templates
		// go to Engine.MakePrefab; network comes last.
		tile = Obj("tile", null, 0, 0);
		Picture(tile, "list_0");
		// The tile collider takes its size from Tile's X_CONST and Y_CONST.
		Box(tile, Tile.X_CONST, Tile.Y_CONST);
		tile.AddComponent<TilePlay>();
		Engine.Resource("madjong/Prefabs/tile", tile);

		record = Obj("record", null, 0, 0);
		Picture(record, "record");
		Box(record, 12, 4);
		record.AddComponent<ClickSave>();
		Text("name", record, 0, 0).gameObject.AddComponent<ClickNameGo>();
		// The play and trash buttons of a saved-game row start hidden, each with a ClickBtnShow.
		foreach (Buttons b in new[] { Button("btn_play", record, -2, -1, Buttons.Purpose.Play), Button("btn_trash", record, 2, -1, Buttons.Purpose.Trash) })
		{
			b.gameObject.AddComponent<ClickBtnShow>();
			Hidden(b.gameObject);
		}
		Engine.Resource("madjong/Prefabs/record", record);

		sounds = Obj("sounds", null, 0, 0);
		sounds.AddComponent<SoundManager>();
		foreach (string clip in new[] { "fon music", "accept", "2 accept", "fail", "other", "close", "menu", "bonus", "win", "lose" })
		{
			AudioSource source = Obj(clip, sounds, 0, 0).AddComponent<AudioSource>();
			// Only the background music loops. Its clip lasts 60 seconds, win and lose last 3, and
			// every other sound lasts 0.5; for example, "accept" gives 0.5.
			source.loop = clip == "fon music";
			source.clip = new AudioClip(clip, source.loop ? 60 : clip == "win" || clip == "lose" ? 3 : 0.5f);
		}
		Engine.MakePrefab(sounds);

		// score and bonus are built alike; Game hands them to Score as prefab and prefabBonus.
		score = Obj("score", null, 0, 0);
		score.AddComponent<TextMesh>();
		score.AddComponent<ScoreGo>();
		Engine.MakePrefab(score);
		bonus = Obj("bonus", null, 0, 0);
		bonus.AddComponent<TextMesh>();
		bonus.AddComponent<ScoreGo>();
		Engine.MakePrefab(bonus);

		rateUs = Panel("rate us", null, 0, 0, -6, WhatText.RateUs);
		// Panel leaves dialogs inactive, but this template is switched back on, unlike every
		// dialog placed in a scene.
		rateUs.SetActive(true);
		Message(rateUs);
		YesNo(rateUs, Buttons.Purpose.RateUs).url = "market://details?id=mahjong";
		// YesNo gave "no" the Cancel purpose; here it becomes RateUs too, so both answers use that
		// purpose, and only yes carries the url.
		rateUs.transform.FindChild("no").GetComponent<Buttons>().purpose = Buttons.Purpose.RateUs;
		Engine.MakePrefab(rateUs);

		topRow = Obj("row", null, 0, 0);
		// A row of the top list has the number picture at x -5, the name at -2 and the score at 4.
		Picture(Obj("number", topRow, -5, 0), "number");
		Text("name", topRow, -2, 0);
		Text("score", topRow, 4, 0);
		Engine.MakePrefab(topRow);

		helpPicture = Hidden(Obj("picture", null, 0, 0));
		helpPicture.AddComponent<HelpSpriteManager>();
		// Nine sprite slots sit 1.4 apart, from x -5.6 (i = 0) to 5.6 (i = 8), centred on the
		// picture.
		for (int i = 0; i < 9; i++)
			Obj("tile " + i, helpPicture, -5.6f + 1.4f * i, 0).AddComponent<SpriteRenderer>();
		Engine.MakePrefab(helpPicture);

		NetworkPrefab();
	}

	// The network object's screens stand at x = 100, where the Multiplayer level's camera looks;
	// its status message follows whichever camera is the main one.
	static void NetworkPrefab()
	{
		network = Obj("network", null, 0, 0);
		network.AddComponent<NetworkView>();
		NetworkManager manager = network.AddComponent<NetworkManager>();
		manager.lose = new Sprite("lose");
		// Both screens stand at x 100, z -5 and start hidden, as all panels do.
		GameObject server = Panel("server", network, 100, 0, -5, WhatText.WaitClient);
		Text("text2", server, 0, 0);
		Button("stop", server, 0, -2, Buttons.Purpose.StopServer);
		GameObject connect = Panel("connect", network, 100, 0, -5, WhatText.InputIP);
		// The IP field is made without the keyboard lift.
		manager.ipText = Field(connect, false);
		Button("connect", connect, -2.5f, -2, Buttons.Purpose.Connect, null, WhatText.ConnectToServer);
		Button("cancel", connect, 2.5f, -2, Buttons.Purpose.StopConnect);
		// At z -7 the status panel stands in front of the -5 screens.
		GameObject status = Panel("status", network, 0, 0, -7);
		status.AddComponent<AnchorMainCamera>();
		Status(status);
		// The back button at x 91.5 keeps the -8.5, 5.2 offset that every back button has,
		// measured here from the x-100 view.
		manager.serverObjects = new[] {
			server, connect, status,
			Button("create game", network, 100, 1.5f, Buttons.Purpose.StartServer, null, WhatText.StartServer).gameObject,
			Button("connect game", network, 100, -1, Buttons.Purpose.ShowTextIP, null, WhatText.ConnectToServer).gameObject,
			Level("back", network, 91.5f, 5.2f, "PreGame").gameObject };
		Engine.MakePrefab(network);
	}

	static void Menu()
	{
		View("camera", 0, 0);
		// The four main buttons stand 1.8 apart, from y 3 down to -2.4; the vk icon sits in the
		// lower right.
		GameObject[] buttons = {
			Level("new game", null, 0, 3, "PreGame", WhatText.New_Game).gameObject,
			Button("load game", null, 0, 1.2f, Buttons.Purpose.Show, null, WhatText.Load_Game).gameObject,
			Level("help", null, 0, -0.6f, "Help", WhatText.Help).gameObject,
			Level("top", null, 0, -2.4f, "Top", WhatText.Top).gameObject,
			Button("vk", null, 8.5f, -5, Buttons.Purpose.None).gameObject };
		// buttons[4] is the vk icon. Its four sprites are the en pair, up and down, then the ru
		// pair, up and down.
		VKLocalization vk = buttons[4].AddComponent<VKLocalization>();
		vk.sprites = new[] { new Sprite("vk en"), new Sprite("vk en down"), new Sprite("vk ru"), new Sprite("vk ru down") };

		GameObject menu = Obj("menu", null, 0, 0);
		GameObject exit = Panel("exit", null, 0, 0, -6, WhatText.RealyQuit);
		// The exit dialog lists all five menu buttons as the objects it hides.
		Message(exit, buttons);
		YesNo(exit, Buttons.Purpose.Quit);
		menu.AddComponent<Menu>().popupExit = exit;
		menu.AddComponent<Sounds>().prefab = sounds;
		menu.AddComponent<StartNetwork>().prefab = network;
		menu.AddComponent<Binary_Writer>();
		// RateUsCaller gets the rateUs template and the same five buttons to hide.
		RateUsCaller rate = menu.AddComponent<RateUsCaller>();
		rate.prefab = rateUs;
		rate.hides = buttons;

		GameObject saves = Hidden(Obj("saves", null, 0, 0, -1));
		// The load game button, which has Purpose.Show, gets the hidden saved-games screen as its
		// target.
		buttons[1].GetComponent<Buttons>().target = saves;
		Message(saves, buttons);
		// 12.8 is twice the 6.4 orthographic size, and 12.8 × 800 / 480 ≈ 21.3 is the width seen
		// at an 800 by 480 screen, so the box covers the whole view.
		Box(saves, 21.4f, 12.8f);
		LoadList list = saves.AddComponent<LoadList>();
		list.listObject = Obj("records", saves, 0, 0, -1);
		Obj("list", list.listObject, 0, 4);
		list.shadowManager = Shadows(saves, saves, -2);
		// Button put the back button at z -0.2; moving it to -2, level with the shadows, keeps it
		// in front of the list at z -1.
		Button("back", saves, -8.5f, 5.2f, Buttons.Purpose.Cancel, saves).transform.localPosition = new Vector3(-8.5f, 5.2f, -2);
	}

	static ShadowManager Shadows(GameObject go, GameObject parent, float z)
	{
		ShadowManager shadows = go.AddComponent<ShadowManager>();
		shadows.topShadow = Picture(Obj("shadow top", parent, 0, 6, z), "shadow");
		shadows.bottomShadow = Picture(Obj("shadow bottom", parent, 0, -6, z), "shadow");
		return shadows;
	}

	static void PreGame()
	{
		View("camera", 0, 0);
		Obj("pregame", null, 0, 0).AddComponent<BtnExit>();
		Level("1 player", null, 0, 2, "Game", WhatText.SinglePlay);
		Button("lan", null, 0, 0, Buttons.Purpose.Lan, null, WhatText.MultiPlay);
		Level("back", null, -8.5f, 5.2f, "Menu");
	}

	static void Game()
	{
		GameObject cam = View("camera", 0, 0);
		// The help camera stands 100 units up and starts hidden, which leaves the game camera as
		// the active MainCamera.
		GameObject helpCam = Hidden(View("help camera", 0, 100));
		Page(helpCam).purpose = Buttons.Purpose.Help;
		GameObject board = Obj("mahjong", null, 0, 0);
		Mahjong mahjong = board.AddComponent<Mahjong>();
		board.AddComponent<DriftManager>().mahjong = mahjong;
		board.AddComponent<ZoomManager>().mahjong = mahjong;
		GameObject table = Obj("table", board, 0, 0);
		mahjong.gameCamera = cam;
		mahjong.helpCamera = helpCam;
		mahjong.win = new Sprite("win");

		// The hud hangs under the camera at local z 5, which is world z -5, so it moves with the
		// view.
		GameObject hud = Obj("hud", cam, 0, 0, 5);
		Buttons back = Button("back", hud, -9, -5, Buttons.Purpose.Show);
		Buttons help = Button("help", hud, -9, 5, Buttons.Purpose.Help);
		Buttons save = Button("save", hud, 9, 5, Buttons.Purpose.Show);
		Buttons restart = Button("restart", hud, 9, -5, Buttons.Purpose.Show);
		back.tag = "Game_Back";
		save.tag = "Game_Save";
		foreach (Buttons b in new[] { back, help, save })
			b.gameObject.AddComponent<AnchorMainCamera>().yTransform = b.transform.localPosition.y;
		mahjong.back = back.GetComponent<AnchorMainCamera>();
		mahjong.help = help.GetComponent<AnchorMainCamera>();
		mahjong.save = save.GetComponent<AnchorMainCamera>();
		Label("score label", hud, -4, 5.8f, WhatText.Score);
		Score points = Text("score", hud, -2, 5.8f).gameObject.AddComponent<Score>();
		points.prefab = score;
		points.prefabBonus = bonus;
		points.mahjong = board.transform;
		Text("difficult", hud, 3, 5.8f).gameObject.AddComponent<Difficult>();
		Text("step", hud, 0, -6).gameObject.AddComponent<AvailibleStep>();
		TextMesh you = Label("you", hud, -6.5f, 4.5f, WhatText.You), enemy = Label("enemy", hud, 6.5f, 4.5f, WhatText.Enemy);
		you.tag = "Count_Tiles1";
		enemy.tag = "Count_Tiles2";
		// txtMesh2 is the line under the "you" label, and txtMesh is the line under "enemy".
		mahjong.txtMesh2 = Text("moves", you.gameObject, 0, -0.8f);
		mahjong.txtMesh = Text("moves", enemy.gameObject, 0, -0.8f);
		foreach (Component c in new Component[] { back, help, save, restart, you, enemy })
			c.gameObject.AddComponent<WhenOnBattle>();
		mahjong.timer = Text("timer", hud, 0, 0);
		ShowAlarm alarm = Text("alarm", hud, 0, 2).gameObject.AddComponent<ShowAlarm>();
		// The alarm shows through its own TextMesh, which Text made just before.
		alarm.mesh = alarm.GetComponent<TextMesh>();
		alarm.from = 0.5f;
		alarm.to = 1;
		alarm.time = 3;
		alarm.proc = 0.7f;
		alarm.fproc = 0.3f;

		GameObject exit = Panel("exit", null, 0, 0, -6, WhatText.RealyQuit);
		Message(exit, board, hud);
		YesNo(exit, Buttons.Purpose.Exit);
		// One exit dialog serves as the back button's target and as both of Mahjong's exit
		// references.
		back.target = mahjong.exitMessage = mahjong.exitObject = exit;
		GameObject again = Panel("restart", null, 0, 0, -6, WhatText.Restart);
		// Only the restart dialog names objects to resume: the board and hud it hid.
		Message(again, board, hud).resumeObjects = new[] { board, hud };
		YesNo(again, Buttons.Purpose.Restart, again);
		restart.target = mahjong.restartMessage = again;

		GameObject dialog = Panel("save", null, 0, 0, -6, WhatText.EnterGameName);
		save.target = dialog;
		Message(dialog, board, hud);
		EnterText field = Field(dialog, true);
		// The save dialog's ok and cancel have no label, so they are icon buttons with the sprites
		// "ok" and "cancel".
		Buttons ok = Button("ok", dialog, -2.5f, -1.5f, Buttons.Purpose.Save, dialog);
		ok.text = field;
		Button("cancel", dialog, 2.5f, -1.5f, Buttons.Purpose.Cancel, dialog);
		GameObject result = Panel("saved", null, 0, 0, -7);
		Status(result, board, hud);
		result.AddComponent<Rename>().childName = "text";
		GameObject resave = Panel("resave", null, 0, 0, -6, WhatText.Resave);
		Message(resave, board, hud);
		// The resave yes button reads the same field as ok and targets the save dialog; the
		// dialog's Messages lists the saved notice and the resave question.
		YesNo(resave, Buttons.Purpose.Resave, dialog).text = field;
		dialog.AddComponent<Messages>().messageObjects = new[] { result, resave };

		GameObject name = Panel("name", null, 0, 0, -6, WhatText.EnterYourName);
		Message(name, board, hud);
		Button("ok", name, 0, -1.5f, Buttons.Purpose.EnterName).text = Field(name, true);
		GameObject end = Panel("end", null, 0, 0, -6);
		Status(end, hud);
		WinLoseManager win = end.AddComponent<WinLoseManager>();
		// The end panel has no fixed text. WinLoseManager gets Panel's "dialog" SpriteRenderer,
		// the two sprites and the child "text" as its title.
		win.sRenderer = end.GetComponent<SpriteRenderer>();
		win.winSprite = mahjong.win;
		win.loseSprite = new Sprite("lose");
		win.title = end.transform.FindChild("text").GetComponent<TextMesh>();
		Label("your score label", end, -2, 0, WhatText.YourScore);
		win.yourScore = Text("your score", end, 2, 0);
		Label("high score label", end, -2, -1, WhatText.HighScore);
		win.highScore = Text("high score", end, 2, -1);
		end.AddComponent<Messages>().messageObjects = new[] { name };
		// The Messages components form a chain: table lists end, and end lists the name dialog.
		table.AddComponent<Messages>().messageObjects = new[] { end };
		mahjong.status = end;
		// Beside the six dialogs, allMessages also holds the help camera and the alarm.
		mahjong.allMessages = new[] { exit, again, dialog, result, resave, name, helpCam, alarm.gameObject };
	}

	/// <summary>The rules page under a camera, with its back button.</summary>
	static Buttons Page(GameObject cam)
	{
		// Under a camera at z -10, the page at local z 10 lands at world z 0, the shadows at z 7
		// land at -3 and the back button at z 5 lands at -5.
		GameObject page = Obj("page", cam, 0, 6, 10);
		HelpBuilding help = page.AddComponent<HelpBuilding>();
		help.cam = cam.GetComponent<Camera>();
		help.txt = Text("text", page, -6, 0).gameObject;
		help.pict = helpPicture;
		Shadows(page, cam, 7);
		// The back button's purpose is Level with no level set; Help sets level to Menu, and Game
		// switches the purpose to Help.
		Buttons back = Button("back", cam, -8.5f, 5.2f, Buttons.Purpose.Level);
		back.transform.localPosition = new Vector3(-8.5f, 5.2f, 5);
		return back;
	}

	static void Help()
	{
		Obj("help", null, 0, 0).AddComponent<BtnExit>();
		Page(View("camera", 0, 0)).level = "Menu";
	}

	static void Top()
	{
		View("camera", 0, 0);
		Obj("top level", null, 0, 0).AddComponent<BtnExit>();
		GameObject top = Obj("top", null, 0, 4.4f);
		TopList list = top.AddComponent<TopList>();
		list.prefab = topRow;
		// The ten rank sprites run from "number 1" to "number 10".
		list.listOfNumbers = Enumerable.Range(1, 10).Select(i => new Sprite("number " + i)).ToArray();
		// With a null parent the shadows sit at the root, at y ±6 and z -3; the back button is
		// moved to z -2.
		Shadows(top, null, -3);
		Level("back", null, -8.5f, 5.2f, "Menu").transform.localPosition = new Vector3(-8.5f, 5.2f, -2);
	}

	static void Multiplayer()
	{
		// This camera looks at x 100, where the network template's screens stand.
		View("camera", 100, 0);
		Obj("multiplayer", null, 100, 0).AddComponent<BtnExit>();
	}
}
