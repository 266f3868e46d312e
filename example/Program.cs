// The example host: does what Unity's player does for the game's scripts. It starts in the Stage
// scene, reads one command a line from standard input and runs a frame of 0.02 s after each; a
// level that a script loads is built by the scene builders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	private const float FRAME = 0.02f;

	public static void Main() {
		Player.BuildScene = Scenes.Build;
		Player.LoadScene ("Stage");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			try {
				int frames = Run (words);
				for (int i = 0; i < frames; i++) {
					Player.Frame (FRAME);
				}
			} catch (FormatException) {
				Console.WriteLine ("not a number in: " + line);
			}
		}
	}

	/// <summary>
	/// Runs one command and returns how many frames should follow it.
	/// </summary>
	private static int Run(string[] words) {
		GameObject target = words.Length > 1 ? GameObject.Find (words [1]) : null;
		GameObject actor = GameObject.Find ("Actor");
		switch (words [0]) {
		case "click" when words.Length == 3 || words.Length == 4:
			if (target == null) {
				return Unknown (words [1]);
			}
			target.SendMessage (words [2], words.Length == 4 ? Number (words [3]) : null);
			return 1;
		case "press" when words.Length == 3:
		case "drag" when words.Length == 3:
			if (actor == null) {
				return Unknown ("Actor");
			}
			Input.mousePosition = new Vector3 ((float)Number (words [1]), (float)Number (words [2]), 0);
			if (words [0] == "press") {
				actor.SendMessage ("PushDownAxis");
			}
			return 1;
		case "release":
			if (actor == null) {
				return Unknown ("Actor");
			}
			actor.SendMessage ("PushUpAxis");
			return 1;
		case "walk" when words.Length == 2:
			if (actor == null || target == null) {
				return Unknown (actor == null ? "Actor" : words [1]);
			}
			// Stands for the walk that Unity's physics would carry out.
			actor.transform.position = target.transform.position;
			return 1;
		case "wait" when words.Length == 2:
			return (int)Math.Round (Number (words [1]) / FRAME);
		case "show":
			Show ();
			return 1;
		}
		Console.WriteLine ("unknown command: " + string.Join (" ", words));
		return 0;
	}

	private static int Unknown(string name) {
		Console.WriteLine ("unknown object: " + name);
		return 0;
	}

	private static double Number(string word) {
		return double.Parse (word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The renderer's stand-in: the scene's name, a line for each shown object that is not a map
	/// tile, then in the game the map as text.
	/// </summary>
	private static void Show() {
		Console.WriteLine ("scene " + Application.loadedLevelName);
		foreach (GameObject gameObject in Player.objects.Where (g => IsShown (g) && !g.name.EndsWith ("(Clone)"))) {
			string line = gameObject.name;
			Text text = gameObject.GetComponent<Text> ();
			if (text != null) {
				line += " \"" + text.text + "\"" + (text.color.Equals (Color.white) ? "" : " " + text.color);
			}
			Image image = gameObject.GetComponent<Image> ();
			if (image != null && image.sprite != null) {
				line += " sprite " + image.sprite.name;
			}
			Animator animator = gameObject.GetComponent<Animator> ();
			if (animator != null) {
				line += " [" + animator + "]";
			}
			Console.WriteLine (line + " at " + gameObject.transform.position);
		}
		foreach (string row in MapRows ()) {
			Console.WriteLine (row);
		}
	}

	/// <summary>
	/// An object is shown when it is active and so is its parent, the object named before its last '/'.
	/// </summary>
	private static bool IsShown(GameObject gameObject) {
		int slash = gameObject.name.LastIndexOf ('/');
		if (slash < 0) {
			return gameObject.activeSelf;
		}
		GameObject parent = Player.objects.FirstOrDefault (g => g.name == gameObject.name.Substring (0, slash));
		return gameObject.activeSelf && (parent == null || IsShown (parent));
	}

	/// <summary>
	/// The map of the game scene, a character a cell: # wall, . floor, A actor, K key, D open door,
	/// d closed door. Cells are one unit wide, as the scene's sample block is.
	/// </summary>
	public static List<string> MapRows() {
		List<string> rows = new List<string> ();
		GameObject[] tiles = Player.objects.Where (g => g.name.EndsWith ("(Clone)")).ToArray ();
		if (tiles.Length == 0) {
			return rows;
		}
		float left = tiles.Min (t => t.transform.position.x);
		float top = tiles.Max (t => t.transform.position.y);
		int columns = (int)Math.Round (tiles.Max (t => t.transform.position.x) - left) + 1;
		int lines = (int)Math.Round (top - tiles.Min (t => t.transform.position.y)) + 1;
		char[,] cells = new char[lines, columns];

		void Put(GameObject gameObject, char mark) {
			int row = (int)Math.Round (top - gameObject.transform.position.y);
			int column = (int)Math.Round (gameObject.transform.position.x - left);
			if (row >= 0 && row < lines && column >= 0 && column < columns) {
				cells [row, column] = mark;
			}
		}
		foreach (GameObject tile in tiles) {
			Put (tile, tile.name.StartsWith ("Wall") ? '#' : '.');
		}
		// Later marks cover earlier ones: the actor is drawn last.
		foreach ((string name, char mark) in new[] { ("DoorOpen", 'D'), ("DoorClose", 'd'), ("Key0", 'K'), ("Key1", 'K'), ("Key2", 'K'), ("Actor", 'A') }) {
			GameObject gameObject = GameObject.Find (name);
			if (gameObject != null) {
				Put (gameObject, mark);
			}
		}
		for (int row = 0; row < lines; row++) {
			rows.Add (new string (Enumerable.Range (0, columns).Select (column => cells [row, column]).ToArray ()));
		}
		return rows;
	}
}
