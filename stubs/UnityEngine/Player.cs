// Stand-in for Unity's player loop and the small engine services the scripts call (Time, Debug,
// Resources, PlayerPrefs, Application): not Unity itself. Player is the host's handle on it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the frames as Unity does: Awake when an active object gets a component or first turns
	/// active, Start before a component's first Update, then Update and LateUpdate on active objects.
	/// An exception is logged and the frame goes on. A scene load happens at the end of the frame.
	/// </summary>
	public static class Player
	{
		public static readonly List<GameObject> roots = new List<GameObject>();

		private static readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();
		private static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static string sceneToLoad;

		/// <summary>Destroys every object, kept ones too, as a new start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots) root.destroyed = true;
			roots.Clear();
			mainThread.Clear();
			sceneToLoad = null;
		}

		/// <summary>Runs an action on the main thread at the start of the next frame.</summary>
		internal static void Post(Action action)
		{
			mainThread.Enqueue(action);
		}

		public static void Frame()
		{
			Time.time = (float)clock.Elapsed.TotalSeconds;
			while (mainThread.TryDequeue(out Action action)) Run(action);

			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray()) Collect(root, live);
			foreach (MonoBehaviour b in live)
			{
				if (!b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in live) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
			foreach (MonoBehaviour b in live) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");

			if (sceneToLoad != null) LoadScene();
		}

		private static void LoadScene()
		{
			string scene = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject root in roots.FindAll(r => !r.keptOnLoad)) root.destroyed = true;
			roots.RemoveAll(r => r.destroyed);
			Run(SceneManagement.SceneManager.scenes[scene]);
		}

		private static void Collect(GameObject go, List<MonoBehaviour> live)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is MonoBehaviour b) live.Add(b);
			foreach (GameObject child in go.children.ToArray()) Collect(child, live);
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (GameObject child in go.children.ToArray()) if (child.activeSelf) AwakeAll(child);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		private static void Call(MonoBehaviour b, string message)
		{
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					Run(() => m.Invoke(b, null));
					return;
				}
			}
		}

		private static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
		}
	}

	public static class Time
	{
		/// <summary>Seconds since the player started, read at the start of each frame.</summary>
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A TextAsset from the file of that name in the Resources folder beside the program, or null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (systemTypeInstance != typeof(TextAsset) || !Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, name + ".*"))
				return new TextAsset { name = name, text = File.ReadAllText(file) };
			return null;
		}
	}

	public static class Application
	{
		/// <summary>The folder "PersistentData" under the folder the program runs from.</summary>
		public static string persistentDataPath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "PersistentData"); }
		}
	}

	/// <summary>Preferences kept as key=value lines in PlayerPrefs.txt beside the persistent data.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;

		private static string FilePath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Prefs()
		{
			if (prefs == null)
			{
				prefs = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
						prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
			}
			return prefs;
		}

		public static void DeleteAll()
		{
			Prefs().Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Prefs()) lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
