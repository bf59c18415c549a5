// Stand-in for the game engine: objects, components and the hierarchy. No rendering and no real
// physics; the host (example/) builds the scenes and drives the frames through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original) {
			return Host.Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Host.Clone(original, null);
			GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
			go.transform.position = position;
			go.transform.localRotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj) {
			Host.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			Host.Keep(go);
		}

		// Like the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return o != null;
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// Turning an object off sends nothing, and turning it on sends only Awake; Unity also
			// sends OnDisable and OnEnable.
			active = value;
			if (value)
				Host.Wake(this);
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>() {
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public static GameObject FindWithTag(string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Host.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// Likewise an undefined tag gives an empty array here, where Unity throws.
			return Host.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Host.Call(b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponentInParent<T>() {
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component GetComponentInParent(Type type) {
			for (Transform t = transform; t != null; t = t.parent) {
				Component c = t.gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;

		public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time) {
			Host.Schedule(this, methodName, time);
		}
	}

	public class Transform : Component, IEnumerable {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 eulerAngles;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public Vector3 position {
			// World position is the sum of local offsets, ignoring parent rotation and scale,
			// which Unity applies.
			get { return (parentTransform == null ? Vector3.zero : parentTransform.position) + localPosition; }
			set { localPosition = value - (parentTransform == null ? Vector3.zero : parentTransform.position); }
		}

		// Keeps the world position, as the engine does.
		public void SetParent(Transform newParent) {
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			position = world;
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild(string path) {
			return Find(path);
		}

		public void Rotate(Vector3 eulers) {
			// Only the stored angles add up, and localRotation and position are untouched, where
			// Unity's Rotate turns the rotation itself, in local space by default.
			eulerAngles += eulers;
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}
}
