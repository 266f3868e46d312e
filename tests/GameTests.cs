/*
 * Checks the game scene through the Scene helper. Each test starts a level with Scene.Play, runs
 * fixed 0.02 s frames with Wait and Click, then checks which objects are present, their components
 * and the saved prefs. The maze test reads the grid from Program.MapRows and checks that it is
 * connected with the breadth-first Reachable helper. The other tests cover the countdown, the
 * joystick and the setting panel. Both ways of ending the game (time running out and giving up)
 * return to "Stage", show one ad and save no stars.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// The floor cells that can be reached from the start cell (1, 1).
	/// </summary>
	private static int Reachable(List<string> rows) {
		// Breadth-first search from (1, 1); seen is both the visited set and the result, so its
		// final size is the number of reachable cells.
		HashSet<(int, int)> seen = new HashSet<(int, int)> { (1, 1) };
		Queue<(int, int)> queue = new Queue<(int, int)> (seen);
		while (queue.Count > 0) {
			(int row, int column) = queue.Dequeue ();
			// Neighbours are indexed with no bounds check, so the search relies on the '#' border
			// asserted by the test before it is called.
			foreach ((int r, int c) in new[] { (row - 1, column), (row + 1, column), (row, column - 1), (row, column + 1) }) {
				// seen.Add returns false for a cell already visited, so each open cell is queued
				// only once.
				if (rows [r] [c] != '#' && seen.Add ((r, c))) {
					queue.Enqueue ((r, c));
				}
			}
		}
		return seen.Count;
	}

	[Fact]
	public void LevelBuildsItsMazeActorDoorDigitsTimerAndKeySlots () {
		Scene.Play (1);
		List<string> rows = Program.MapRows ();

		Assert.Equal (9, rows.Count);
		// Grid maze layout on the 9×9 map: the border and every cell with two even coordinates are
		// walls, and every cell with two odd coordinates is open. Mixed-parity cells such as (3,
		// 4) are passages that may be either.
		for (int row = 0; row < 9; row++) {
			for (int column = 0; column < 9; column++) {
				bool isBorder = row == 0 || column == 0 || row == 8 || column == 8;
				if (isBorder || (row % 2 == 0 && column % 2 == 0)) {
					Assert.Equal ('#', rows [row] [column]);
				} else if (row % 2 == 1 && column % 2 == 1) {
					Assert.NotEqual ('#', rows [row] [column]);
				}
			}
		}
		// Every non-'#' cell must be reachable from the start, so the maze has no cut-off pockets.
		Assert.Equal (string.Concat (rows).Count (cell => cell != '#'), Reachable (rows));
		Assert.Equal ('A', rows [1] [1]);
		Assert.Equal ('D', rows [7] [7]);
		Assert.False (Scene.Shown ("DoorClose") || Scene.Shown ("Digit2"));
		Assert.Equal ("1", Scene.Get<Image> ("Digit1/Slot0").sprite.name);
		Assert.Equal ("01’00’’", Scene.Get<Text> ("Timer").text);

		// Replaying level 1 must give the same rows, so a level's maze is the same on every run.
		Scene.Play (1);
		Assert.Equal (rows, Program.MapRows ());

		// Level 16 has a 19-row map, shows its number in the two-slot Digit2 group as "1" and "6",
		// and shows empty key slots and a closed door.
		Scene.Play (16);
		Assert.Equal (19, Program.MapRows ().Count);
		Assert.False (Scene.Shown ("Digit1") || Scene.Shown ("DoorOpen"));
		Assert.Equal (new[] { "1", "6" }, new[] { "Digit2/Slot0", "Digit2/Slot1" }.Select (slot => Scene.Get<Image> (slot).sprite.name));
		Assert.True (Scene.Shown ("EmptyKey0") && Scene.Shown ("EmptyKey1") && Scene.Shown ("EmptyKey2") && Scene.Shown ("DoorClose"));
	}

	[Fact]
	public void CountdownTurnsRedUnder30SecondsAndEndsTheGameWithNothingSaved () {
		Scene.Play (1);
		Text timer = Scene.Get<Text> ("Timer");

		// 29 s into the 60 s limit the text begins "00’3" and is white; at 31 s it begins "00’2"
		// and is red. Each Wait runs seconds / 0.02 frames, so 29 s is 1450 frames.
		Scene.Wait (29);
		Assert.StartsWith ("00’3", timer.text);
		Assert.Equal (Color.white, timer.color);

		Scene.Wait (2);
		Assert.StartsWith ("00’2", timer.text);
		Assert.Equal (Color.red, timer.color);

		// 29.1 more seconds brings the total to 60.1 s, past the limit.
		Scene.Wait (29.1f);
		Assert.Equal ("Stage", Application.loadedLevelName);
		Assert.Equal (1, Advertisement.shown);
		Assert.Equal (string.Empty, PlayerPrefs.GetString ("LvStars", string.Empty));
	}

	[Fact]
	public void JoystickMovesAndFacesTheActorAndTheCameraFollows () {
		Scene.Play (1);
		Rigidbody2D body = Scene.Get<Rigidbody2D> ("Actor");
		Transform sprite = Scene.Get<Transform> ("Actor/Sprite");
		// The actor is moved off its start so the camera's follow shows in its position.
		Scene.Get<Transform> ("Actor").position = new Vector3 (2, -1, 0);

		// Pressing at (100, 100) and dragging 50 pixels right gives velocity (5, 0) and x scale 1.
		// The camera takes the actor's x and y at z -10.
		Input.mousePosition = new Vector3 (100, 100, 0);
		Scene.Click ("Actor", "PushDownAxis");
		Input.mousePosition = new Vector3 (150, 100, 0);
		Scene.Wait (0.04f);
		Assert.Equal (new Vector2 (5, 0), body.velocity);
		Assert.Equal (1, sprite.localScale.x);
		Assert.Equal (new Vector3 (2, -1, -10), Camera.main.transform.position);

		// Dragging 60 pixels left gives (-5, 0) and flips the sprite with x scale -1.
		Input.mousePosition = new Vector3 (40, 100, 0);
		Scene.Wait (0.04f);
		Assert.Equal (new Vector2 (-5, 0), body.velocity);
		Assert.Equal (-1, sprite.localScale.x);

		// An offset of (8, -8) from the press point gives zero velocity, so small drags do not
		// move the actor.
		Input.mousePosition = new Vector3 (108, 92, 0);
		Scene.Wait (0.04f);
		Assert.Equal (new Vector2 (0, 0), body.velocity);

		// After PushUpAxis the velocity stays zero even though the pointer is still 50 pixels
		// right of the press point.
		Input.mousePosition = new Vector3 (150, 100, 0);
		Scene.Wait (0.04f);
		Scene.Click ("Actor", "PushUpAxis");
		Scene.Wait (0.04f);
		Assert.Equal (new Vector2 (0, 0), body.velocity);
	}

	[Fact]
	public void SettingPanelPausesResumesAndGivesUpWithNothingSaved () {
		Scene.Play (1);
		Text timer = Scene.Get<Text> ("Timer");
		Animator panel = Scene.Get<Animator> ("Setting");
		// 1.5 s passes so the timer text has moved from its start value.
		Scene.Wait (1.5f);

		// Pausing opens the panel and the timer text does not change over 2 s; closing the panel
		// lets it run again.
		Scene.Click ("Setting", "UiSetting");
		Assert.Equal (GameController.GameState.Pause, GameController.GAME_STATE);
		Assert.True (panel.GetBool ("open") && Scene.Shown ("Setting/NormalBox"));
		string paused = timer.text;
		Scene.Wait (2);
		Assert.Equal (paused, timer.text);

		Scene.Click ("Setting", "CloseUiSetting");
		Scene.Wait (2);
		Assert.NotEqual (paused, timer.text);

		// Once the state is End, UiSetting plays sfx4 and leaves the panel closed.
		GameController.GAME_STATE = GameController.GameState.End;
		Scene.Click ("Setting", "UiSetting");
		Assert.Equal ("sfx4", Scene.Played ().Last ());
		Assert.False (panel.GetBool ("open"));

		// The give-up box and the normal box replace each other; NoGiveUp brings the normal box
		// back.
		Scene.Click ("Setting", "ShowGiveUp");
		Assert.True (Scene.Shown ("Setting/GiveupBox") && !Scene.Shown ("Setting/NormalBox"));
		Scene.Click ("Setting", "NoGiveUp");
		Assert.True (Scene.Shown ("Setting/NormalBox") && !Scene.Shown ("Setting/GiveupBox"));

		Scene.Click ("Setting", "YesGiveUp");
		Assert.Equal ("Stage", Application.loadedLevelName);
		Assert.Equal (1, Advertisement.shown);
		Assert.Equal (string.Empty, PlayerPrefs.GetString ("LvStars", string.Empty));
	}
}
