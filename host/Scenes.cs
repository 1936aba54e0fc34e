// The host's part of the engine: the three scenes, built in code from what their scripts look up.
// Art and sound are blank placeholders: named textures, and clips with a length.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	const int Sliceable = 8, PieceLayer = 9, Buttons = 11;

	public static void Register()
	{
		EngineLoop.RegisterScene("Splash", Splash);
		EngineLoop.RegisterScene("MainMenu", MainMenu);
		EngineLoop.RegisterScene("BasicLevel_001", Level);
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, float sx = 1, float sy = 1)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(sx, sy, 1);
		return go;
	}

	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }
	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(name + (i + 1));
		return clips;
	}

	static GameObject Visual(string name, Transform parent, float x, float y, float z = 0, float sx = 1, float sy = 1, string texture = null)
	{
		GameObject go = Obj(name, parent, x, y, z, sx, sy);
		go.AddComponent<Renderer>().material.mainTexture = Tex(texture ?? name);
		return go;
	}

	static GameObject Text(string name, Transform parent, float x, float y, string text = "")
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<TextMesh>().text = text;
		return go;
	}

	static GameObject Button(string name, Transform parent, float x, float y, bool toggle = false)
	{
		GameObject go = Obj(name, parent, x, y, 0, 1.2f, 1.2f);
		go.layer = Buttons;
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>();
		Button3D button = go.AddComponent<Button3D>();
		button.IsButton = true;
		button.IsToggle = toggle;
		button.mainTexture = Tex(name);
		button.offTexture = Tex(name + "Off");
		return go;
	}

	static GameObject Camera(bool buttons)
	{
		GameObject go = Obj("Main Camera", null, 0, 0, -10);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		if (buttons) go.AddComponent<ButtonRayCast>();
		return go;
	}

	static GameObject Blank(string name) { return EngineLoop.MakePrefab(new GameObject(name)); }

	/// <summary>Two halves on the pieces layer, each with a body that waits kinematic until sliced.</summary>
	static void Pieces(GameObject whole, string texture, int count, bool menu, bool trails)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject piece = Visual(whole.name + "_" + (i + 1), whole.transform, i % 2 == 0 ? -0.25f : 0.25f, i < 2 ? 0 : 0.25f, 0, 0.5f, 1, texture);
			piece.layer = PieceLayer;
			piece.AddComponent<Slice>().isMenu = menu;
			piece.GetComponent<Rigidbody>().isKinematic = true;
			if (trails) piece.AddComponent<TrailRenderer>().enabled = false;
		}
	}

	static GameObject MenuFruit(string name, Transform parent, float x, float y, GameObject splash)
	{
		GameObject go = Obj(name, parent, x, y, 0, 1.6f, 1.6f);
		go.tag = "FruitMenu";
		go.layer = Sliceable;
		FruitMenu fruit = go.AddComponent<FruitMenu>();
		go.GetComponent<Rigidbody>().isKinematic = true;
		fruit.splashEffectPrefab = splash;
		fruit.sliceSound = Clips("Slice", 5);
		Pieces(go, name, 2, true, false);
		return go;
	}

	static Knife Knife(bool menu)
	{
		GameObject go = Obj("Knife");
		go.tag = "Knife";
		Knife knife = go.AddComponent<Knife>();
		knife.isMenu = menu;
		knife.knifeSound = Clips("Swipe", 3);
		foreach (string trail in new[] { "Knife_Shiny", "Knife_Real", "Knife_Magic" })
			Obj(trail, go.transform).AddComponent<TrailRenderer>();
		return knife;
	}

	static void Splash()
	{
		Camera(false);
		PluginHandler plugins = Obj("PluginHandler").AddComponent<PluginHandler>();
		GameObject player = Obj("PlayerData");
		player.AddComponent<PlayerData>();
		player.AddComponent<DoNotDestroy>();
		Obj("TestScript").AddComponent<TestScript>();
		Obj("ReadGameData").AddComponent<ReadGameData>();
		GameObject splash = Obj("SplashScreen", null, 0.5f, 0.5f);
		SplashScript script = splash.AddComponent<SplashScript>();
		script.splashScreen = splash.AddComponent<GUITexture>();
		script.splashScreen.texture = Tex("Splash");
		script.m_PluginHandlerScript = plugins;
	}

	static void MainMenu()
	{
		Camera(true);
		PluginHandler plugins = Obj("PluginHandler").AddComponent<PluginHandler>();
		GameObject splash = Blank("SplashEffect");

		GameObject main = Obj("MainScreen");
		MenuFruit("NewGame", main.transform, -3, 0.5f, splash);
		MenuFruit("Store", main.transform, 3, 0.5f, splash);
		Button("SoundButton", main.transform, -7.5f, -4.2f, true);
		Button("MusicButton", main.transform, -5.5f, -4.2f, true);
		Button("FaceBook", main.transform, 7.5f, -4.2f);
		Visual("Rings", main.transform, 0, 0.5f, 0.5f, 10, 3).tag = "Rings";

		GameObject levels = Obj("LevelsScreen");
		LevelSelection selection = levels.AddComponent<LevelSelection>();
		selection.lockPrefab = Blank("Lock");
		selection.levelObjects = new GameObject[5];
		selection.levelLock = new List<GameObject>();
		for (int i = 0; i < 5; i++)
		{
			float x = -6 + 3 * i;
			selection.levelObjects[i] = MenuFruit("Level" + (i + 1), levels.transform, x, 0.5f, splash);
			GameObject padlock = Visual("Lock" + (i + 1), levels.transform, x, 0.5f, -1, 1, 1, "Lock");
			padlock.SetActive(false);
			selection.levelLock.Add(padlock);
		}
		Button("LevelBack", levels.transform, -7.5f, -4.2f);

		GameObject store = Obj("StoreScreen");
		StoreHandler shop = store.AddComponent<StoreHandler>();
		shop.knifeList = new[] { Button("Knife_Shiny", store.transform, -4, 2), Button("Knife_Real", store.transform, 0, 2), Button("Knife_Magic", store.transform, 4, 2) };
		shop.knifeLock = Visual("KnifeLock", store.transform, 4, 2, -1, 1, 1, "Lock");
		shop.bombD = MenuFruit("StoreDiffuser", store.transform, 0, -1.5f, splash);
		shop.bombDLock = Visual("DiffuserLock", store.transform, 0, -1.5f, -1, 1, 1, "Lock");
		Button("StoreBack", store.transform, -7.5f, -4.2f);

		ButtonsHandler handler = Obj("InputHandler").AddComponent<ButtonsHandler>();
		handler.gameObject.tag = "InputHandler";
		handler.m_PluginHandlerScript = plugins;
		handler.mainRootPrefab = EngineLoop.MakePrefab(main);
		handler.levelsRootPrefab = EngineLoop.MakePrefab(levels);
		handler.storeRootPrefab = EngineLoop.MakePrefab(store);
		handler.musicBg = Clip("MenuMusic", 60);
		handler.buttonSound = Clip("Button");

		Knife(true);
		GameObject background = Visual("Background", null, 0, 0, 10, 30, 20);
		background.AddComponent<ApplyTexture>().normalTexture = Tex("MenuBackground");
		background.AddComponent<FTRBackup>();
		GameObject logo = Visual("Logo", null, 0, 3.8f, 1, 6, 2);
		logo.AddComponent<Animation>();
		logo.AddComponent<play>();
		Obj("MainMenuHandler").AddComponent<MainMenuHandler>();
		Obj("UserClass").AddComponent<UserClass>().m_PluginHandlerScript = plugins;
	}

	static readonly string[] FruitNames = { "Apple", "Banana", "Cherry", "Coconut", "Grape", "Kiwi", "Lemon", "Lime", "Mango", "Orange", "Peach", "Pear", "Pineapple", "Watermelon" };

	static GameObject FruitPrefab(string name, GameObject wallMark, GameObject splash, int pieces)
	{
		GameObject go = Obj(name, null, 0, 0, 0, 1.2f, 1.2f);
		go.tag = "Fruit";
		go.layer = Sliceable;
		Fruit fruit = go.AddComponent<Fruit>();
		fruit.WallMarkPrefab = wallMark;
		fruit.splashEffectPrefab = splash;
		fruit.sliceSound = Clips("Slice", 5);
		fruit.fruitColor = new Color(0.8f, 0.2f, 0.2f);
		fruit.m_bIsJack = name == "Jack";
		if (pieces > 0) Pieces(go, name, pieces, false, name == "Jack");
		else { Visual(name + "_Body", go.transform, 0, 0); Visual(name + "_Fuse", go.transform, 0, 0.6f, 0, 0.2f, 0.3f); }
		return EngineLoop.MakePrefab(go);
	}

	static void Level()
	{
		Camera(true);
		PluginHandler plugins = Obj("PluginHandler").AddComponent<PluginHandler>();
		GameObject splash = Blank("SplashEffect");
		GameObject wallMark = Visual("WallMark", null, 0, 0, 6);
		wallMark.AddComponent<WallMark>().wallMarkTexture = Tex("WallMark");
		EngineLoop.MakePrefab(wallMark);

		GameObject pause = Obj("PauseScreen");
		Button("PauseContinue", pause.transform, 0, 2);
		Button("PauseReplay", pause.transform, 0, 0);
		Button("PauseExit", pause.transform, 0, -2);
		Button("SoundButton", pause.transform, -7.5f, -4.2f, true);
		Button("MusicButton", pause.transform, -5.5f, -4.2f, true);
		GameObject pauseButton = Button("PauseButton", null, 8.5f, 4.8f);
		GameObject powerUp = Button("PowerUpButton", null, 8.5f, -4.2f);
		GameButtonsHandler buttons = Obj("InputHandler").AddComponent<GameButtonsHandler>();
		buttons.gameObject.tag = "InputHandler";
		buttons.m_PluginHandlerScript = plugins;
		buttons.pauseButton = pauseButton;
		buttons.pauseRootPrefab = EngineLoop.MakePrefab(pause);
		buttons.powerUpObject = powerUp;
		buttons.musicBg = Clip("LevelMusic", 60);
		buttons.buttonSound = Clip("Button");

		GameObject gameOver = Obj("GameOver");
		gameOver.AddComponent<GameOverHandler>().yourScoreMesh = Text("YourScore", gameOver.transform, 0, 2.5f).GetComponent<TextMesh>();
		MenuFruit("Restart", gameOver.transform, -6, -1, splash);
		MenuFruit("MainMenu", gameOver.transform, -2, -1, splash);
		MenuFruit("FbScore", gameOver.transform, 2, -1, splash);
		MenuFruit("TwScore", gameOver.transform, 6, -1, splash);
		gameOver.SetActive(false);

		GameObject worldObject = Obj("GameWorld");
		worldObject.tag = "GameWorld";
		GameWorld world = worldObject.AddComponent<GameWorld>();
		world.m_hitsText = Text("HitsText", null, 0, 0).GetComponent<TextMesh>();
		world.m_hitsText.gameObject.SetActive(false);
		world.m_Time = Text("TimerText", null, 0, 5).GetComponent<TextMesh>();
		world.m_BombPrefab = FruitPrefab("Bomb", wallMark, splash, 0);
		world.m_ChilliPrefab = FruitPrefab("Chilli", wallMark, splash, 2);
		world.m_GameOverfab = gameOver;
		world.pauseButton = pauseButton;
		world.pluginHandlerRef = plugins;
		world.bgList = new List<GameObject>();
		for (int i = 1; i <= 5; i++)
		{
			world.bgList.Add(Visual("Background" + i, null, 0, 0, 10, 26, 15));
			world.bgList[i - 1].AddComponent<FitToResolution>();
		}
		world.bombDiffuserChildList = new List<GameObject>();
		for (int i = 0; i < 4; i++) world.bombDiffuserChildList.Add(Visual("DiffuserBar" + (i + 1), null, -8.8f + 0.5f * i, 4.8f, 0, 0.4f, 0.6f, "DiffuserBar"));

		GameObject scores = Obj("ScoreManager");
		scores.tag = "ScoreManager";
		ScoreManager scoreManager = scores.AddComponent<ScoreManager>();
		scoreManager.scoreDisplay = Text("RunningScore", scores.transform, -6, 5).GetComponent<TextMesh>();
		scoreManager.bestScoreDisplay = Text("HighScore", scores.transform, 5, 5).GetComponent<TextMesh>();

		PoolManager pools = Obj("PoolManager").AddComponent<PoolManager>();
		foreach (string name in FruitNames) pools.PrefabPoolCollection.Add(Pool(FruitPrefab(name, wallMark, splash, 2), 3));
		pools.PrefabPoolCollection.Add(Pool(FruitPrefab("Jack", wallMark, splash, 4), 1));

		Knife knife = Knife(false);
		knife.WallMarkPrefab = wallMark;
		GameObject combo = Obj("ComboText", null, 0, 0, 0);
		ComboTextHandler comboText = combo.AddComponent<ComboTextHandler>();
		comboText.comboList = new GameObject[5];
		for (int i = 0; i < 5; i++) comboText.comboList[i] = Text("Combo" + (i + 3), combo.transform, 0, 0, i < 4 ? (i + 3) + " FRUIT COMBO" : "MEGA COMBO");
		knife.m_gComboPrefab = EngineLoop.MakePrefab(combo);

		GameObject fade = Visual("FadeEffect", null, 0, 0, -5, 30, 20, "Fade");
		fade.AddComponent<FadeEffect>().gameOverText = Text("GameOverText", null, 0, 1, "GAME OVER");
		fade.GetComponent<FadeEffect>().gameOverText.SetActive(false);
		Visual("JackFade", null, 0, 0, -1, 3, 3).AddComponent<JackFade>();
		GameObject corner = Obj("Corner");
		corner.tag = "Corner";
		foreach (Vector3 c in new[] { new Vector3(-9.8f, 5.7f), new Vector3(9.8f, 5.7f), new Vector3(-9.8f, -5.7f), new Vector3(9.8f, -5.7f) })
			Obj("CornerPoint", corner.transform, c.x, c.y);
		GameObject fps = Obj("FPSDisplay", null, 0.02f, 0.97f);
		fps.AddComponent<GUIText>();
		fps.AddComponent<FPSDisplay>();
	}

	static PrefabPool Pool(GameObject prefab, int amount)
	{
		PrefabPool pool = new PrefabPool { Amount = amount };
		pool.Prefab.PrefabName = prefab.name;
		pool.Prefab.Object = prefab;
		return pool;
	}
}
