// Stand-in for the engine's services (UnityEngine): time, screen, input, saved settings, the log,
// resources and the application. No device: what a phone would do is printed instead.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 600;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode keyDown;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>True in the frame the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
	}

	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint }

	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type;
	}

	/// <summary>Saved settings; Save, Application.Quit and the host's end write them to the file the host names, which the next start reads.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3) values[parts[1]] = parts[0] == "i" ? (object)int.Parse(parts[2]) : parts[2];
			}
		}

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (var pair in values) lines.Add((pair.Value is int ? "i" : "s") + "\t" + pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineLoop.Output.WriteLine(message); }
		public static void LogError(object message, Object context) { EngineLoop.Output.WriteLine("Error: " + message); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>A file under Resources/ beside the program, found by its path without extension.</summary>
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(Path.GetDirectoryName(full))) return null;
			foreach (string f in Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
			return null;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate { get; set; }
		/// <summary>Settable here: the host and tests take the device on and off line.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) { EngineLoop.LoadLevelAtEndOfFrame(name); }
		public static void OpenURL(string url) { EngineLoop.Output.WriteLine("OpenURL: " + url); }
		public static void Quit()
		{
			EngineLoop.Output.WriteLine("Quit");
			EngineLoop.QuitRequested = true;
			PlayerPrefs.Save();
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { EngineLoop.Output.WriteLine("Vibrate"); }
	}
}
