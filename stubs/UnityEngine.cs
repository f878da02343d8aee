// Stand-in for the Unity engine: the members that src/ calls, and the engine's part that they rely on.
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Vector3 is System.Numerics', with Unity's extra members here.
	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		extension(Vector3 v)
		{
			public float magnitude => v.Length();
			public static Vector3 up => Vector3.UnitY;
			// A zero-length vector gives NaN here, unlike Unity, whose Vector3.Angle returns 0 for
			// vectors too short to normalise.
			public static float Angle(Vector3 a, Vector3 b) => MathF.Acos(Math.Clamp(Vector3.Dot(a, b) / a.Length() / b.Length(), -1, 1)) * 180 / MathF.PI;
		}
	}

	/// <summary>
	/// red is default here, all zero, unlike Unity's opaque red (1, 0, 0, 1).
	/// </summary>
	public struct Color { public static Color red => default; }
	public struct RaycastHit { public Transform transform; }
	public class Object { public string name; }
	public class Font : Object { }
	public class AudioClip : Object { public float length; }
	public class SphereCollider : Component { public float radius = 0.5f; }
	public class Animator : Component { public void SetFloat(string name, float value) { } }
	public static class Debug { public static void DrawRay(Vector3 start, Vector3 dir, Color color) { } }

	public class GameObject : Object
	{
		internal static List<GameObject> all = new();
		internal List<Component> components = new();
		public string tag;
		public Transform transform;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponent<T>() ?? all.Where(g => g.transform.parent == transform).Select(g => g.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => all.Find(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		/// <summary>
		/// forward is a stored field here, unlike Unity, where it is derived from the rotation and
		/// setting it rotates the object.
		/// </summary>
		public Vector3 position, forward = Vector3.UnitZ;
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
		public void InvokeRepeating(string method, float delay, float rate)
		{
			StartCoroutine(Repeat());
			IEnumerator Repeat()
			{
				for (float wait = delay; ; wait = rate)
				{
					yield return new WaitForSeconds(wait);
					Call(method);
				}
			}
		}
	}

	public record WaitForSeconds(float seconds);

	// The frame loop and the clock.
	public static class Engine
	{
		public static float time;
		static List<(IEnumerator routine, float wake)> routines = new();
		internal static IEnumerable<T> All<T>() => GameObject.all.SelectMany(g => g.components).OfType<T>();
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
		public static void NewScene()
		{
			time = 0;
			GameObject.all.Clear();
			routines.Clear();
			PlayerPrefs.ints.Clear();
		}
		// Start on new scripts, Update on all, then the agents move and due coroutines resume.
		public static void Step(float deltaTime)
		{
			time += deltaTime;
			foreach (var script in All<MonoBehaviour>().Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			foreach (var script in All<MonoBehaviour>())
				script.Call("Update");
			foreach (var agent in All<AI.NavMeshAgent>())
				agent.Move(deltaTime);
			foreach (var due in routines.Where(r => r.wake <= time).ToList())
			{
				routines.Remove(due);
				Resume(due.routine);
			}
		}
	}

	public record struct Ray(Vector3 origin, Vector3 direction);

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			var direction = Vector3.Normalize(ray.direction);
			foreach (var sphere in Engine.All<SphereCollider>())
			{
				var toCenter = sphere.transform.position - ray.origin;
				float along = Vector3.Dot(toCenter, direction);
				float entry = along - MathF.Sqrt(along * along - toCenter.LengthSquared() + sphere.radius * sphere.radius);
				if (entry >= 0 && entry <= maxDistance)
				{
					maxDistance = entry;
					hit.transform = sphere.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public class AudioSource : Component
	{
		float end;
		public AudioClip clip;
		public bool isPlaying => Engine.time < end;
		public void Play() => end = Engine.time + clip.length;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	namespace UI
	{
		public class Text : Component
		{
			public string text;
			public Font font;
		}
	}

	namespace AI
	{
		public class NavMeshAgent : Component
		{
			Vector3? destination;
			public float speed = 3.5f, stoppingDistance;
			public Vector3 velocity;
			public void SetDestination(Vector3 target) => destination = target;
			// Walks straight (there is no mesh) and faces the way it walks.
			internal void Move(float deltaTime)
			{
				var way = (destination ?? transform.position) - transform.position;
				float left = way.magnitude - stoppingDistance;
				// Velocity jumps to full speed at once here, unlike Unity's agent, which
				// accelerates at 8 units per second squared by default.
				velocity = left > 0 ? way * (Math.Min(speed, left / deltaTime) / way.magnitude) : default;
				transform.position += velocity * deltaTime;
				if (left > 0)
					transform.forward = Vector3.Normalize(way);
			}
		}
	}
}
