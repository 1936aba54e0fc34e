// The host: does the engine's part for the game's scripts. It registers the three scenes, loads Splash,
// runs frames of 1/60 s and reads typed commands; `show` stands in for the screen.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: down X Y, drag X Y, up X Y, key Escape, wait SECONDS, show, quit";

	public static int Main(string[] args)
	{
		PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "prefs.txt");
		Scenes.Register();
		EngineLoop.LoadLevel("Splash");
		string line;
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			try
			{
				switch (word[0])
				{
					case "down": Touch(EventType.MouseDown, word); break;
					case "drag": Touch(EventType.MouseDrag, word); break;
					case "up": Touch(EventType.MouseUp, word); break;
					case "key": EngineLoop.Frame(key: Enum.Parse<KeyCode>(word[1])); break;
					case "wait": Wait(Number(word[1])); break;
					case "show": Show(Console.Out); break;
					case "quit": EngineLoop.QuitRequested = true; break;
					default: Console.WriteLine(Usage); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine(Usage);
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Touch(EventType type, string[] word) { EngineLoop.Frame(type, new Vector3(Number(word[1]), Number(word[2]))); }

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds * 60); i > 0 && !EngineLoop.QuitRequested; i--) EngineLoop.Frame();
	}

	/// <summary>The screen: a line for each active object on screen that shows something, then the clips playing.</summary>
	public static void Show(TextWriter output)
	{
		Camera camera = Camera.main;
		foreach (GameObject go in EngineLoop.SceneObjects())
		{
			Renderer renderer = go.GetComponent<Renderer>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			GUIText guiText = go.GetComponent<GUIText>();
			GUITexture guiTexture = go.GetComponent<GUITexture>();
			if (!(renderer != null && renderer.enabled) && mesh == null && guiText == null && guiTexture == null && go.GetComponent<Button3D>() == null) continue;
			Vector3 p = guiText != null || guiTexture != null || camera == null
				? new Vector3(go.transform.position.x * Screen.width, go.transform.position.y * Screen.height)
				: camera.WorldToScreenPoint(go.transform.position);
			if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height || (camera != null && guiText == null && guiTexture == null && p.z <= 0)) continue;
			string line = go.name + " at " + Math.Round(p.x) + "," + Math.Round(p.y);
			if (mesh != null) line += " \"" + mesh.text + "\"";
			if (guiText != null) line += " \"" + guiText.text + "\" " + guiText.material.color;
			Texture texture = guiTexture != null ? guiTexture.texture : renderer != null && renderer.enabled ? renderer.material.mainTexture : null;
			if (texture != null) line += " [" + texture.name + "]";
			if (renderer != null && renderer.enabled && renderer.material.color.a < 1) line += " alpha " + Math.Max(0, renderer.material.color.a).ToString("F2");
			Animation animation = go.GetComponent<Animation>();
			if (animation != null && animation.playing != null) line += " playing " + animation.playing;
			output.WriteLine(line);
		}
		foreach (GameObject go in EngineLoop.SceneObjects())
			foreach (AudioSource audio in go.GetComponents<AudioSource>())
				if (audio.isPlaying) output.WriteLine("audio: " + audio.clip.name);
	}
}
