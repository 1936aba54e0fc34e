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

	/// <summary>A swipe across the object, left to right.</summary>
	public static void Swipe(GameObject go)
	{
		Vector3 p = OnScreen(go);
		Touch(EventType.MouseDown, p - new Vector3(30, 0));
		Touch(EventType.MouseDrag, p - new Vector3(10, 0));
		Touch(EventType.MouseDrag, p);
		Touch(EventType.MouseUp, p);
	}

	public static void Click(GameObject go)
	{
		Touch(EventType.MouseDown, OnScreen(go));
		Touch(EventType.MouseUp, OnScreen(go));
	}

	public static void Key() { EngineLoop.Frame(key: KeyCode.Escape); }
}
