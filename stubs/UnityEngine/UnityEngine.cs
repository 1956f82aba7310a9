//! Stand-in for the Unity engine, which is not to be had here: it draws nothing and holds only
//! what the scripts in src/ and the host call. Engine runs the scenes and their frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		//! moves current toward target by at most maxDistanceDelta
		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			float dx = target.x - current.x, dy = target.y - current.y;
			float distance = MathF.Sqrt(dx * dx + dy * dy);
			if (distance <= maxDistanceDelta || distance == 0) return target;
			return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Repeat(float t, float length) => Math.Clamp(t - MathF.Floor(t / length) * length, 0, length);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		//! an int from min up to, but not including, max
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public class Object
	{
		//! clones original with its components, places it and gives its behaviours Awake
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			foreach (var component in original.components)
			{
				var copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			Engine.Awake(clone);
			return clone;
		}

		//! the object goes at the end of the frame
		public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public readonly List<Component> components = new List<Component>();

		//! a new object in the running scene
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	//! a box of size centred on the object's position; every pair of them is a trigger
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		//! the stand-in's speaker: a line on the console
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("(sound from " + gameObject.name + ")");
		}
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class Canvas : Behaviour { }
	public class Font : Object { }
	public class GUIStyle { public Font font; }

	public enum KeyCode { Escape }

	public static class Time
	{
		public static float time, deltaTime = 1 / 60f, timeScale = 1;
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(); //!< keys held this frame
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>(); //!< axis values this frame
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class GUI
	{
		public static readonly List<string> labels = new List<string>(); //!< texts drawn in the last frame
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
	}

	public static class Application
	{
		public static int loadedLevel => Engine.level;
		public static void LoadLevel(int index) => Engine.pending = index;
		public static void LoadLevel(string name) => Engine.pending = Engine.scenes.FindIndex(s => s.name == name);
		public static void Quit() => Engine.quit = true;
	}

	//! the runtime: scenes in build order, the running scene's objects, and the frame loop
	public static class Engine
	{
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		public static int level, pending = -1;
		public static bool quit;
		public static string scene => scenes[level].name;

		//! takes an object out of the running scene, to be a prefab for Instantiate
		public static GameObject Prefab(GameObject obj)
		{
			objects.Remove(obj);
			return obj;
		}

		//! the old scene's objects go, the new one is built and its behaviours get Awake
		public static void Load(int index)
		{
			pending = -1;
			objects.Clear();
			GUI.labels.Clear();
			level = index;
			scenes[index].build();
			foreach (var obj in objects.ToList()) Awake(obj);
		}

		internal static void Awake(GameObject obj)
		{
			foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, "Awake");
		}

		//! one frame, in Unity's order
		public static void Frame()
		{
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}

			var colliders = objects.SelectMany(o => o.components).OfType<Collider2D>().ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
			foreach (var pair in touching.Except(now).ToList()) Trigger(pair, "OnTriggerExit2D");
			foreach (var pair in now) Trigger(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			touching = now;

			foreach (var behaviour in behaviours) Send(behaviour, "Update");
			for (int guiEvent = 0; guiEvent < 2; guiEvent++) //! OnGUI for the layout event, then the repaint event
			{
				GUI.labels.Clear();
				foreach (var behaviour in behaviours) Send(behaviour, "OnGUI");
			}

			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			if (pending >= 0) Load(pending);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
		}

		static void Trigger((Collider2D a, Collider2D b) pair, string message)
		{
			foreach (var behaviour in pair.a.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, message, pair.b);
			foreach (var behaviour in pair.b.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, message, pair.a);
		}

		//! calls the message on the behaviour by name, private ones included, as Unity does
		static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public Action onClick; //!< what the scene's On Click list calls
	}
}
