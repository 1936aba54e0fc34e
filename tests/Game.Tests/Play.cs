using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, in-process, and touches objects where the screen shows them.</summary>
static class Play
{
	public static StringWriter Log;

	public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()); }

	public static void Start(string prefs = null)
	{
		EngineLoop.Reset();
		PlayerPrefs.UseFile(prefs ?? NewPrefs());
		Log = new StringWriter();
		EngineLoop.Output = Log;
		Scenes.Register();
		EngineLoop.LoadLevel("Splash");
	}

	public static void Menu(string prefs = null) { Start(prefs); Wait(1); }

	public static void Wait(float seconds) { Program.Wait(seconds); }

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static Vector3 OnScreen(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

	public static void Touch(EventType type, Vector3 at) { EngineLoop.Frame(type, at); }

	/// <summary>A swipe across the object, left to right, following it as it moves.</summary>
	public static void Swipe(GameObject go)
	{
		Touch(EventType.MouseDown, OnScreen(go) - new Vector3(40, 0));
		Touch(EventType.MouseDrag, OnScreen(go) - new Vector3(20, 0));
		Touch(EventType.MouseDrag, OnScreen(go));
		Touch(EventType.MouseUp, OnScreen(go));
	}

	/// <summary>The level as Level1 opens it: the level stored in PlayerData, then the scene, started.</summary>
	public static GameWorld Level(int level = 1, int diffuser = 0)
	{
		Menu();
		PlayerData.playerData.SetLevel(level);
		PlayerData.playerData.SetBombDiffuser(diffuser);
		Application.LoadLevel("BasicLevel_001");
		EngineLoop.Frame();
		EngineLoop.Frame();
		return GameWorld.instance;
	}

	/// <summary>A fruit from its pool (or a copy of a prefab), held still at x, y.</summary>
	public static Fruit Place(GameObject go, float x, float y)
	{
		EngineLoop.Frame();
		Fruit fruit = go.GetComponent<Fruit>();
		fruit.SetPosition(new Vector3(x, y, 0));
		go.GetComponent<Rigidbody>().isKinematic = true;
		return fruit;
	}

	public static Fruit Place(string pool, float x, float y) { return Place(PoolManager.Spawn(pool), x, y); }

	public static void Click(GameObject go)
	{
		Touch(EventType.MouseDown, OnScreen(go));
		Touch(EventType.MouseUp, OnScreen(go));
	}

	public static void Key() { EngineLoop.Frame(key: KeyCode.Escape); }
}
