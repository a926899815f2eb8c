// Stand-in for the Unity engine (UnityEngine), which can't be had here. It is not the engine: it runs
// the game's scripts with only the members they call, and Host below does the host's part for the
// example and the tests (frames, mouse, Resources builders). No renderer, no sound device, no physics
// but a ray straight along +z against box colliders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool Destroyed;
		public string name { get; set; }

		/// <summary>Only prefabs from Resources.Load are instantiated: their builder makes the copy.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject Prefab = original as GameObject;
			return Host.Load(() => Prefab.Builder != null ? Prefab.Builder() : new GameObject(Prefab.name)) as T;
		}

		public static void Destroy(Object obj)
		{
			GameObject G = obj as GameObject;
			foreach (Transform Child in G.transform.Children.ToArray())
			{
				Destroy(Child.gameObject);
			}
			G.Destroyed = true;
			G.Components.ForEach(C => C.Destroyed = true);
			Host.Objects.Remove(G);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.Objects.Where(G => G.activeInHierarchy).SelectMany(G => G.Components).OfType<T>().ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			return a is null || a.Destroyed ? b is null || b.Destroyed : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		internal List<Component> Components = new List<Component>();
		internal Func<GameObject> Builder;
		bool ActiveSelf = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool InScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Components.Add(transform);
			if (InScene)
			{
				Host.Objects.Add(this);
			}
		}

		public bool activeSelf => ActiveSelf;
		public bool active => ActiveSelf;
		public bool activeInHierarchy => ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			ActiveSelf = value;
			Host.Wake(this);
		}

		public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T C = new T { gameObject = this };
			Components.Add(C);
			Host.Wake(this);
			return C;
		}
	}

	public class Component : Object
	{
		internal bool Awoken, Started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs to the first yield at once, then resumes once a frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Host.Coroutines.Add((this, routine));
			}
		}
	}

	/// <summary>Positions are world positions; the parent only carries activity and Find.</summary>
	public class Transform : Component
	{
		Transform Parent;
		Vector3 Euler;
		internal List<Transform> Children = new List<Transform>();
		public Vector3 position;

		public Transform parent
		{
			get => Parent;
			set { Parent?.Children.Remove(this); Parent = value; value?.Children.Add(this); }
		}

		/// <summary>In degrees, each kept within 0..360.</summary>
		public Vector3 eulerAngles
		{
			get => Euler;
			set => Euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
		}
		internal static float Wrap(float Angle) => (Angle % 360 + 360) % 360;

		public Transform Find(string name) => Children.FirstOrDefault(C => C.gameObject.name == name);

		public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);

		/// <summary>Turns +z towards the target: pitch about x, yaw about y, no roll.</summary>
		public void LookAt(Transform target, Vector3 worldUp)
		{
			Vector3 D = target.position - position;
			double Degrees = 180 / Math.PI;
			eulerAngles = new Vector3((float)(-Math.Atan2(D.y, Math.Sqrt(D.x * D.x + D.z * D.z)) * Degrees), (float)(Math.Atan2(D.x, D.z) * Degrees), 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public static class Mathf
	{
		/// <summary>From a towards b by t (0..1) along the shorter way round, in degrees.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float Delta = Transform.Wrap(b - a + 180) - 180;
			return a + Delta * Math.Clamp(t, 0, 1);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Input
	{
		internal static bool Down, Up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && Down;
		public static bool GetMouseButtonUp(int button) => button == 0 && Up;
	}

	public class Camera : Behaviour
	{
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(C => C.CompareTag("MainCamera"));

		/// <summary>The ray starts at the screen point and runs straight along +z.</summary>
		public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = new Vector3(pos.x, pos.y, 0) };
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>The nearest active object whose box the ray crosses within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float Nearest = float.MaxValue;
			foreach (GameObject G in Host.Objects.Where(G => G.activeInHierarchy))
			{
				BoxCollider Box = G.GetComponent<BoxCollider>();
				if (Box == null)
				{
					continue;
				}
				Vector3 P = G.transform.position, Half = Box.size * 0.5f;
				float Distance = Math.Max(0, P.z - Half.z - ray.origin.z);
				bool Crossed = Math.Abs(ray.origin.x - P.x) <= Half.x && Math.Abs(ray.origin.y - P.y) <= Half.y && P.z + Half.z >= ray.origin.z;
				if (Crossed && Distance <= maxDistance && Distance < Nearest)
				{
					Nearest = Distance;
					hitInfo = new RaycastHit { transform = G.transform, point = ray.origin + new Vector3(0, 0, Distance) };
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Kept as key=value lines in a plain file, so values survive a restart.</summary>
	public static class PlayerPrefs
	{
		static string Path = "PlayerPrefs.txt";
		static Dictionary<string, int> Values;

		public static string FilePath
		{
			get => Path;
			set { Path = value; Values = null; }
		}

		static Dictionary<string, int> Load()
		{
			return Values ??= File.Exists(Path) ? File.ReadAllLines(Path).Select(L => L.Split('=')).ToDictionary(P => P[0], P => int.Parse(P[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key) => Load().GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			Load()[key] = value;
			File.WriteAllLines(Path, Values.Select(P => P.Key + "=" + P.Value));
		}
	}

	public static class Resources
	{
		/// <summary>The prefab registered for the path, or a blank placeholder named after it.</summary>
		public static Object Load(string path) => new GameObject(path, false) { Builder = Host.Prefabs.GetValueOrDefault(path) };
	}

	public static class Application
	{
		public static void Quit() => Host.QuitRequested = true;
	}

	public static class Random
	{
		static System.Random Generator = new System.Random();
		public static void InitState(int seed) => Generator = new System.Random(seed);
		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) => Generator.Next(min, max);
	}

	public class AudioClip : Object { }
	public class Material : Object { }
	public class ParticleSystem : Component { }

	public class AudioSource : Behaviour
	{
		/// <summary>No sound device: prints the clip's name.</summary>
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class HideInInspector : Attribute { }

	/// <summary>The host's part: the scene, its frames and mouse, and the Resources builders.</summary>
	public static class Host
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		internal static List<(MonoBehaviour Owner, IEnumerator Routine)> Coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		static int Loading;
		public static bool QuitRequested { get; internal set; }

		public static void Reset()
		{
			Objects.Clear();
			Coroutines.Clear();
			Prefabs.Clear();
			QuitRequested = false;
		}

		/// <summary>Builds objects as a scene or prefab loads: their Awake waits until all is built.</summary>
		public static T Load<T>(Func<T> Build)
		{
			int Before = Objects.Count;
			Loading++;
			T Built;
			try
			{
				Built = Build();
			}
			finally
			{
				Loading--;
			}
			Objects.Skip(Before).ToList().ForEach(Wake);
			return Built;
		}

		public static void Register(string path, Func<GameObject> builder) => Prefabs[path] = builder;

		/// <summary>Awake for each component not yet awake on an active object.</summary>
		internal static void Wake(GameObject G)
		{
			if (Loading > 0 || !G.activeInHierarchy)
			{
				return;
			}
			foreach (Component C in G.Components.Where(C => !C.Awoken).ToArray())
			{
				C.Awoken = true;
				Call(C, "Awake");
			}
			G.transform.Children.ToList().ForEach(Child => Wake(Child.gameObject));
		}

		public static void Press(Vector3 point)
		{
			Input.mousePosition = point;
			Input.Down = true;
		}

		public static void Release(Vector3 point)
		{
			Input.mousePosition = point;
			Input.Up = true;
		}

		/// <summary>One frame: Start where due, Update on the enabled behaviours of active objects, then coroutines.</summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			MonoBehaviour[] Live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour B in Live.Where(Runs))
			{
				if (!B.Started)
				{
					B.Started = true;
					Call(B, "Start");
				}
			}
			foreach (MonoBehaviour B in Live.Where(Runs))
			{
				Call(B, "Update");
			}
			foreach (var C in Coroutines.ToArray())
			{
				if (C.Owner.Destroyed || !Guard(C.Routine.MoveNext))
				{
					Coroutines.Remove(C);
				}
			}
			Input.Down = Input.Up = false;
		}

		static bool Runs(MonoBehaviour B) => B.enabled && !B.Destroyed && B.gameObject.activeInHierarchy;

		static void Call(Component C, string Method)
		{
			MethodInfo M = C.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (M != null)
			{
				Guard(() => { M.Invoke(C, null); return true; });
			}
		}

		/// <summary>As in the engine, a script's exception is logged and the frame goes on.</summary>
		static bool Guard(Func<bool> Run)
		{
			try
			{
				return Run();
			}
			catch (Exception E)
			{
				Console.WriteLine("Exception: " + (E.InnerException ?? E));
				return false;
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount;
	}
}

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Rendering { }
