using UnityEngine;

/// <summary>
/// Game controller.
/// </summary>
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Start: the game runs; Pause: the setting panel is open; End: the game is over, won or timed out.
	/// </summary>
	public enum GameState {
		Start,
		Pause,
		End
	}

	public static GameState GAME_STATE;
	public static float MAX_ZOOM;
	public static GameController instance;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		GAME_STATE = GameState.Start;
	}

	/// <summary>
	/// Ends the game when the time is up and goes back to the stage screen; nothing is saved.
	/// </summary>
	public void TimeUp() {
		GAME_STATE = GameState.End;
		MainController.RequestInterstitial ();
		Application.LoadLevel ("Stage");
	}
}
