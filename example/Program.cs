// The engine's part: builds each scene's objects in code, runs the frames, and turns typed lines
// into touches, triggers and collisions. Each line is followed by one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts on the car screen and reads standard input to its end, acting on each line. A load only
/// sets Application.pending; the next Frame empties GameObject.loaded and started, then calls
/// Build, which makes the scene's objects and fills the scripts' public fields by reflection. Lines
/// reach scripts either as public methods through Touch or as engine messages through SendMessage.
/// </summary>
public static class Program
{
	static HashSet<GameObject> started = new HashSet<GameObject> ();

	public static void Main ()
	{
		// Keeps floats printed with a dot, such as 0.001, which the tests compare as text.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Build picks scenes by these positions: index 0 gets no objects, 1 is the car screen, 2
		// is level choice and 3 is gameplay.
		Application.levels = new[] { "Main Menue", "CarSelection", "Level Selection", "gameplay" };
		Application.LoadLevel ("CarSelection");
		Frame ();
		string line;
		// ReadLine gives null when input ends, which is how the tests get back out of Main.
		while ((line = Console.ReadLine ()) != null)
		{
			Play (line.Trim ());
			Frame ();
		}
	}

	// A pending load first, then Start to the scripts that have not started, then Update.
	static void Frame ()
	{
		if (Application.pending >= 0)
		{
			Application.loadedLevel = Application.pending;
			Application.pending = -1;
			GameObject.loaded.Clear ();
			started.Clear ();
			Build (Application.loadedLevel);
		}
		// This is a copy, since Start can make objects and the GameObject constructor adds them to
		// loaded. started.Add is false for an object already started, so each object gets Start
		// once per scene, in the first frame it is active.
		foreach (GameObject o in GameObject.loaded.ToArray ())
			if (o.activeInHierarchy && started.Add (o))
				o.SendMessage ("Start");
		// An object activated after its turn in the Start pass is not in started yet, so it gets
		// no Update until its Start in the next frame.
		foreach (GameObject o in GameObject.loaded.ToArray ())
			if (o.activeInHierarchy && started.Contains (o))
				o.SendMessage ("Update");
	}

	static void Build (int level)
	{
		if (level == 1)
			Script<CarSelection> ().lowbalane.SetActive (false);
		if (level == 2)
			Script<Level_Selection> ();
		if (level != 3)
			return;
		// Find sees only active objects, so each name here must be among the objects Script made
		// from gameplay's fields and must still be active, or SetActive is called on null.
		gameplay game = Script<gameplay> ();
		foreach (string name in "pause lvlcomplete fail cam2 cam3".Split (' ').Concat (Enumerable.Range (1, 10).Select (n => "lvl" + n)))
			GameObject.Find (name).SetActive (false);
		// Player is the tag Play looks for, and enter and exit pass the car's Collider. Show reads
		// the color of the first object parented to the car, which is this body.
		foreach (GameObject car in new[] { game.player1, game.player2, game.player3, game.player4 })
		{
			car.tag = "Player";
			car.AddComponent<Rigidbody> ();
			car.AddComponent<Collider> ();
			car.AddComponent<accident> ();
			GameObject body = new GameObject ("body") { tag = "body" };
			body.AddComponent<Renderer> ();
			body.transform.SetParent (car.transform);
		}
		// Play sends triggers and collisions only to objects that have a Collider; tree keeps the
		// Untagged tag.
		Thing ("parking1").AddComponent<parking1> ();
		Thing ("parking2").AddComponent<parking2> ();
		Thing ("parking3").AddComponent<parking3> ();
		Thing ("parking4").AddComponent<parking4> ();
		Thing ("checkpoint1").AddComponent<checkpoint> ();
		Thing ("checkpoint2").AddComponent<checkpoint> ();
		new GameObject ("LevelsCheckPoints").AddComponent<LevelsCheckPoints> ();
		Thing ("traffic").tag = "Vehicle";
		Thing ("pedestrian").tag = "Human";
		Thing ("barrier").tag = "accident";
		Thing ("tree");
	}

