// What the Stage and AutoGame scene files would hold: named objects with the game's scripts on them
// and their public fields wired. Sprites and clips are blank placeholders for the missing art.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builders, for the host and the tests.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Builds the objects of the named scene.
	/// </summary>
	public static void Build(string scene) {
		// Build runs on every scene load, after Player.LoadScene has dropped the objects not kept,
		// so the camera and MainController are made anew each time; MainController's Awake reads
		// the saved data only while its static Data is still null.
		Add<Camera> ("Main Camera");
		Add<MainController> ("MainController");
		// DontDestroyOnLoad keeps the sound manager of the first scene.
		if (GameObject.Find ("SoundManager") == null) {
			// GameObject.Find sees only active objects, so a kept sound manager that had been
			// deactivated would not be found and a second one would be built.
			SoundManager sound = Add<SoundManager> ("SoundManager");
			sound.sfx = new List<AudioClip> ();
			for (int i = 0; i < 9; i++) {
				sound.sfx.Add (new AudioClip { name = "sfx" + i });
			}
			sound.audioSources = new List<AudioSource> ();
			for (int i = 0; i < 3; i++) {
				// The three effect sources and the music source are separate components on one
				// object, so GetComponent<AudioSource> gives only the first of them.
				sound.audioSources.Add (sound.gameObject.AddComponent<AudioSource> ());
			}
			sound.music = sound.gameObject.AddComponent<AudioSource> ();
		}

		// Any other scene name gets only the camera, MainController and sound manager.
		if (scene == "Stage") {
			BuildStage ();
		} else if (scene == "AutoGame") {
			BuildGame ();
		}
	}

	private static void BuildStage() {
		StageController stage = Add<StageController> ("StageController");
		stage.leftButton = Make ("LeftButton");
		stage.rightButton = Make ("RightButton");
		stage.pagePanels = new List<GameObject> { Make ("Page1"), Make ("Page2") };
		foreach (GameObject page in stage.pagePanels) {
			page.AddComponent<Animator> ();
		}

		// There is one button per level, 1 to PersistanceModel.MAX_LEVEL, with lv set to its
		// number; its images are separate objects named under it, such as Level3/StarLeft, which
		// lets the host's IsShown hide them with their parent.
		for (int lv = 1; lv <= PersistanceModel.MAX_LEVEL; lv++) {
			string name = "Level" + lv;
			StageLevelModel level = Add<StageLevelModel> (name);
			level.lv = lv;
			level.text = level.gameObject.AddComponent<Text> ();
			level.actor = Add<Image> (name + "/Actor");
			level.bgEmpty = Add<Image> (name + "/BgEmpty");
			level.bgFilled = Add<Image> (name + "/BgFilled");
			level.starLeft = Add<Image> (name + "/StarLeft");
			level.starCenter = Add<Image> (name + "/StarCenter");
			level.starRight = Add<Image> (name + "/StarRight");
			level.star2Left = Add<Image> (name + "/Star2Left");
			level.star2Right = Add<Image> (name + "/Star2Right");
		}

		StageDetailModel detail = Add<StageDetailModel> ("StageDetail");
		detail.gameObject.AddComponent<Animator> ();
		detail.capLevel = Add<Text> ("StageDetail/Level");
		detail.capDesc = Add<Text> ("StageDetail/Desc");
		detail.starEmptyLeft = Add<Image> ("StageDetail/StarEmptyLeft");
		detail.starEmptyCenter = Add<Image> ("StageDetail/StarEmptyCenter");
		detail.starEmptyRight = Add<Image> ("StageDetail/StarEmptyRight");
		// The filled stars start inactive, so while they stay so, Find cannot reach them and the
		// host does not list them.
		detail.starFilledLeft = Add<Image> ("StageDetail/StarFilledLeft", false);
		detail.starFilledCenter = Add<Image> ("StageDetail/StarFilledCenter", false);
		detail.starFilledRight = Add<Image> ("StageDetail/StarFilledRight", false);

		OuterSettingPanelModel setting = Add<OuterSettingPanelModel> ("OuterSetting");
		setting.settingPanel = setting.gameObject.AddComponent<Animator> ();
		setting.bgSoundOn = Make ("OuterSetting/BgOn", false);
		setting.bgSoundOff = Make ("OuterSetting/BgOff", false);
		setting.sfxSoundOn = Make ("OuterSetting/SfxOn", false);
		setting.sfxSoundOff = Make ("OuterSetting/SfxOff", false);
	}

	private static void BuildGame() {
		Add<GameController> ("GameController");

		MapFactory map = Add<MapFactory> ("Map");
		// The floor, wall and block prefabs are inactive, so Find and the host's listing skip
		// them; their Instantiate copies are active and named with (Clone), and MapRows draws
		// those as cells, with a name starting with Wall drawn as #.
		map.floorBlocks = new List<GameObject> { Make ("Floor0", false), Make ("Floor1", false), Make ("Floor2", false) };
		map.wall = Make ("Wall", false);
		map.sampleBlock = Make ("Block", false);
		// A one-unit collider matches the one cell per unit that MapRows assumes.
		map.sampleBlock.AddComponent<BoxCollider2D> ().size = new Vector2 (1, 1);

		// The three counters share one list of ten sprites, indexed by digit value.
		List<Sprite> numbers = new List<Sprite> ();
		for (int i = 0; i < 10; i++) {
			numbers.Add (new Sprite { name = i.ToString () });
		}
		// Digit3 has three slots, so setValue(125) shows 1, 2, 5 left to right; with more digits
		// than slots, only the last ones show.
		map.digit1 = Digits ("Digit1", 1, numbers);
		map.digit2 = Digits ("Digit2", 2, numbers);
		map.digit3 = Digits ("Digit3", 3, numbers);
		map.txtTimer = Add<Text> ("Timer");

		map.keyObjects = new List<GameObject> ();
		map.emptyKeys = new List<GameObject> ();
		map.fillKeys = new List<GameObject> ();
		for (int i = 0; i < 3; i++) {
			// The keys wait off the map until a key level places them.
			GameObject key = Make ("Key" + i);
			key.transform.position = new Vector3 (-100, -100, 0);
			map.keyObjects.Add (key);
			map.emptyKeys.Add (Make ("EmptyKey" + i, false));
			map.fillKeys.Add (Make ("FilledKey" + i, false));
		}
		map.doorOpen = Make ("DoorOpen");
		map.doorClose = Make ("DoorClose");

		// The actor is named Actor, the name that the host's commands and MapRows look it up by;
		// its sprite is a separate object, Actor/Sprite.
		NewActorModel actor = Add<NewActorModel> ("Actor");
		actor.mBody = actor.gameObject.AddComponent<Rigidbody2D> ();
		actor.actor = Make ("Actor/Sprite").transform;
		map.actor = actor.gameObject;

		SettingPanelModel setting = Add<SettingPanelModel> ("Setting");
		setting.settingPanel = setting.gameObject.AddComponent<Animator> ();
		setting.bgSoundOn = Make ("Setting/BgOn", false);
		setting.bgSoundOff = Make ("Setting/BgOff", false);
		setting.sfxSoundOn = Make ("Setting/SfxOn", false);
		setting.sfxSoundOff = Make ("Setting/SfxOff", false);
		setting.normalBox = Make ("Setting/NormalBox", false);
		setting.giveupBox = Make ("Setting/GiveupBox", false);

		WinPanelModel win = Add<WinPanelModel> ("WinPanel");
		win.winPanel = win.gameObject.AddComponent<Animator> ();
		win.txtTime = Add<Text> ("WinPanel/TimeText");
		win.btnNext = Add<Button> ("WinPanel/NextButton", false);
		win.emptyStars = new List<GameObject> ();
		win.fillStars = new List<GameObject> ();
		for (int i = 0; i < 3; i++) {
			win.emptyStars.Add (Make ("WinPanel/StarEmpty" + i, false));
			win.fillStars.Add (Make ("WinPanel/StarFilled" + i, false));
		}
		map.winPanel = win;
	}

	/// <summary>
	/// Slot images are named name/Slot0 onward, left to right, the order that setValue fills from
	/// the end.
	/// </summary>
	private static GameObject Digits(string name, int slots, List<Sprite> numbers) {
		DigitModel digit = Add<DigitModel> (name);
		digit.numbers = numbers;
		digit.digits = new List<Image> ();
		for (int i = 0; i < slots; i++) {
			digit.digits.Add (Add<Image> (name + "/Slot" + i));
		}
		return digit.gameObject;
	}

	/// <summary>
	/// The active flag is set before any component is added, and Player awakens only behaviours on
	/// active objects, so a script on an inactive object waits until it is activated.
	/// </summary>
	private static GameObject Make(string name, bool active = true) {
		GameObject gameObject = new GameObject (name);
		gameObject.SetActive (active);
		return gameObject;
	}

	private static T Add<T>(string name, bool active = true) where T : Component, new() {
		return Make (name, active).AddComponent<T> ();
	}
}
