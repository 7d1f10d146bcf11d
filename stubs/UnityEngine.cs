// Stand-in for the Unity engine: only the members that the game's scripts, the example and the
// tests call. It keeps the loaded scene's objects and hands the engine's messages to the scripts
// by name; the example (example/) runs the frames and builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		// The objects of the loaded scene, in the order they were made.
		public static List<GameObject> loaded = new List<GameObject> ();

		public string tag = "Untagged";
		public Transform transform;
		private bool active = true;
		private List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			loaded.Add (this);
		}

		public void SetActive (bool value) { active = value; }

		// An object is active in the hierarchy when it and all its parents are active.
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		// Like Unity's, these find only objects that are active in the hierarchy.
		public static GameObject FindWithTag (string tag) { return loaded.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy); }

		public static GameObject Find (string name) { return loaded.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }

		// Calls the method of that name, private too, on each script of this object that has one.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ())
			{
				MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke (script, method.GetParameters ().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
	}

	public class MonoBehaviour : Component
	{
		// The engine's log.
		public static void print (object message) { Console.Error.WriteLine (message); }

		// Runs the named coroutine of this script to its end: its waits pass at once.
		public void StartCoroutine (string methodName)
		{
			IEnumerator routine = (IEnumerator)GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null);
			while (routine.MoveNext ()) { }
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		public void SetParent (Transform parent) { this.parent = parent; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	// Keeps the Euler angles that it is made from.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler (Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }

		public override string ToString () { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }

		public Collision (Collider collider) { this.collider = collider; }
	}

	public class WaitForSeconds
	{
		public WaitForSeconds (float seconds) { }
	}

	// Saved values, kept in memory for the run.
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, int> saved = new SortedDictionary<string, int> (StringComparer.Ordinal);

		public static int GetInt (string key) { return saved.TryGetValue (key, out int value) ? value : 0; }
		public static void SetInt (string key, int value) { saved[key] = value; }
		public static void DeleteAll () { saved.Clear (); }
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		// The build's scenes in order, and the one to load at the next frame (-1: none); the
		// example sets the first and carries out the second.
		public static string[] levels = new string[0];
		public static int pending = -1;
		public static int loadedLevel;

		// Scene names match without regard to case, as in Unity.
		public static void LoadLevel (string name)
		{
			int index = Array.FindIndex (levels, level => string.Equals (level, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				Console.WriteLine ("no scene: " + name);
			else
				LoadLevel (index);
		}

		public static void LoadLevel (int index) { pending = index; }

		public static void OpenURL (string url) { Console.WriteLine ("open: " + url); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		private float fill = 1;

		// Kept within 0..1, as in Unity.
		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}
}

namespace UnityEngine.Advertisements
{
	// Only a using names this namespace; a namespace exists in C# only with a type in it.
	internal static class Advertisement { }
}
