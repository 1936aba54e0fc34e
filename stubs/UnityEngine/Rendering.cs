// Stand-in for the engine's renderers, texts, GUI, sound and animation (UnityEngine). Nothing is
// drawn or heard: they keep their state, which the host's screen prints.
using System;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(string shader) { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material shared;
		[NonSerialized] bool own;

		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!own) { shared = shared == null ? new Material("") : new Material(shared); own = true; }
				return shared;
			}
			set { shared = value; own = true; }
		}
	}

	public class TrailRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
		public Material material { get; set; } = new Material("");
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
	}

	public static class GUI
	{
		/// <summary>True when this event releases a touch inside the rectangle (top-left origin).</summary>
		public static bool Button(Rect position, string text)
		{
			Vector3 m = Input.mousePosition;
			return Event.current != null && Event.current.type == EventType.MouseUp && position.Contains(new Vector3(m.x, Screen.height - m.y));
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays while its clip's length has not run out, or while looping.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		[NonSerialized] float startedAt = -1;
		public bool isPlaying { get { return startedAt >= 0 && clip != null && (loop || EngineLoop.realTime - startedAt < clip.length); } }
		public void Play() { startedAt = EngineLoop.realTime; }
		public void Stop() { startedAt = -1; }
		public void Pause() { startedAt = -1; }
	}

	public class Animation : Behaviour
	{
		public string playing { get; private set; }
		public bool Play(string animation) { playing = animation; return true; }
	}

	public class AndroidJavaObject { }
	public class AndroidJavaClass : AndroidJavaObject { }
}
