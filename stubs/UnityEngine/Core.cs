// Stand-in for the Unity engine (UnityEngine): the object model, only the members this project
// calls, and Engine, the stand-in's own small player loop. No physics, rendering or animation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static implicit operator bool(Object o) => o != null;
		public override string ToString() => name;

		// A new GameObject named after the original at that place; components are not copied.
		public static GameObject Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// Runs the method after that many seconds of scaled time.
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		public static void print(object message) => Console.WriteLine(message);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	// Position and rotation are kept in world space; a parent only matters for being active.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent;

		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	/// <summary>
	/// The stand-in's own player loop: the scenes by name in build order, the loaded scene's objects,
	/// and the frames.
	/// </summary>
	public static class Engine {
		public static readonly List<string> scenes = new List<string>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string pendingScene;
		static bool inFrame;

		public static void Register(string scene, Action builder) {
			scenes.Add(scene);
			builders[scene] = builder;
		}

		// As in Unity, a load asked for during a frame takes effect when that frame ends.
		public static void Load(string scene) {
			if (!builders.ContainsKey(scene)) throw new ArgumentException("No scene named " + scene);
			if (inFrame) { pendingScene = scene; return; }
			objects.Clear();
			invokes.Clear();
			Resources.assets.Clear();
			Application.loadedLevelName = scene;
			builders[scene]();
		}

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			inFrame = true;
			try {
				Run("Awake", b => !b.awoken && (b.awoken = true));
				Run("Start", b => !b.started && (b.started = true));
				if (Time.timeScale > 0) Run("FixedUpdate");
				Run("Update");
				Run("OnAnimatorIK", b => b.GetComponent<Animator>() != null);
				Run("LateUpdate");
				foreach (var due in invokes.Where(i => i.time <= Time.time).ToList()) {
					invokes.Remove(due);
					Call(due.target, due.method);
				}
			} finally {
				inFrame = false;
			}
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		// Only behaviours that are enabled on active objects run.
		static void Run(string method, Func<MonoBehaviour, bool> filter = null) {
			foreach (MonoBehaviour behaviour in objects.ToList().SelectMany(o => o.behaviours).ToList())
				if (behaviour.isActiveAndEnabled && (filter == null || filter(behaviour))) Call(behaviour, method);
		}

		static void Call(MonoBehaviour target, string method) {
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
