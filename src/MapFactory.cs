using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Map factory.
/// </summary>
public partial class MapFactory : MonoBehaviour
{
	/// <summary>
	/// Runs the timer.
	/// </summary>
	private void runTimer() {
		// mCountDown is in seconds; for example 125.7 gives min 2 and sec 5.
		float min = Mathf.Floor (mCountDown / 60);
		float sec = (Mathf.Floor (mCountDown % 60));

		txtTimer.text = string.Format (TXT_TIMER, min, sec);

		// The colour is never set back here, so once the clock drops under 30 seconds it stays
		// red.
		if (mCountDown < 30) {
			txtTimer.color = Color.red;
		}
	}

	/// <summary>
	/// Inits the U Is.
	/// </summary>
	private void initUI() {
		// Exactly one digit display is shown, picked by how many decimal digits the level number
		// has; three or more digits use digit3.
		string value = mLevel.ToString ();

		if (value.Length == 3) {
			digit1.SetActive (false);
			digit2.SetActive (false);
			digit3.SetActive (true);

			DigitModel digits = digit3.GetComponent<DigitModel> ();
			digits.setValue (mLevel);
		} else if (value.Length == 2) {
			digit1.SetActive (false);
			digit2.SetActive (true);
			digit3.SetActive (false);
			
			DigitModel digits = digit2.GetComponent<DigitModel> ();
			digits.setValue (mLevel);
		} else {
			digit1.SetActive (true);
			digit2.SetActive (false);
			digit3.SetActive (false);
			
			DigitModel digits = digit1.GetComponent<DigitModel> ();
			digits.setValue (mLevel);
		}

		// This resets the collected count, so it must run after mMaxKey is read for the level;
		// only the first mMaxKey empty-key slots are shown.
		mKeepKey = 0;
		for (int i = 0; i < mMaxKey; i++) {
			emptyKeys [i].SetActive (true);
		}
	}

	/// <summary>
	/// Gets the map.
	/// </summary>
	private void GetMap() {
		// Levels are 1-based, so level N uses list entry N-1, and mLevel must be at least 1.
		mMap = mMaps[mLevel-1];
		int rows = mMap.GetLength(0);
		int columns = mMap.GetLength(1);

		float realWidth = columns *mCellSize.x;
		float realHeight = rows * mCellSize.y;

		// The rect's x and y hold the centre of the top-left cell, so that the whole map is
		// centred on the origin.
		mRectMap.Set(((realWidth/2) - mCellSize.x/2) * -1, realHeight/2 - mCellSize.y/2, realWidth, realHeight);

		for (int column = 0; column < columns; column++) {
			for (int row = 0; row < rows; row++) {

				int value = mMap[row, column];
				// The row steps down the screen and the column steps right.
				Vector3 pos = new Vector3(mRectMap.x + mCellSize.x * column, mRectMap.y - mCellSize.y * row, 0);
				
				if (value == 0) { //Floor
					GameObject floor = null;
					float test = UnityEngine.Random.Range(0f, 1f);
					
					// About one floor tile in ten is picked at random from the other floor
					// variants; the rest use the first one.
					if (test > 0.9f)
					{
						floor = floorBlocks[UnityEngine.Random.Range(1, floorBlocks.Count)];
					} else {
						floor = floorBlocks[0];
					}
					
					Instantiate(floor, pos, Quaternion.identity);
					
				} else { //Wall
					
					Instantiate(wall, pos, Quaternion.identity);
					
				}

			}
		}



		// Key positions store the column first, then the row, which is the reverse of the map
		// index order above; keyObjects must have at least as many entries as the rows of objects.
		mMaxKey = mKeys [mLevel - 1];
		if (mMaxKey > 0) {
			int[,] objects = mKeyObjects [mLevel - 1];
			int nKeys = objects.GetLength (0);
			for (int i = 0; i < nKeys; i++) {
				Vector3 keyPos = new Vector3 (mRectMap.x + objects [i, 0] * mCellSize.x, mRectMap.y - objects [i, 1] * mCellSize.y, 0);
				keyObjects [i].transform.position = keyPos;
			}
		}

		// The timer label is drawn once here, so the full time shows before the countdown starts.
		mCountDown = mTimers[mLevel - 1];
		runTimer ();

		initUI ();

		GameController.MAX_ZOOM = mMaxZooms[mLevel-1];
	}

