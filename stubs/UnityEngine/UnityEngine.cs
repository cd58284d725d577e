// A plain stand-in for the Unity engine, which can't be had here: only what the game's scripts, the
// player and the tests call, in a flat world where things turn about the vertical axis alone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null check here, unlike Unity, which also treats destroyed objects as false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		public static T[] FindObjectsOfType<T>() where T : Component => GameObject.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		// The objects of the loaded scene, in the order they were made.
		public static List<GameObject> scene = new List<GameObject>();

		internal List<Component> components = new List<Component>();
		public string tag;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();

		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
				script.Receive(methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Calls the script's method of that name, public or not, with no arguments, as the engine does.
		public void Receive(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		// The turn about the vertical axis in degrees, clockwise seen from above: 90 faces +x.
		public float yaw;

		public Vector3 forward => new Vector3(Mathf.Sin(yaw * Mathf.Deg2Rad), 0, Mathf.Cos(yaw * Mathf.Deg2Rad));
		public Vector3 right => new Vector3(forward.z, 0, -forward.x);

		public Vector3 position
		{
			// The setter writes localPosition even on a child, unlike Unity, where setting
			// position moves a child to that world point.
			get => parent ? parent.position + parent.right * localPosition.x + Vector3.up * localPosition.y + parent.forward * localPosition.z : localPosition;
			set => localPosition = value;
		}

		/// <summary>
		/// Only the y angle is used; Unity turns about all three axes.
		/// </summary>
		public void Rotate(float x, float y, float z) => yaw += y;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// An axis-aligned box of the given size about its object.
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size;

		/// <summary>
		/// The box ignores yaw, unlike Unity, whose bounds enclose the turned collider.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public float pitch = 1;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains(Vector3 p) => Mathf.Abs(p.x - center.x) <= size.x / 2 && Mathf.Abs(p.y - center.y) <= size.y / 2 && Mathf.Abs(p.z - center.z) <= size.z / 2;

		/// <summary>
		/// Strict comparisons, so touching boxes don't intersect here, while Unity's Intersects
		/// counts touching as intersecting.
		/// </summary>
		public bool Intersects(Bounds b) => Mathf.Abs(b.center.x - center.x) < (b.size.x + size.x) / 2 && Mathf.Abs(b.center.y - center.y) < (b.size.y + size.y) / 2 && Mathf.Abs(b.center.z - center.z) < (b.size.z + size.z) / 2;
	}

	public static class Physics
	{
		// Moves each body by its velocity; a move into a solid collider is undone and reported.
		public static void Simulate(float step)
		{
			// There is no gravity or force here, unlike Unity. OnCollisionEnter goes only to the
			// moving body, with no argument, and again on every blocked step, where Unity sends it
			// to both objects once per contact.
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				Vector3 from = body.transform.position;
				body.transform.position = from + body.velocity * step;
				if (body.collider && Object.FindObjectsOfType<Collider>().Any(c => c != body.collider && !c.isTrigger && c.bounds.Intersects(body.collider.bounds)))
				{
					body.transform.position = from;
					body.velocity = Vector3.zero;
					body.gameObject.SendMessage("OnCollisionEnter");
				}
			}
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude => Mathf.Sqrt(x * x + y * y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3();
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => Mathf.Sqrt(Dot(this, this));

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center => new Vector2(x + width / 2, y + height / 2);

		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public const float Rad2Deg = 180 / MathF.PI;

		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp(float f, float min, float max) => Math.Clamp(f, min, max);
		public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 seconds per frame times timeScale, unlike Unity, which measures each frame.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum TouchPhase
	{
		Began,
		Moved
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Touches are in pixels from the screen's bottom left.
	public static class Input
	{
		public static Touch[] touches = { };

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];
	}

	public class HideInInspector : Attribute
	{
	}

	public class Texture : Object
	{
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle box = new GUIStyle();
	}

	public class GUIContent
	{
		public string text;
		public Texture image;

		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text;
			this.image = image;
		}
	}

	// Records what each frame shows, with rects on screen; GUI space has its origin top left.
	public static class GUI
	{
		public static List<string> shown = new List<string>();
		public static GUISkin skin = new GUISkin();
		public static Color backgroundColor = Color.white;
		static Rect group;

		static Rect Show(string kind, Rect rect, string text)
		{
			rect.x += group.x;
			rect.y += group.y;
			shown.Add($"{kind} \"{text}\" at {rect.x},{rect.y} {rect.width}x{rect.height}");
			return rect;
		}

		public static void Label(Rect rect, string text, GUIStyle style = null) => Show("Label", rect, text);
		public static void Box(Rect rect, string text) => Show("Box", rect, text);
		public static void BeginGroup(Rect rect) => group = rect;
		public static void EndGroup() => group = new Rect();

		// True in the frame a finger lands inside the button.
		public static bool Button(Rect rect, GUIContent content)
		{
			rect = Show("Button", rect, content.image ? content.image.name : content.text);
			// Unlike Unity, which reports a click when it is released over the button.
			return Input.touches.Any(t => t.phase == TouchPhase.Began && rect.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}
	}

	// Keeps its values in a text file in the working directory, a key=value line each.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Read() => File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue) => Read().TryGetValue(key, out string value) ? value : defaultValue;

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> values = Read();
			values[key] = value;
			// Writes the file at once, unlike Unity, which saves on Save or when the game quits.
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	// LoadLevel takes effect when the frame ends, when the player builds the level.
	public static class Application
	{
		public static string[] levels = { };
		public static int loadedLevel;
		public static int? levelToLoad;

		public static string loadedLevelName => levels[loadedLevel];

		public static void LoadLevel(int index) => levelToLoad = index;
		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(levels, name));
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}
}
