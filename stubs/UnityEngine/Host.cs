// Stand-in for the game engine: the player loop. It sends the engine's messages by name, runs
// Invoke on scaled time, destroys at the end of the frame, loads the scenes the host registers and
// reports the contacts the host names. The host (example/) builds the scenes in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Host {
		public const float FrameTime = 0.02f;

		private class Scheduled {
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		private static List<GameObject> objects = new List<GameObject>();
		private static HashSet<GameObject> kept = new HashSet<GameObject>();
		private static List<Object> doomed = new List<Object>();
		private static List<Scheduled> invokes = new List<Scheduled>();
		private static Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
		private static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		private static Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		private static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static int? pendingLevel;
		private static bool building;
		private static float fixedTime;

		internal static int level;
		/// <summary>How many scenes have been loaded.</summary>
		public static int Loads { get; private set; }
		public static bool Quitting { get; internal set; }

		/// <summary>The scene's live objects, children included, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToList(); } }

		/// <summary>Where PlayerPrefs are kept; null keeps them in memory.</summary>
		public static string PrefsFile { set { PlayerPrefs.Open(value); } }

		public static void Scene(int index, string name, Action build) {
			scenes[index] = build;
			sceneNames[index] = name;
			sceneIndex[name] = index;
		}

		/// <summary>Takes an object out of the scene so that it only serves as a prefab.</summary>
		public static GameObject Prefab(GameObject go) {
			foreach (GameObject g in Tree(go)) {
				objects.Remove(g);
				g.prefab = true;
			}
			return go;
		}

		/// <summary>A prefab that Resources.Load finds by name.</summary>
		public static void Resource(string name, GameObject go) {
			resources[name] = Prefab(go);
		}

		/// <summary>Forgets every object, scene, prefab, input and setting: a fresh engine.</summary>
		public static void Reset() {
			foreach (GameObject g in objects.ToList())
				Remove(g);
			objects.Clear(); kept.Clear(); doomed.Clear(); invokes.Clear();
			sceneIndex.Clear(); scenes.Clear(); sceneNames.Clear(); resources.Clear();
			pendingLevel = null; building = false; fixedTime = 0; Quitting = false; Loads = 0;
			Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0;
			Input.Clear();
			PlayerPrefs.Open(null);
		}

		public static void Load(int index) {
			pendingLevel = index;
			EndOfFrame();
		}

		public static void Frame() {
			// Every frame lasts the fixed FrameTime scaled by timeScale, where Unity measures the
			// real time between frames.
			Time.deltaTime = FrameTime * Time.timeScale;
			Broadcast(null);
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f) {
				fixedTime -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				// Bodies only drift by their velocity, with no gravity, drag, rotation or
				// collision detection, unlike Unity; contacts come only through Contact.
				foreach (Rigidbody body in Live<Rigidbody>())
					if (!body.isKinematic)
						body.transform.position += body.velocity * Time.fixedDeltaTime;
			}
			Time.time += Time.deltaTime;
			Broadcast("Update");
			foreach (Scheduled s in invokes.Where(s => s.time <= Time.time + 1e-5f).OrderBy(s => s.time).ToList()) {
				invokes.Remove(s);
				if (!s.target.destroyed && !s.target.gameObject.destroyed)
					Call(s.target, s.method, null);
			}
			Broadcast("LateUpdate");
			// OnGUI runs once per frame here, where Unity calls it for each GUI event, at least
			// layout and repaint.
			Broadcast("OnGUI");
			Input.Clear();
			EndOfFrame();
		}

		public static void Wait(float seconds) {
			for (float t = 0; t < seconds - 1e-4f; t += FrameTime)
				Frame();
		}

		public static void Touches(params Touch[] touches) {
			Input.touches = touches;
		}

		public static void KeyUp(KeyCode key) {
			Input.keysUp.Add(key);
		}

		/// <summary>What physics would report when two colliders meet: a trigger message when either is a
		/// trigger, else a collision, to the scripts on both sides and on the bodies they belong to.</summary>
		public static void Contact(Collider a, Collider b) {
			// No rigidbody is required on either side, where Unity sends trigger and collision
			// messages only when at least one collider has one.
			if (!Touchable(a) || !Touchable(b))
				return;
			if (a.isTrigger || b.isTrigger) {
				Send(a, "OnTriggerEnter", b);
				Send(b, "OnTriggerEnter", a);
			} else {
				Send(a, "OnCollisionEnter", new Collision(a, b));
				Send(b, "OnCollisionEnter", new Collision(b, a));
			}
		}

		private static bool Touchable(Collider c) {
			return c != null && c.enabled && c.gameObject.activeInHierarchy;
		}

		private static void Send(Collider c, string message, object arg) {
			List<GameObject> receivers = new List<GameObject> { c.gameObject };
			Rigidbody body = c.GetComponentInParent<Rigidbody>();
			if (body != null && body.gameObject != c.gameObject)
				receivers.Add(body.gameObject);
			foreach (GameObject g in receivers)
				g.SendMessage(message, arg);
		}

		internal static IEnumerable<T> Live<T>() where T : Component {
			return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().Where(c => !c.destroyed)).ToList();
		}

		internal static void Add(GameObject go) {
			objects.Add(go);
		}

		internal static void Keep(GameObject go) {
			kept.Add(go);
		}

		internal static void Schedule(MonoBehaviour target, string method, float delay) {
			invokes.Add(new Scheduled { target = target, method = method, time = Time.time + delay });
		}

		internal static void Destroy(Object obj) {
			if (!ReferenceEquals(obj, null))
				doomed.Add(obj);
		}

		/// <summary>Start for behaviours not yet started, then the message, to each live behaviour.</summary>
		private static void Broadcast(string message) {
			foreach (GameObject g in Objects) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
					if (!b.isActiveAndEnabled)
						continue;
					if (!b.started) {
						b.started = true;
						Call(b, "Start", null);
					}
					if (message != null && b.isActiveAndEnabled)
						Call(b, message, null);
				}
			}
		}

		/// <summary>Awake, once, for the behaviours of an object that is active in the scene.</summary>
		internal static void Wake(GameObject go) {
			if (building || go.prefab || !go.activeInHierarchy)
				return;
			foreach (GameObject g in Tree(go).Where(g => g.activeInHierarchy)) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
					if (!b.awoken) {
						b.awoken = true;
						// Only Awake is sent; Unity would also send OnEnable, which this stub
						// never calls.
						Call(b, "Awake", null);
					}
				}
			}
		}

		internal static void Call(MonoBehaviour target, string name, object arg) {
			int count = arg == null ? 0 : 1;
			MethodInfo m = Method(target.GetType(), name, count);
			if (m == null && count == 1)
				m = Method(target.GetType(), name, 0);
			// A message with no receiver is silently dropped, where Unity's SendMessage by default
			// logs an error, and Invoke of a missing method logs one too.
			if (m == null)
				return;
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static MethodInfo Method(Type type, string name, int count) {
			if (!methods.TryGetValue((type, name, count), out MethodInfo found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
				methods[(type, name, count)] = found;
			}
			return found;
		}

		private static void EndOfFrame() {
			List<Object> now = doomed;
			doomed = new List<Object>();
			foreach (Object o in now) {
				if (o is GameObject go) {
					foreach (GameObject g in Tree(go))
						Remove(g);
					go.transform.SetParent(null);
				} else if (o is Component c && !(o is Transform)) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			invokes.RemoveAll(s => s.target.destroyed || s.target.gameObject.destroyed);
			if (pendingLevel is int index) {
				pendingLevel = null;
				foreach (GameObject g in Objects.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList())
					foreach (GameObject t in Tree(g))
						Remove(t);
				invokes.RemoveAll(s => s.target.gameObject.destroyed);
				level = index;
				Loads++;
				building = true;
				try {
					scenes[index]();
				} finally {
					building = false;
				}
				foreach (GameObject g in Objects.Where(g => g.transform.parent == null).ToList())
					Wake(g);
			}
		}

		private static void Remove(GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			objects.Remove(g);
			kept.Remove(g);
		}

		internal static List<GameObject> Tree(GameObject go) {
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children.ToList())
				all.AddRange(Tree(child.gameObject));
			return all;
		}

		internal static void LoadLevel(int index) {
			pendingLevel = index;
		}

		internal static void LoadLevel(string name) {
			pendingLevel = sceneIndex[name];
		}

		internal static string SceneName { get { return sceneNames.TryGetValue(level, out string n) ? n : ""; } }

		/// <summary>A deep copy of an object with its children and components; fields that pointed inside
		/// the original point at the copies.</summary>
		internal static Object Clone(Object original, Transform parent) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			Wake(copy);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed)) {
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			copy.active = source.activeSelf;
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				if (t == typeof(MonoBehaviour))
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is Material m)
				return new Material { mainTexture = m.mainTexture };
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
