// Stand-in for the engine's object model (UnityEngine): objects, game objects, components,
// transforms and behaviours, written from what the game's scripts call. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model over the lists EngineLoop keeps. Destroyed objects compare
	/// equal to null, as in Unity. The differences from Unity that matter are noted on the members
	/// below.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// This returns only the name, whereas Unity's Object.ToString also adds the type in
		/// parentheses.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>
		/// Only a GameObject can be cloned in this stub, because passing a Component fails this
		/// cast with InvalidCastException. Unity instead clones the component's whole game object
		/// and returns the matching component.
		/// </summary>
		public static Object Instantiate(Object original) { return EngineLoop.Clone((GameObject)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = EngineLoop.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy(Object obj) { EngineLoop.destroyQueue.Add(obj); }
		public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.persistent = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.objects)
				if (go.activeInHierarchy && go.GetComponent(type) is Component c) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, persistent;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineLoop.objects.Add(this);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) EngineLoop.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			EngineLoop.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray(); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.destroyed) return c;
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b) EngineLoop.Send(b, methodName, value);
		}
		public void SendMessageUpwards(string methodName, object value = null)
		{
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
		}

		/// <summary>
		/// This matches the bare name only. Unity's Find also accepts a path with '/' through the
		/// hierarchy, and such a path matches nothing here unless an object literally has that
		/// name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineLoop.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		public void SendMessageUpwards(string methodName, object value = null) { gameObject.SendMessageUpwards(methodName, value); }
	}

	public class Transform : Component
	{
		Transform parentT;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public void SetParent(Transform value)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = value;
			if (value != null) value.children.Add(this);
			position = pos;
			rotation = rot;
			localScale = value == null ? scale : Vector3.Scale(scale, Inverse(value.lossyScale));
		}
		internal void Detach() { if (parentT != null) parentT.children.Remove(this); parentT = null; }

		static Vector3 Inverse(Vector3 v) { return new Vector3(1 / v.x, 1 / v.y, 1 / v.z); }
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : Vector3.Scale(Inverse(parentT.lossyScale), Quaternion.Inverse(parentT.rotation) * (value - parentT.position)); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		/// <summary>The old two-argument form: turns about a world axis through the object's own position, angle in radians.</summary>
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly Dictionary<string, Action> calls = new Dictionary<string, Action>();

		public static void print(object message) { Debug.Log(message); }
		public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, time)); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add(c);
			EngineLoop.Step(this, c, 0);
			return c;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(string className)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				if (assembly.GetType(className) is Type t) return (ScriptableObject)Activator.CreateInstance(t);
			return null;
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal float wait;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type;
		public RequireComponent(Type type) { m_Type = type; }
	}
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
