using UnityEngine;

/// <summary>
/// New actor model.
/// </summary>
public class NewActorModel : MonoBehaviour
{
	public Rigidbody2D mBody;
	public Transform actor;

	private float mMoveX;
	private float mMoveY;
	private Vector2 mCurrentV;

	private bool mIsWalk;
	private float mSfxWalkTime;

	private bool mIsAxisPushDown;
	private Vector2 mPushPosition;
	private float mPushSensitive = 10;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.GAME_STATE == GameController.GameState.Start) {
			// The input direction is scaled to a speed of 5 units per second on each axis, so
			// diagonal moves are faster.
			mBody.velocity = mCurrentV * 5;
			// The camera follows the actor at z = -10, and only while the game is running.
			Camera.main.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, -10);
		}

		// This works like a virtual joystick: the offset from the first press point sets the
		// direction on each axis.
		if (mIsAxisPushDown) {
			Vector3 scale = actor.localScale;
			Vector2 currentPosition;

			if (Input.touchCount > 0) {
				currentPosition = Input.touches [0].position;
			} else {
				currentPosition = Input.mousePosition;
			}

			Vector2 difPosition = currentPosition - mPushPosition;

			// Offsets within 10 pixels are a dead zone and give no movement on that axis.
			if (difPosition.x < -mPushSensitive) {
				mMoveX = -1;
				// The sprite is flipped by the sign of x scale to face left or right; vertical
				// moves keep the last facing.
				scale.x = -1;
				actor.localScale = scale;
			} else if (difPosition.x > mPushSensitive) {
				mMoveX = 1;
				scale.x = 1;
				actor.localScale = scale;
			} else {
				mMoveX = 0;
			}

			if (difPosition.y < -mPushSensitive) {
				mMoveY = -1;
			} else if (difPosition.y > mPushSensitive) {
				mMoveY = 1;
			} else {
				mMoveY = 0;
			}
			
			Debug.Log(string.Format("Move: {0},{1}", mMoveX, mMoveY));
			// Input is still read while paused, but the velocity only updates once the state is
			// Start again.
			mCurrentV.Set (mMoveX, mMoveY);
		}
	}

	/// <summary>
	/// Move the specified direction: 0 up, 1 right, 2 down, 3 left.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void Move(int direction) {
		Vector3 scale = actor.localScale;

		// Left and right face the sprite the same way the joystick does.
		switch (direction) {
		case 0:
			mMoveY = 1;
			break;
		case 1:
			mMoveX = 1;
			scale.x = 1;
			actor.localScale = scale;
			break;
		case 2:
			mMoveY = -1;
			break;
		case 3:
			mMoveX = -1;
			scale.x = -1;
			actor.localScale = scale;
			break;
		}

		mCurrentV.Set (mMoveX, mMoveY);
	}
	
	/// <summary>
	/// Uns the move of the specified direction: 0 up, 1 right, 2 down, 3 left.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void UnMove(int direction) {
		// Up and down share the vertical axis, right and left the horizontal one.
		if (direction % 2 == 0) {
			mMoveY = 0;
		} else {
			mMoveX = 0;
		}

		mCurrentV.Set (mMoveX, mMoveY);
	}

	/// <summary>
	/// Pushs the down axis.
	/// </summary>
	public void PushDownAxis() {
		mIsAxisPushDown = true;

		// A touch is used if there is one, otherwise the mouse is used, the same choice as in
		// Update.
		if (Input.touchCount > 0) {
			mPushPosition = Input.touches [0].position;
		} else {
			Debug.Log(string.Format("Push down"));
			mPushPosition = Input.mousePosition;
		}
	}

	/// <summary>
	/// Pushs the up axis.
	/// </summary>
	public void PushUpAxis() {
		Debug.Log (string.Format ("Push Up"));
		mIsAxisPushDown = false;
		mMoveX = 0;
		mMoveY = 0;
		
		mCurrentV.Set (mMoveX, mMoveY);
	}
}
