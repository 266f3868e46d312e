/*
 * Shows the level-clear panel. UiWin turns the seconds left into zero to three stars using the
 * level's time thresholds, then Update plays a timed sequence that shows the time, fills the
 * earned stars one by one and finally reveals the next button. NextGame records the best stars and
 * time for the level, unlocks the next one, saves and returns to the stage scene. mLevel comes
 * from gameLv, the level being played.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Win panel model.
/// </summary>
public class WinPanelModel : MonoBehaviour
{
	public Animator winPanel;
	public Text txtTime;
	public Button btnNext;

	//--- Data
	private PersistanceModel mData;
	/// <summary>
	/// One entry per level at level minus 1, each holding three time thresholds in seconds; Start
	/// adds 30 entries, matching MAX_LEVEL.
	/// </summary>
	private List<float[]> mRewards;
	
	//--- Star
	private static float ONE_MIN = 60f;

	//--- Level
	private int mLevel;

	//--- Star
	private int mCurrentStar;
	private float mResultTime;
	public List<GameObject> emptyStars;
	public List<GameObject> fillStars;
	
	//--- CountStar
	private float mTimer;
	private bool mIsCountStar;
	private int mStarCounter;
	/// <summary>
	/// Step of the Update sequence, from 0 to 4; mTimer restarts at each step change.
	/// </summary>
	private int mSubState;

	//--- Text
	public static string TXT_TIMER = "Time Left\n{0:00}’{1:00}’’";

	// Use this for initialization
	void Start () {
		mData = MainController.Data;

		mRewards = new List<float[]> ();
		mLevel = mData.gameLv;
		mIsCountStar = false;

		float t2 = 2 * ONE_MIN;
		float t3 = 3 * ONE_MIN;
		float t5 = 5 * ONE_MIN;

		//---
		mRewards.Add (new float[]{0, 15, 30});

		//--- 2 min
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		
		//--- 3 min
		mRewards.Add (new float[]{0, 0.5f * t3, 0.75f * t3});
		mRewards.Add (new float[]{0, 0.5f * t3, 0.75f * t3});
		mRewards.Add (new float[]{0, 0.5f * t3, 0.75f * t3});
		mRewards.Add (new float[]{0, 0.5f * t3, 0.75f * t3});
		mRewards.Add (new float[]{0, 0.5f * t3, 0.75f * t3});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		mRewards.Add (new float[]{0, 0.5f * t2, 0.75f * t2});
		
		//--- Random 2 min
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, 30, ONE_MIN + 30});
		mRewards.Add (new float[]{0, ONE_MIN, t2 + 30});
	}
	
	// Update is called once per frame
	void Update () {
		if (mIsCountStar) {
			//--- Reset
			if (mSubState == 0) {
				mTimer += Time.deltaTime;

				if (mTimer > 1f) {
					mTimer = 0;
					mSubState = 1;
				}
			}

			//--- Counter Star
			else if (mSubState == 1) {
				mTimer += Time.deltaTime;
				
				if (mTimer > 0.8f) {

					float min = Mathf.Floor (mResultTime / ONE_MIN);
					float sec = (Mathf.Floor (mResultTime % ONE_MIN));
					
					// Both fields use two digits, so 65 seconds left shows 01 and 05.
					txtTime.text = string.Format(TXT_TIMER, min,sec);

					SoundManager.getInstance ().PlaySFX (8);
					
					mTimer = 0;
					mSubState = 2;
				}
			}
			//--- Delay
			else if (mSubState == 2) {
				mTimer += Time.deltaTime;
				
				if (mTimer > 0.8f) {
					mTimer = 0;
					mSubState = 3;
				}
			}
			//--- Show Star
			else if (mSubState == 3) {
				mTimer += Time.deltaTime;

				if (mTimer > 0.35f) {
					mTimer = 0;

					// Fills one star every 0.35 seconds until mCurrentStar stars are shown; with 0
					// stars it goes straight to the last delay.
					if (mStarCounter < mCurrentStar) {
						emptyStars[mStarCounter].SetActive(false);
						fillStars[mStarCounter].SetActive(true);
						SoundManager.getInstance().PlaySFX (8);
						mStarCounter++;
					} else {
						mSubState = 4;
						mTimer = 0;
					}
				}
			}

			//--- Delay
			else if (mSubState == 4) {
				mTimer += Time.deltaTime;

				if (mTimer > 0.8f) {
					// Clearing mIsCountStar ends the sequence, so Update does nothing more until
					// CountStar runs again.
					mIsCountStar = false;

					//--- Show Animation
					btnNext.gameObject.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// Opens Win Panel
	/// </summary>
	/// <param name="time">Time.</param>
	public void UiWin(float time) {
		mResultTime = time;
		float[] rewards = mRewards[mLevel-1];

		// Each threshold that the remaining time strictly exceeds adds one star: for level 2, with
		// thresholds 0, 60 and 90, 75 seconds left gives 2 stars and 0 seconds gives none.
		for (int j = 0, n = rewards.Length; j < n; j++) {
			if (time > rewards[j]) {
				mCurrentStar++;
			}
		}

		// The next button stays hidden and all stars stay empty until the sequence reveals them.
		btnNext.gameObject.SetActive (false);

		for (int i = 0; i < 3; i++) {
			emptyStars[i].SetActive(true);
			fillStars[i].SetActive(false);
		}

		winPanel.SetBool ("open", true);
		// CountStar resets the sequence to step 0 so that Update starts the animation.
		CountStar ();
	}

	/// <summary>
	/// Counts the star.
	/// </summary>
	public void CountStar() {
		mTimer = 0;
		mStarCounter = 0;
		mIsCountStar = true;
		mSubState = 0;
	}

	/// <summary>
	/// Nexts the game.
	/// </summary>
	public void NextGame() {
		SoundManager.getInstance ().PlaySFX (1);

		// Advances currentLv only if this level was the highest unlocked.
		mData.NextLevel (mLevel);
		// The saved stars and time keep the best result of the level.
		mData.lvStars [mLevel - 1] = Mathf.Max (mData.lvStars [mLevel - 1], mCurrentStar);
		mData.lvScores [mLevel - 1] = 1;
		// Time left is stored in milliseconds, rounded, so 75.4 seconds becomes 75400, and Max
		// keeps the larger value, meaning the most time left.
		mData.lvTimes [mLevel - 1] = System.Math.Max (mData.lvTimes [mLevel - 1], System.Convert.ToInt64 (mResultTime * 1000));
		// Save writes all progress to PlayerPrefs before the scene changes.
		mData.Save ();

		MainController.RequestInterstitial ();
		Application.LoadLevel ("Stage");
	}
}
