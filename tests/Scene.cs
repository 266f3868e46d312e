using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts scenes through the host's builders and runs their frames, as the player does.
/// </summary>
public static class Scene
{
	/// <summary>
	/// A fresh start of the player on the stage screen, from the given saved progress.
	/// </summary>
	public static void Open(PersistanceModel saved = null) {
		Player.Reset ();
		MainController.Data = null;
		if (saved != null) {
			saved.Save ();
		}
		Player.BuildScene = Scenes.Build;
		Player.LoadScene ("Stage");
	}

	/// <summary>
	/// The game scene on the given level, as if it had been picked on the stage screen.
	/// </summary>
	public static void Play(int level) {
		Player.Reset ();
		MainController.Data = new PersistanceModel { currentLv = level, gameLv = level };
		Player.BuildScene = Scenes.Build;
		Player.LoadScene ("AutoGame");
	}

	public static void Wait(float seconds) {
		for (int i = 0; i < Math.Round (seconds / 0.02f); i++) {
			Player.Frame (0.02f);
		}
	}

	/// <summary>
	/// A button press: the message, then one frame.
	/// </summary>
	public static void Click(string name, string method, object value = null) {
		GameObject.Find (name).SendMessage (method, value);
		Player.Frame (0.02f);
	}

	/// <summary>
	/// The host's walk: the actor stands at the position, then one frame.
	/// </summary>
	public static void Walk(Vector3 position) {
		Get<Transform> ("Actor").position = position;
		Player.Frame (0.02f);
	}

	public static bool Shown(string name) {
		return GameObject.Find (name) != null;
	}

	public static T Get<T>(string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	public static List<string> Played() {
		return Get<AudioSource> ("SoundManager").played.Select (clip => clip.name).ToList ();
	}
}
