/*
 * Plays through the game scene: collecting keys, winning, counting stars and using the direction
 * buttons. Scene.Walk places the actor at a position and runs one frame, so keys and the door are
 * triggered by position alone. A Click with a third argument sends that value with the message,
 * for example a forced time left for UiWin or a direction for Move.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	private static int FilledStars() {
		// Counts which of WinPanel/StarFilled0 to 2 are present; callers wait 5.5 s first so the
		// panel has shown them.
		return Enumerable.Range (0, 3).Count (i => Scene.Shown ("WinPanel/StarFilled" + i));
	}

	[Fact]
	public void KeysFillTheirSlotsOnceAndTheThirdOpensTheDoor () {
		Scene.Play (16);
		Vector3 start = Scene.Get<Transform> ("Actor").position;
		Vector3[] keys = Enumerable.Range (0, 3).Select (i => Scene.Get<Transform> ("Key" + i).position).ToArray ();
		// The three keys are at different positions, and each lies on a cloned Floor tile.
		Assert.Equal (3, keys.Distinct ().Count ());
		Assert.All (keys, key => Assert.Contains (Player.objects, g => g.name.StartsWith ("Floor") && g.name.EndsWith ("(Clone)") && g.transform.position.Equals (key)));

		Scene.Walk (keys [0]);
		Assert.False (Scene.Shown ("Key0") || Scene.Shown ("EmptyKey0"));
		Assert.True (Scene.Shown ("FilledKey0"));

		// Going back to key 0's spot must not count it twice: after keys 0 and 1 the door is still
		// closed.
		Scene.Walk (start);
		Scene.Walk (keys [0]);
		Scene.Walk (keys [1]);
		Assert.True (Scene.Shown ("DoorClose") && !Scene.Shown ("DoorOpen"));

		// The third key opens the door and plays sfx3 last.
		Scene.Walk (keys [2]);
		Assert.True (Scene.Shown ("DoorOpen") && !Scene.Shown ("DoorClose"));
		Assert.Equal ("sfx3", Scene.Played ().Last ());
	}

	[Theory]
	[InlineData (false, 1)]
	[InlineData (true, 0)]
	public void ReachingTheOpenDoorWinsAndNextSavesTheResult (bool isNoAd, int ads) {
		// Starts on the stage screen with level 2 unlocked and enters through the level button and
		// detail panel.
		Scene.Open (new PersistanceModel { currentLv = 2, isNoAd = isNoAd });
		Scene.Click ("Level2", "CallStagePanel");
		Scene.Click ("StageDetail", "StartGame");
		Text timer = Scene.Get<Text> ("Timer");

		// Reaching the open door opens WinPanel at once, but NextButton is shown only after the
		// 5.5 s wait below.
		Scene.Walk (Scene.Get<Transform> ("DoorOpen").position);
		string stopped = timer.text;
		Assert.True (Scene.Get<Animator> ("WinPanel").GetBool ("open"));
		Assert.False (Scene.Shown ("WinPanel/NextButton"));

		// The timer text is frozen by the win. A few 0.02 s frames into a 2-minute limit, the time
		// left shows as 01’59’’, which is above 90 s and gives 3 stars.
		Scene.Wait (5.5f);
		Assert.Equal (stopped, timer.text);
		Assert.Equal ("Time Left\n01’59’’", Scene.Get<Text> ("WinPanel/TimeText").text);
		Assert.Equal (3, FilledStars ());
		Assert.True (Scene.Shown ("WinPanel/NextButton"));

		// The saved per-level lists are comma-separated with level 1 first, so the second entry is
		// level 2. CurrentLevel moves to 3, and one ad is shown unless isNoAd is set.
		Scene.Click ("WinPanel", "NextGame");
		Assert.Equal ("Stage", Application.loadedLevelName);
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel", 0));
		Assert.StartsWith ("0,3,", PlayerPrefs.GetString ("LvStars", string.Empty));
		Assert.StartsWith ("0,1,", PlayerPrefs.GetString ("LvScores", string.Empty));
		Assert.StartsWith ("0,1199", PlayerPrefs.GetString ("LvTimes", string.Empty));
		Assert.True (Scene.Shown ("Level2/StarRight") && Scene.Shown ("Level3/Actor"));
		Assert.Equal (ads, Advertisement.shown);

		// A worse replay keeps the best stars and time.
		Scene.Click ("Level2", "CallStagePanel");
		Scene.Click ("StageDetail", "StartGame");
		// A forced win with 10 s left earns 1 star, which is worse than 3; the saved stars and
		// time keep their best values.
		Scene.Click ("WinPanel", "UiWin", 10f);
		Scene.Wait (5.5f);
		Scene.Click ("WinPanel", "NextGame");
		Assert.StartsWith ("0,3,", PlayerPrefs.GetString ("LvStars", string.Empty));
		Assert.StartsWith ("0,1199", PlayerPrefs.GetString ("LvTimes", string.Empty));
	}

	[Fact]
	public void WinStarsCountTheLimitsThatTheTimeLeftIsOver () {
		// Level 2 gives a star for more than 0, 60 and 90 seconds left.
		foreach ((float time, int stars) in new[] { (0f, 0), (0.1f, 1), (59.9f, 1), (60.1f, 2), (89.9f, 2), (90.1f, 3) }) {
			Scene.Play (2);
			Scene.Click ("WinPanel", "UiWin", time);
			Scene.Wait (5.5f);
			Assert.Equal (stars, FilledStars ());
		}
	}

	[Fact]
	public void DirectionButtonsMoveFaceAndStopTheActor () {
		Scene.Play (1);
		Rigidbody2D body = Scene.Get<Rigidbody2D> ("Actor");
		Transform sprite = Scene.Get<Transform> ("Actor/Sprite");
		// Directions 0 to 3 are up, right, down and left, at speed 5.
		Vector2[] velocities = { new Vector2 (0, 5), new Vector2 (5, 0), new Vector2 (0, -5), new Vector2 (-5, 0) };

		for (int direction = 0; direction < 4; direction++) {
			Scene.Click ("Actor", "Move", direction);
			Assert.Equal (velocities [direction], body.velocity);
			if (direction % 2 == 1) {
				// For right (1) and left (3), 2 - direction gives x scale 1 and -1.
				Assert.Equal (2 - direction, sprite.localScale.x);
			}
			Scene.Click ("Actor", "UnMove", direction);
			Assert.Equal (new Vector2 (0, 0), body.velocity);
		}
	}
}
