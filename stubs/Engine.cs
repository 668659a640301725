// Stand-in for the Unity engine's objects and player loop: not Unity, only the plain behaviour that the game's
// scripts and the example host rest on. Objects hold components, scripts get Awake, Start and Update by name,
// Invoke runs on game time, and a level is built by the host each time one is loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Only null is false here. In Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		// Copies an object with its children, tags and components; the copy joins the level.
		public static GameObject Instantiate(GameObject original)
		{
			return original.Copy(null, original.name + "(Clone)");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner)
		{
			// A shallow copy: fields still point at the original's objects. Unity's Instantiate
			// points references inside the copied hierarchy at the copies.
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour script)
				script.awoken = script.started = false;
			return copy;
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Only the flag changes here. Unity also sends OnEnable or OnDisable to the object's
			// scripts.
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		// Calls the named method, if it has one, on every script of this object.
		public void SendMessage(string methodName, object value)
		{
			// A name that no script has is skipped silently here. Unity by default logs an error
			// when a message has no receiver.
			foreach (var script in GetComponents<MonoBehaviour>())
				script.Call(methodName, value);
		}

		internal GameObject Copy(Transform parent, string copyName)
		{
			var copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (var component in components.Where(c => !(c is Transform)))
				copy.components.Add(component.CopyTo(copy));
			foreach (Transform child in transform)
				child.gameObject.Copy(copy.transform, child.gameObject.name);
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		// Moves along the object's own axes.
		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}

		// Turns by degrees about the object's own axes.
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class MonoBehaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Schedule(this, methodName, time, repeatRate);
		}

		internal void Call(string methodName, params object[] args)
		{
			var key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null && method.GetParameters().Length == args.Length)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	// The player loop: runs the frames of the loaded level, 60 to a second of game time.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour script, string method, double due, float rate)> invokes = new List<(MonoBehaviour, string, double, float)>();
		static Action<int> buildLevel;
		internal static int? levelToLoad;

		public static bool quit { get; internal set; }
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		// Starts the game as a new run of the app: the engine and plug-ins start afresh, PlayerPrefs come from the file, level 0 loads.
		public static void Launch(Action<int> levelBuilder, string prefsFile)
		{
			buildLevel = levelBuilder;
			quit = false;
			Time.timeScale = 1;
			Time.time = 0;
			AudioListener.volume = 1;
			Advertisements.Advertisement.Reset();
			Purchasing.UnityPurchasing.acceptPurchases = false;
			AdmobAd.Reset();
			PlayerPrefs.Load(prefsFile);
			Load(0);
		}

		// One frame: the events of the frame (a key down or held on from the frame before, a button tapped, a trigger),
		// then Update, the Awake and Start of scripts switched on, Invoke, physics and a level load.
		public static void Frame(KeyCode? key = null, Action events = null, bool held = false)
		{
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Input.current = key;
			Input.held = held;
			events?.Invoke();
			foreach (var script in Live())
				if (script.started && script.gameObject.activeInHierarchy)
					script.Call("Update");
			Begin();
			foreach (var invoke in invokes.Where(i => i.due <= Time.time + 1e-6).ToList())
			{
				invokes.Remove(invoke);
				if (invoke.rate > 0)
					invokes.Add((invoke.script, invoke.method, invoke.due + invoke.rate, invoke.rate));
				invoke.script.Call(invoke.method);
			}
			foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			Input.current = null;
			if (levelToLoad is int level)
				Load(level);
		}

		internal static void Schedule(MonoBehaviour script, string method, float time, float rate)
		{
			invokes.Add((script, method, Time.time + time, rate));
		}

		static void Load(int level)
		{
			levelToLoad = null;
			objects.Clear();
			invokes.Clear();
			Application.loadedLevel = level;
			Console.WriteLine("level " + level + " loaded");
			buildLevel(level);
			Begin();
		}

		// Awake, then Start, once each, for the scripts of every active object that has not had them.
		static void Begin()
		{
			foreach (var script in Live().Where(s => !s.awoken))
			{
				script.awoken = true;
				script.Call("Awake");
			}
			foreach (var script in Live().Where(s => !s.started))
				if (script.gameObject.activeInHierarchy)
				{
					script.started = true;
					script.Call("Start");
				}
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
		}
	}
}
