// Stand-in for Unity's engine (UnityEngine): only the members the game's scripts call, and the few
// hooks that example/ uses to drive them. No physics, rendering, scenes or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		private static readonly List<GameObject> All = new List<GameObject>();
		private readonly List<Component> _components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject()
		{
			All.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			_components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the named method, private or not, on every behaviour of this object that has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in _components.ToList())
			{
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		/// <summary>
		/// Active objects only, as in Unity.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => All.Where(g => g.activeSelf && g.tag == tag).ToArray();

		internal static T FindComponent<T>() => All.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public static T FindObjectOfType<T>() => GameObject.FindComponent<T>();

		public void StartCoroutine(IEnumerator routine) => Time.Resume(routine);
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Collider : Component
	{
	}

	public enum RigidbodyConstraints
	{
		None,
		FreezePositionZ
	}

	public class Rigidbody : Component
	{
		private Vector3 _velocity;
		public bool isKinematic;

		/// <summary>
		/// A kinematic body has no velocity of its own and takes none.
		/// </summary>
		public Vector3 velocity
		{
			get => isKinematic ? Vector3.zero : _velocity;
			set => _velocity = isKinematic ? _velocity : value;
		}
		public RigidbodyConstraints constraints;

		public void MovePosition(Vector3 position) => transform.position = position;
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault();
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero => new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator /(Vector3 v, float f) => new Vector3(v.x / f, v.y / f, v.z / f);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Quaternion
	{
	}

	public struct Color
	{
		public float r, g, b;
		public static Color white => new Color { r = 1, g = 1, b = 1 };
		public static Color green => new Color { g = 1 };
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public enum KeyCode
	{
		None,
		Space,
		A
	}

	public static class Input
	{
		/// <summary>
		/// This frame's mouse axes and pressed key, set by the engine's part.
		/// </summary>
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static KeyCode keyDown;

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		private static readonly List<(float at, IEnumerator routine)> Waiting = new List<(float, IEnumerator)>();
		public static float time { get; private set; }
		/// <summary>
		/// Each frame that the engine's part runs counts as 0.02 s for speeds; the clock runs only on Advance.
		/// </summary>
		public static float deltaTime => 0.02f;

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
			}
		}

		/// <summary>
		/// Lets the clock run on by the given seconds, resuming each coroutine when its wait is over.
		/// </summary>
		public static void Advance(float seconds)
		{
			var end = time + seconds;
			while (Waiting.Count > 0 && Waiting.Min(w => w.at) <= end)
			{
				var next = Waiting.OrderBy(w => w.at).First();
				Waiting.Remove(next);
				time = next.at;
				Resume(next.routine);
			}
			time = end;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static event Action quitting;

		public static void Quit() => quitting?.Invoke();
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class InputField : Component
	{
		public string text = "";
	}
}