	/// <summary>
	/// Checks the door.
	/// </summary>
	/// <param name="isFirstTime">If set to <c>true</c> is first time.</param>
	private void CheckDoor(bool isFirstTime) {

		// The door opens only when the collected count equals this level's key count; a level with
		// zero keys starts with the door open.
		if (mKeepKey == mKeys[mLevel - 1]) {
			doorOpen.SetActive(true);
			doorClose.SetActive(false);

			// The sound plays only when a key opens the door, not on the setup call from Start.
			if (!isFirstTime) {
				SoundManager.getInstance().PlaySFX(3);
			}
		} else {
			doorOpen.SetActive(false);
			doorClose.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () {
		mData = MainController.Data;

		mMaps = new List<int[,]>();
		mPoints = new List<int[]>();
		mKeys = new List<int>();
		mMaxZooms = new List<float>();
		mTimers = new List<float>();
		mKeyObjects = new List<int[,]> ();

		mRectMap= new Rect();

		BoxCollider2D b = sampleBlock.GetComponent<BoxCollider2D>();
		mLevel = mData.gameLv;

		mCellSize = b.size;
		mKeepKey = 0;

		// CreateMap must fill the level lists before GetMap reads them, and GetMap must set
		// mRectMap before the start and finish points are placed.
		CreateMap();
		GetMap();

		// Each point entry holds the start column and row, then the finish column and row.
		mStart = new Vector2(mRectMap.x + mPoints[mLevel - 1][0] * mCellSize.x, mRectMap.y - mPoints[mLevel - 1][1] * mCellSize.y);
		mFinish = new Vector2(mRectMap.x + mPoints[mLevel - 1][2] * mCellSize.x, mRectMap.y - mPoints[mLevel - 1][3] * mCellSize.y);

		actor.transform.position = new Vector3(mStart.x, mStart.y, 0);

		doorOpen.transform.position = new Vector3 (mFinish.x, mFinish.y, 0);
		doorClose.transform.position = new Vector3 (mFinish.x, mFinish.y, 0);

		CheckDoor (true);
	}
	
	// Update is called once per frame
	void Update () {	
		// A key or the open door is reached when the actor stands within half a cell of it.
		if (GameController.GAME_STATE == GameController.GameState.Start) {
			for (int i = 0; i < mMaxKey; i++) {
				if (keyObjects [i].activeSelf && isReached (keyObjects [i].transform.position)) {
					keyObjects [i].SetActive (false);
					GotKey (i);
				}
			}

			if (doorOpen.activeSelf && isReached (mFinish)) {
				GameController.GAME_STATE = GameController.GameState.End;
				winPanel.UiWin (mCountDown);
			}
		}
	}

	/// <summary>
	/// Whether the actor stands within half a cell of the target.
	/// </summary>
	private bool isReached(Vector2 target) {
		Vector2 position = actor.transform.position;
		return Mathf.Abs (position.x - target.x) < mCellSize.x / 2 && Mathf.Abs (position.y - target.y) < mCellSize.y / 2;
	}

	void FixedUpdate(){
		if (GameController.GAME_STATE == GameController.GameState.Start) {
			mCountDown = Mathf.Max (mCountDown - Time.deltaTime, 0);
			runTimer ();

			// TimeUp is sent again on every physics step while the state stays Start and the time
			// is at or below zero.
			if (mCountDown <= 0) {
				GameController.instance.SendMessage ("TimeUp");
			}
		}
	}

	/// <summary>
	/// Gots the key.
	/// </summary>
	public void GotKey(int index) {
		emptyKeys [index].SetActive (false);
		fillKeys [index].SetActive (true);
		// A repeated index still adds to the count, so the door check depends on each key being
		// collected only once.
		mKeepKey ++;

		CheckDoor (false);
	}
}
