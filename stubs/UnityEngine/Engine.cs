// Stand-in for the Unity engine: time, input, saved prefs, scene loading, physics bodies, animators
// and audio, with only the members that the game's scripts and the example host call. There is no
// renderer, physics step or sound device: values are kept for the host to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		internal static string pendingLevel;

		public static string loadedLevelName;

		/// <summary>
		/// The level loads at the end of the frame, as in Unity.
		/// </summary>
		public static void LoadLevel(string name) {
			pendingLevel = name;
		}
	}

	/// <summary>
	/// Keeps its values in memory; Save writes them to a text file in the working folder, and the first
	/// read loads that file, so progress survives a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		private static Dictionary<string, string> sValues;

		private static Dictionary<string, string> values {
			get {
				if (sValues == null) {
					sValues = new Dictionary<string, string>();
					if (File.Exists(FILE)) {
						foreach (string line in File.ReadAllLines(FILE)) {
							int tab = line.IndexOf('\t');
							sValues[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return sValues;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			string value;
			return values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static string GetString(string key, string defaultValue) {
			string value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value.ToString();
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(FILE, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll() {
			sValues = new Dictionary<string, string>();
		}
	}

	/// <summary>
	/// The pointer and touches, set by the host.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera tagged MainCamera: here, the one on the object named "Main Camera".
		/// </summary>
		public static Camera main {
			get {
				GameObject camera = GameObject.Find("Main Camera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class BoxCollider2D : Component
	{
		public Vector2 size;
	}

	public class Animator : Behaviour
	{
		private Dictionary<string, object> mValues = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { mValues[name] = value; }
		public void SetInteger(string name, int value) { mValues[name] = value; }
		public bool GetBool(string name) { return mValues.ContainsKey(name) && (bool)mValues[name]; }
		public int GetInteger(string name) { return mValues.ContainsKey(name) ? (int)mValues[name] : 0; }

		/// <summary>
		/// The parameters set so far, as "name=value" pairs.
		/// </summary>
		public override string ToString() {
			return string.Join(" ", mValues.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		/// <summary>
		/// The clips played, in order; without a sound device each one is printed instead.
		/// </summary>
		public List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying { get { return false; } }

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Console.WriteLine("sound: " + clip.name);
			played.Add(clip);
		}
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }
}
