// Stand-in for the Unity engine's scene objects (UnityEngine), which can't be had here: only the
// members that the game's scripts and the host call, doing the plain work that those calls need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		/// <summary>
		/// Copies a GameObject with its children and components. Public fields are copied, and any
		/// reference to an object of the original points at its copy, as the engine's does.
		/// </summary>
		public static Object Instantiate(Object original){
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			copyTree (root, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Transform || !(pair.Key is Component))
					continue;
				foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue (pair.Value, copyValue (field.GetValue (pair.Key), copies));
				}
			}
			return copies [original];
		}

		private static void copyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies){
			GameObject copy = new GameObject (original.name);
			copy.layer = original.layer;
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components) {
				if (!(component is Transform))
					copies [component] = copy.addComponent (component.GetType ());
			}
			for (int i = 0; i < original.transform.childCount; i++) {
				copyTree (original.transform.GetChild (i).gameObject, copy.transform, copies);
			}
		}

		private static object copyValue(object value, Dictionary<Object, Object> copies){
			Object copy;
			if (value is Object && copies.TryGetValue ((Object)value, out copy))
				return copy;
			if (!(value is IList))
				return value;
			IList list = (IList)value;
			IList result = value is Array
				? Array.CreateInstance (value.GetType ().GetElementType (), list.Count)
				: (IList)Activator.CreateInstance (value.GetType ());
			for (int i = 0; i < list.Count; i++) {
				if (value is Array)
					result [i] = copyValue (list [i], copies);
				else
					result.Add (copyValue (list [i], copies));
			}
			return result;
		}
	}

	public class Component : Object {

		internal bool isAwake;
		internal bool isStarted;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T>() where T : class {
			return gameObject.GetComponents<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject : Object {

		public string name;
		public int layer;
		internal List<Component> components = new List<Component> ();

		public GameObject(string name){
			this.name = name;
			addComponent (typeof(Transform));
		}

		public Transform transform {
			get { return (Transform)components [0]; }
		}

		public T AddComponent<T>() where T : Component {
			return (T)addComponent (typeof(T));
		}

		internal Component addComponent(Type type){
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			EngineLoop.components.Add (component);
			return component;
		}

		public T GetComponent<T>() where T : class {
			T[] found = GetComponents<T> ();
			return found.Length > 0 ? found [0] : null;
		}

		public T[] GetComponents<T>() where T : class {
			List<T> found = new List<T> ();
			foreach (Component component in components) {
				if (component is T)
					found.Add (component as T);
			}
			return found.ToArray ();
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component that has one, with
		/// the value when the method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null){
			foreach (Component component in components.ToArray()) {
				EngineLoop.call (component, methodName, value);
			}
		}
	}

	public class Transform : Component {

		private Transform parentTransform;
		private List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the local position, rotation and scale.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index){
			return children [index];
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
		}

		public Vector3 position {
			get {
				if (parent == null)
					return localPosition;
				return parent.position + parent.rotation * Vector3.Scale (parent.worldScale (), localPosition);
			}
		}

		public Vector3 forward {
			get { return rotation * new Vector3 (0, 0, 1); }
		}

		/// <summary>
		/// The old overload: turns about a world axis through the object's own position, by an angle
		/// in radians.
		/// </summary>
		public void RotateAround(Vector3 axis, float angle){
			Quaternion world = Quaternion.AngleAxis (angle * Mathf.Rad2Deg, axis) * rotation;
			localRotation = parent == null ? world : parent.rotation.inverse () * world;
		}

		private Vector3 worldScale(){
			return parent == null ? localScale : Vector3.Scale (parent.worldScale (), localScale);
		}
	}

	/// <summary>
	/// Stand-in for the engine's frame loop, for the host alone: it steps frames over every
	/// component that an object has been given.
	/// </summary>
	public static class EngineLoop {

		internal static List<Component> components = new List<Component> ();

		/// <summary>
		/// Advances Time by deltaTime, then, in creation order, calls Awake once on each new
		/// component, Start once before an enabled one's first Update, and Update on each enabled
		/// one.
		/// </summary>
		public static void step(float deltaTime){
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Component[] current = components.ToArray ();
			foreach (Component component in current) {
				if (!component.isAwake) {
					component.isAwake = true;
					call (component, "Awake", null);
				}
			}
			foreach (Component component in current) {
				Behaviour behaviour = component as Behaviour;
				if (behaviour == null || !behaviour.enabled)
					continue;
				if (!component.isStarted) {
					component.isStarted = true;
					call (component, "Start", null);
				}
				call (component, "Update", null);
			}
		}

		/// <summary>
		/// Drops every component and sets the clock back to zero, as a new scene does.
		/// </summary>
		public static void clear(){
			components.Clear ();
			Time.time = 0;
			Time.deltaTime = 0;
		}

		internal static void call(Component component, string methodName, object value){
			for (Type type = component.GetType(); type != null; type = type.BaseType) {
				MethodInfo method = type.GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null) {
					method.Invoke (component, method.GetParameters ().Length == 1 ? new object[] { value } : null);
					return;
				}
			}
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine (message);
		}
	}
}
