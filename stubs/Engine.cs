// Stand-in for the Unity engine's core (UnityEngine): objects, components and their messages, simulated
// frames, scenes, resources and player prefs. Not Unity: a plain host that lets the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the stand-in: runs simulated frames of FrameTime, and holds the scene and prefab builders
	/// that the start registers.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		public static bool HasQuit;
		/// <summary>
		/// The length of a simulated frame: 1/30 s unless a test sets another.
		/// </summary>
		public static float FrameTime = 1f / 30;
		internal static double Now;
		internal static int building;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Behaviour> pending = new List<Behaviour>();
		static readonly List<Call> calls = new List<Call>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();

		class Call { public MonoBehaviour owner; public string method; public double at, repeat; }
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public double at; public bool endOfFrame; }

		internal static bool Due(double at) => at <= Now + 1e-4;

		/// <summary>
		/// Runs one frame: Start, Update, due invokes (a repeating one as often as it fell due), coroutines,
		/// end-of-frame coroutines, due destroys.
		/// </summary>
		public static void Frame()
		{
			Now += Time.deltaTime;
			foreach (Behaviour b in behaviours.ToArray())
				if (b.live && !b.started) { b.started = true; b.Send("Start"); }
			foreach (Behaviour b in behaviours.ToArray())
				if (b.live) b.Send("Update");
			foreach (Call c in calls.ToArray())
			{
				if (!c.owner) calls.Remove(c);
				else while (calls.Contains(c) && Due(c.at))
				{
					if (c.repeat < 0) calls.Remove(c); else c.at += c.repeat;
					c.owner.Send(c.method);
				}
			}
			foreach (Routine r in routines.ToArray()) if (!r.endOfFrame && Due(r.at)) Step(r);
			foreach (Routine r in routines.ToArray()) if (r.endOfFrame) Step(r);
			foreach (var d in doomed.ToArray()) if (Due(d.at)) { doomed.Remove(d); DestroyNow(d.target); }
		}

		/// <summary>
		/// Runs the frames of the given simulated seconds.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
		}

		/// <summary>
		/// Runs a scene or prefab builder; what it creates gets Awake and OnEnable afterwards, in creation order.
		/// </summary>
		internal static void Build(Action builder)
		{
			building++;
			try { builder(); } finally { building--; }
			if (building > 0) return;
			Behaviour[] created = pending.ToArray();
			pending.Clear();
			foreach (Behaviour b in created) b.Sync();
		}

		internal static void Add(Behaviour b)
		{
			behaviours.Add(b);
			if (building > 0) pending.Add(b); else b.Sync();
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat) =>
			calls.Add(new Call { owner = owner, method = method, at = Now + time, repeat = repeat });

		internal static void Cancel(MonoBehaviour owner, string method) =>
			calls.RemoveAll(c => c.owner == owner && c.method == method);

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.owner || !r.steps.MoveNext()) { routines.Remove(r); return; }
			object wait = r.steps.Current;
			r.endOfFrame = wait is WaitForEndOfFrame;
			r.at = Now + (wait is WaitForSeconds w ? w.seconds : Time.deltaTime / 2);
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			if (target is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in g.components) DestroyNow(c);
				objects.Remove(g);
				g.transform.parent?.children.Remove(g.transform);
			}
			target.destroyed = true;
			if (target is Behaviour b)
			{
				b.Sync();
				if (b.awoken) b.Send("OnDestroy");
				behaviours.Remove(b);
			}
		}
	}

	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		/// <summary>
		/// False for null and for destroyed objects.
		/// </summary>
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Engine.Now + t));

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;

		/// <summary>
		/// Builds a fresh copy of a prefab that Resources.Load gave.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Component
		{
			GameObject copy = null;
			Engine.Build(() => copy = original.gameObject.source());
			return copy.GetComponent<T>();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		internal Func<GameObject> source;
		bool isActive = true;
		public string tag;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => isActive;
		public bool activeInHierarchy => isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			isActive = value;
			foreach (Behaviour b in Behaviours()) b.Sync();
		}

		IEnumerable<Behaviour> Behaviours() =>
			components.OfType<Behaviour>().Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Behaviours()));

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is Behaviour b) Engine.Add(b);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// The newest active object of that name.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.LastOrDefault(g => g.name == name && g.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;

		public bool enabled { get => isEnabled; set { isEnabled = value; Sync(); } }

		/// <summary>
		/// Sends Awake the first time the object is active, then OnEnable or OnDisable when that changes.
		/// </summary>
		internal void Sync()
		{
			if (Engine.building > 0) return;
			bool active = !destroyed && gameObject.activeInHierarchy;
			if (active && !awoken) { awoken = true; Send("Awake"); }
			bool on = active && isEnabled;
			if (on != live) { live = on; Send(on ? "OnEnable" : "OnDisable"); }
		}

		/// <summary>
		/// Calls a method without parameters by name, private or public, as Unity sends its messages.
		/// </summary>
		internal void Send(string method)
		{
			for (Type t = GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) { m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Engine.Cancel(this, methodName);

		/// <summary>
		/// Runs the routine to its first yield at once, then on as its yields say.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

		public static void print(object message) => Console.WriteLine(message);
	}

	/// <summary>
	/// Keeps its children in sibling order; the last one is drawn in front.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent.children.Add(this);
		}

		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public void SetAsFirstSibling() { parent.children.Remove(this); parent.children.Insert(0, this); }
		public void SetAsLastSibling() { parent.children.Remove(this); parent.children.Add(this); }
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Time
	{
		public static float deltaTime => Engine.FrameTime;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// Leaves out the upper bound.
		/// </summary>
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public enum RuntimePlatform { Android }

	/// <summary>
	/// Plays the phone: platform Android, not the editor.
	/// </summary>
	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set => dataPath = value;
		}

		public static void OpenURL(string url) => Console.WriteLine("open " + url);

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.HasQuit = true;
		}

		/// <summary>
		/// Destroys the scene's objects, all but those kept on load, then builds the scene of that index.
		/// </summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.transform.parent == null && !g.persistent) Engine.DestroyNow(g);
			if (Engine.Scenes.TryGetValue(index, out Action build)) Engine.Build(build);
			else Console.WriteLine("scene " + index + " is not in this build");
		}
	}

	/// <summary>
	/// Keeps its ints in one file under persistentDataPath, read and written on each call.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, int> Read() => File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

		/// <summary>
		/// Builds the prefab's template once, inactive and kept across loads, and gives its T.
		/// </summary>
		public static T Load<T>(string path) where T : Component
		{
			if (!templates.TryGetValue(path, out GameObject template))
			{
				Func<GameObject> builder = Engine.Prefabs[path];
				Engine.Build(() => { template = builder(); template.SetActive(false); });
				template.source = builder;
				template.persistent = true;
				templates[path] = template;
			}
			return template.GetComponent<T>();
		}
	}
}
