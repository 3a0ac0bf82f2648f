// Stand-in for the Unity engine: no scene, renderer or sound, only what the scripts call. Engine plays
// the frame loop: Awake runs on AddComponent, Start on RunStart, coroutines as Pass moves the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		/// <summary>
		/// Empty here; Unity keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
		/// <summary>
		/// Destroys at once here, while Unity waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { DestroyImmediate(obj); }

		public static void DestroyImmediate(Object obj)
		{
			obj.destroyed = true;
			(obj as GameObject)?.components.ForEach(c => c.destroyed = true);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is taken as a tag here; Unity throws for a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) { this.name = name; }
		public void SetActive(bool value) { this.activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { name = this.name, gameObject = this };
			this.components.Add(c);
			Engine.added.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}
	}

	public class Transform { public Vector3 position; }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return this.gameObject.transform; } }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public class SerializeField : Attribute { }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class QualitySettings
	{
		private static int level;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; Debug.Log("Quality level: " + index); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Reads key=value lines of a PlayerPrefs.txt file, not Unity's saved preferences.
		/// </summary>
		public static int GetInt(string key, int defaultValue)
		{
			int value;
			string line = File.Exists("PlayerPrefs.txt") ? File.ReadLines("PlayerPrefs.txt").FirstOrDefault(l => l.StartsWith(key + "=")) : null;
			return int.TryParse(line?.Substring(key.Length + 1), out value) ? value : defaultValue;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() { Debug.Log("Playing: " + this.clip.name); }
	}

	public static class Resources
	{
		/// <summary>
		/// Never null here; Unity gives null when no asset is at the path.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}

	public static class Engine
	{
		internal static List<Component> added = new List<Component>();
		private static readonly List<(float due, MonoBehaviour owner, IEnumerator body)> waiting = new List<(float, MonoBehaviour, IEnumerator)>();

		public static float Time { get; private set; }

		public static void RunStart()
		{
			List<Component> fresh = added;
			added = new List<Component>();
			fresh.Where(c => c).ToList().ForEach(c => Call(c, "Start"));
		}

		public static void Pass(float seconds)
		{
			float end = Time + seconds;
			while (waiting.Any(w => w.due <= end))
			{
				var r = waiting.OrderBy(w => w.due).First();
				waiting.Remove(r);
				Time = r.due;
				Resume(r.owner, r.body);
			}
			Time = end;
		}

		// A WaitForSeconds resumes the routine that much later, anything else a frame later.
		internal static void Resume(MonoBehaviour owner, IEnumerator body)
		{
			if (owner && body.MoveNext())
				waiting.Add((Time + ((body.Current as WaitForSeconds)?.seconds ?? 1f / 60), owner, body));
		}

		internal static void Call(Component c, string message)
		{
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
