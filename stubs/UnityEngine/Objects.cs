// Stand-in for the Unity engine's objects (Object, GameObject, Component, Transform, MonoBehaviour): only
// the members the scripts and the example use, plain and single-threaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static void Destroy(Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true; }
		/// <summary>
		/// Only a GameObject can be copied, and the component copies are shallow, so they keep
		/// their references to the original's objects. Their Awake waits for the next frame, where
		/// Unity remaps such references inside the copy and calls Awake at once.
		/// </summary>
		public static Object Instantiate(Object original) => ((GameObject)original).Clone(null);
		public static T[] FindObjectsOfType<T>() => Engine.Live().SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class HideInInspector : Attribute { }

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		/// <summary>
		/// Matches the name only; Unity's Find also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);

		// Calls the method of that name on every script of this object, with the value when it takes one.
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToList()) {
				var m = Engine.Method(c.GetType(), methodName);
				// A name that no component has is ignored; Unity's default logs an error for a
				// message with no receiver.
				if (m != null) Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
		}

		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Skip(1)) {
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// Runs to the first yield at once, then on in the frames after, as in Unity.
		public void StartCoroutine(IEnumerator routine) {
			var r = new Engine.Routine { owner = this, body = routine };
			if (Engine.Advance(r)) Engine.routines.Add(r);
		}
	}

	public class Transform : Component {
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get => _parent;
			// Keeps the local values, so the world position changes; Unity's parent setter keeps
			// the world position.
			set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
		}
		public Transform root => parent == null ? this : parent.root;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 forward {
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 euler) { Rotate(euler.x, euler.y, euler.z); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
