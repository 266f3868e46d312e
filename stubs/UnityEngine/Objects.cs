// Stand-in for the Unity engine: objects, components and the player loop, with only the members
// that the game's scripts and the example host call. Objects live in one flat scene list, and a
// child object is a separate object named "Parent/Child".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Prefabs are inactive objects that stand for Unity's assets; the copy is active.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// A game object leaves the scene; other objects are left to the garbage collector.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				GameObject.scene.Remove(gameObject);
				Player.behaviours.RemoveAll(b => b.gameObject == gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal bool keep;
		private List<Component> mComponents = new List<Component>();
		private bool mActive = true;

		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeSelf { get { return mActive; } }

		public void SetActive(bool value) {
			mActive = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			mComponents.Add(component);
			if (component is MonoBehaviour) {
				Player.behaviours.Add(component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T>() {
			return mComponents.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return scene.Find(g => g.mActive && g.name == name);
		}

		/// <summary>
		/// Calls the method, public or private, on each MonoBehaviour of this object that has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour behaviour in mComponents.OfType<MonoBehaviour>().ToList()) {
				received |= Player.Call(behaviour, methodName, value);
			}
			if (!received) {
				Debug.Log(string.Format("SendMessage {0} has no receiver!", methodName));
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() {
			return new T();
		}
	}

	/// <summary>
	/// Stand-in for Unity's player: starts scenes, runs frames and loads the level that a script asked for.
	/// </summary>
	public static class Player
	{
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		/// <summary>
		/// Builds the objects of the named scene, as its scene file would; set by the host.
		/// </summary>
		public static Action<string> BuildScene;

		public static IList<GameObject> objects { get { return GameObject.scene; } }

		/// <summary>
		/// Drops the objects that DontDestroyOnLoad does not keep, builds the scene and starts it.
		/// </summary>
		public static void LoadScene(string name) {
			foreach (GameObject gameObject in GameObject.scene.Where(g => !g.keep).ToList()) {
				Object.Destroy(gameObject);
			}
			Application.loadedLevelName = name;
			BuildScene(name);
			Awaken();
		}

		/// <summary>
		/// One frame of dt seconds: FixedUpdate, then Update, then the level load asked for.
		/// </summary>
		public static void Frame(float dt) {
			Awaken();
			Time.deltaTime = dt;
			foreach (string step in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour behaviour in behaviours.Where(b => b.awoken && b.gameObject.activeSelf).ToList()) {
					Call(behaviour, step, null);
				}
			}
			if (Application.pendingLevel != null) {
				string level = Application.pendingLevel;
				Application.pendingLevel = null;
				LoadScene(level);
			}
		}

		/// <summary>
		/// For tests: no objects, no prefs, no input, no ads shown.
		/// </summary>
		public static void Reset() {
			GameObject.scene.Clear();
			behaviours.Clear();
			PlayerPrefs.DeleteAll();
			Application.pendingLevel = null;
			Input.mousePosition = new Vector3();
			Advertisements.Advertisement.shown = 0;
		}

		/// <summary>
		/// Awake on every new behaviour of an active object, then Start on each.
		/// </summary>
		private static void Awaken() {
			List<MonoBehaviour> fresh = behaviours.Where(b => !b.awoken && b.gameObject.activeSelf).ToList();
			foreach (MonoBehaviour behaviour in fresh) {
				behaviour.awoken = true;
				Call(behaviour, "Awake", null);
			}
			foreach (MonoBehaviour behaviour in fresh) {
				Call(behaviour, "Start", null);
			}
		}

		internal static bool Call(MonoBehaviour behaviour, string methodName, object value) {
			object[] args = value == null ? new object[0] : new object[] { value };
			MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null) {
				return false;
			}
			if (value != null) {
				Type type = method.GetParameters()[0].ParameterType;
				args[0] = type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
			}
			try {
				method.Invoke(behaviour, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