	// An object with the script, each of its GameObject, Text and Image fields filled with an
	// object of the field's name.
	static T Script<T> () where T : MonoBehaviour, new()
	{
		T script = new GameObject (typeof (T).Name).AddComponent<T> ();
		// GetFields lists only public fields. Each filled field gets an object of its own name,
		// which Find and show then reach.
		foreach (FieldInfo field in typeof (T).GetFields ())
		{
			if (field.FieldType == typeof (GameObject))
				field.SetValue (script, new GameObject (field.Name));
			if (field.FieldType == typeof (Text))
				field.SetValue (script, new GameObject (field.Name).AddComponent<Text> ());
			if (field.FieldType == typeof (Image))
				field.SetValue (script, new GameObject (field.Name).AddComponent<Image> ());
		}
		return script;
	}

	static GameObject Thing (string name)
	{
		GameObject thing = new GameObject (name);
		thing.AddComponent<Collider> ();
		return thing;
	}

	static void Play (string line)
	{
		// A count of 2 keeps any spaces in the rest, as in load Level Selection.
		string[] words = line.Split (' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		GameObject car = GameObject.FindWithTag ("Player");
		GameObject thing = GameObject.Find (rest);
		// frames N runs N frames and Main adds one more, so frames 130 advances 131; frames
		// without an integer goes on to Touch.
		if (words[0] == "show")
			Show (car);
		else if (words[0] == "frames" && int.TryParse (rest, out int frames))
			for (int i = 0; i < frames; i++)
				Frame ();
		else if (words[0] == "load")
			Application.LoadLevel (rest);
		else if (words[0] == "enter" || words[0] == "exit" || words[0] == "hit")
		{
			if (car == null || thing == null || thing.GetComponent<Collider> () == null)
				Console.WriteLine ("no car or no object: " + rest);
			else if (words[0] == "hit")
				car.SendMessage ("OnCollisionEnter", new Collision (thing.GetComponent<Collider> ()));
			else
				thing.SendMessage (words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", car.GetComponent<Collider> ());
		}
		else if (!Touch (words[0], rest))
			Console.WriteLine ("no button: " + line);
	}

	// A touch on the button wired to the public method of that name on one of the scene's scripts.
	static bool Touch (string name, string argument)
	{
		foreach (GameObject o in GameObject.loaded.Where (o => o.activeInHierarchy).ToArray ())
			foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour> ())
			{
				// DeclaredOnly stops inherited members such as StartCoroutine from counting as
				// buttons.
				MethodInfo method = script.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (method == null)
					continue;
				// The first script that declares the name decides: level 3 calls level(3), but a
				// wrong argument count or a non-integer word returns false without trying later
				// scripts.
				if (method.GetParameters ().Length == 0 && argument == "")
					method.Invoke (script, null);
				else if (method.GetParameters ().Length == 1 && int.TryParse (argument, out int number))
					method.Invoke (script, new object[] { number });
				else
					return false;
				return true;
			}
		return false;
	}

	static void Show (GameObject car)
	{
		Console.WriteLine ("scene: " + Application.levels[Application.loadedLevel]);
		Console.WriteLine ("time: " + Time.timeScale);
		Console.WriteLine ("active: " + string.Join (" ", GameObject.loaded.Where (o => o.activeInHierarchy).Select (o => o.name)));
		foreach (GameObject o in GameObject.loaded)
		{
			foreach (Text text in o.GetComponents<Text> ())
				Console.WriteLine ("text " + o.name + ": " + text.text);
			foreach (Image image in o.GetComponents<Image> ())
				Console.WriteLine ("fill " + o.name + ": " + image.fillAmount);
		}
		if (car != null)
		{
			Vector3 p = car.transform.position;
			GameObject body = GameObject.loaded.First (o => o.transform.parent == car.transform);
			Console.WriteLine ("car: " + p.x + " " + p.y + " " + p.z + " heading " + car.transform.rotation.eulerAngles.y
				+ " kinematic " + car.GetComponent<Rigidbody> ().isKinematic + " body " + body.GetComponent<Renderer> ().material.color);
		}
		// Keys print in ordinal order, so in TotalCash=700 c2=1 car1=1 the capital comes first and
		// c2 precedes car1.
		Console.WriteLine ("prefs: " + string.Join (" ", PlayerPrefs.saved.Select (p => p.Key + "=" + p.Value)));
	}
}
