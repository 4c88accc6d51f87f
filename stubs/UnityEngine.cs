// Stand-in for the Unity engine (UnityEngine): only the members that the lobby scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Keeps the object's game object when another scene loads.</summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		/// <summary>Every object of the loaded scenes, oldest first.</summary>
		public static List<GameObject> all = new List<GameObject> ();
		public const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public List<Component> components = new List<Component> ();
		public bool activeSelf = true;
		public bool kept;

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>The newest active object of that name, which holds the newest copy of a kept script.</summary>
		public static GameObject Find (string name)
		{
			return all.FindLast (go => go.activeSelf && go.name == name);
		}

		/// <summary>Calls the method, public or not, on every component that has it.</summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName, Methods);
				if (method != null)
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new[] { value });
			}
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, null, options);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the coroutine to its end at once; its waits take no time.</summary>
		public void StartCoroutine (string methodName)
		{
			IEnumerator routine = (IEnumerator)GetType ().GetMethod (methodName, GameObject.Methods).Invoke (this, null);
			while (routine.MoveNext ()) {
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play ()
		{
			Console.WriteLine ("sound played by " + gameObject.name);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Reads Resources/path.txt beside the program.</summary>
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { name = path, text = File.ReadAllText (file) } : null;
		}
	}

	/// <summary>Kept in memory and written to PlayerPrefs.json in the working folder by Save.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (FileName) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FileName)) : new Dictionary<string, string> ();
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Prefs.TryGetValue (key, out string value) ? int.Parse (value) : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Prefs [key] = value.ToString ();
		}

		public static string GetString (string key)
		{
			return Prefs.TryGetValue (key, out string value) ? value : string.Empty;
		}

		public static void SetString (string key, string value)
		{
			Prefs [key] = value;
		}

		public static void DeleteAll ()
		{
			Prefs.Clear ();
		}

		public static void Save ()
		{
			File.WriteAllText (FileName, JsonSerializer.Serialize (Prefs));
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>The scene that LoadLevel asked for; the host loads it after the frame.</summary>
		public static string levelToLoad;
		public static bool isQuitting;

		public static void LoadLevel (string name)
		{
			Console.WriteLine ("LoadLevel " + name);
			levelToLoad = name;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			isQuitting = true;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static int width = 1280;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		/// <summary>The key that the host holds down for this frame.</summary>
		public static KeyCode keyDown;

		public static bool GetKeyDown (KeyCode key)
		{
			return key == keyDown;
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds (float seconds)
		{
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI
	{
		/// <summary>The labels drawn in this frame's OnGUI.</summary>
		public static List<string> drawn = new List<string> ();

		public static void Label (Rect position, string text)
		{
			drawn.Add ("(" + position.x + ", " + position.y + ") " + text);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f); } }
		public static Color green { get { return new Color (0f, 1f, 0f); } }
		public static Color red { get { return new Color (1f, 0f, 0f); } }

		public override string ToString ()
		{
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>From min up to max, max left out.</summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	/// <summary>The platform's game service: its screens are only announced.</summary>
	public static class Social
	{
		public static void ShowAchievementsUI ()
		{
			Console.WriteLine ("game service: achievements shown");
		}

		public static void ShowLeaderboardUI ()
		{
			Console.WriteLine ("game service: leaderboard shown");
		}
	}
}
