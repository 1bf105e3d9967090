// Stand-in for the Unity engine (UnityEngine), which can't be had here: the members the scripts call,
// and Engine, the part that runs a scene's frames in game time.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Holds the scene. AddComponent calls Awake at once; each frame calls Start once on new components,
	/// then Update, then FixedUpdate, then resumes the coroutines that are due. A frame is 0.02 s of
	/// game time.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		internal static int frameCount;
		internal static bool running = true;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Component> components = new List<Component>();
		static HashSet<Component> started = new HashSet<Component>();
		static Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();

		public static void Clear()
		{
			objects.Clear();
			components.Clear();
			started.Clear();
			coroutines.Clear();
			frameCount = 0;
			running = true;
		}

		internal static void Add(Component component)
		{
			components.Add(component);
			Call(component, "Awake");
		}

		static void Call(Component component, string method)
		{
			MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		public static void Frame()
		{
			if (!running)
			{
				return;
			}
			foreach (Component c in components.ToArray())
			{
				if (started.Add(c))
				{
					Call(c, "Start");
				}
			}
			foreach (Component c in components.ToArray())
			{
				Call(c, "Update");
			}
			foreach (Component c in components.ToArray())
			{
				Call(c, "FixedUpdate");
			}
			foreach (KeyValuePair<IEnumerator, float> c in new List<KeyValuePair<IEnumerator, float>>(coroutines))
			{
				if (Time.time >= c.Value)
				{
					Resume(c.Key);
				}
			}
			frameCount++;
		}

		/// <summary>
		/// Runs frames for that much game time, or until Application.Quit.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / frameTime); i > 0 && running; i--)
			{
				Frame();
			}
		}

		// Runs a coroutine up to its next yield; a WaitForSeconds sets when it goes on.
		internal static void Resume(IEnumerator routine)
		{
			coroutines.Remove(routine);
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutines[routine] = Time.time + (wait == null ? frameTime : wait.seconds);
			}
		}
	}

	public class GameObject
	{
		public string name;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(routine);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time
		{
			get { return Engine.frameCount * Engine.frameTime; }
		}

		// The scene is loaded when the engine's scene is cleared.
		public static float timeSinceLevelLoad
		{
			get { return time; }
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index)
		{
			level = index;
		}

		public static int GetQualityLevel()
		{
			return level;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1.0f;
	}

	public static class Application
	{
		// Saves the prefs and stops the frame loop; the process goes on.
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.running = false;
		}
	}

	public class AudioClip
	{
		public string name;
		public float length;

		// No samples are kept: a clip is its name and length.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// No speaker here: a clip that sounds is printed and kept in lastPlayed. Play lasts the clip's
	/// length in game time.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public int priority = 128;
		public AudioClip lastPlayed;
		float endTime;

		public bool isPlaying
		{
			get { return Time.time < endTime; }
		}

		public void Play()
		{
			endTime = Time.time + clip.length;
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			lastPlayed = oneShot;
			Debug.Log(gameObject.name + " plays " + oneShot.name);
		}
	}

	/// <summary>
	/// Kept in a text file, a line a key (type, key, value, by tabs): read on first use, written by
	/// Save. The file is PLAYERPREFS_PATH, else playerprefs.txt in the working directory.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, object> Prefs()
		{
			if (prefs == null)
			{
				prefs = new Dictionary<string, object>();
				foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
				{
					string[] p = line.Split('\t', 3);
					prefs[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				}
			}
			return prefs;
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Prefs().TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Prefs()[key] = value; }
		public static void SetFloat(string key, float value) { Prefs()[key] = value; }
		public static void SetString(string key, string value) { Prefs()[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in Prefs())
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				lines.Add(type + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, object>();
		}
	}
}
