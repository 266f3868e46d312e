/*
 * Sets up one level button on the stage page from saved progress: its number, whether it is
 * unlocked, the marker for the current level and its star display. Tapping an unlocked button
 * sends that level and its stars to OpenPanel on the StageDetail object.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageLevelModel : MonoBehaviour
{
	public int lv;
	public int starLv;

	public bool isEnable;
	public bool isCurrent;

	public Text text;
	public Image actor;

	public Image bgEmpty;
	public Image bgFilled;

	public Image starRight;
	public Image starLeft;
	public Image starCenter;
	public Image star2Right;
	public Image star2Left;

	private GameObject mStageDetail;

	//--- Data
	private PersistanceModel mData;

	// Use this for initialization
	void Start () {		
		mStageDetail = GameObject.Find ("StageDetail");

		mData = MainController.Data;
		// lv is set per button and must be 1 to MAX_LEVEL, since it indexes lvStars at lv minus 1.
		starLv = mData.lvStars [lv - 1];
		// Every level up to currentLv is unlocked, so with currentLv 4 levels 1 to 4 are enabled
		// and level 4 shows the marker.
		isEnable = mData.currentLv >= lv;
		isCurrent = mData.currentLv == lv;

		text.text = lv.ToString ();
		actor.gameObject.SetActive (isCurrent);

		bgEmpty.gameObject.SetActive (!isEnable);
		bgFilled.gameObject.SetActive (isEnable);

		// One star lights the center only, two light the separate pair, three light left, center
		// and right, and other values hide all.
		switch (starLv) {
		case 1:
			starRight.gameObject.SetActive(false);
			starLeft.gameObject.SetActive(false);
			starCenter.gameObject.SetActive(true);
			star2Left.gameObject.SetActive(false);
			star2Right.gameObject.SetActive(false);
			break;
		case 2:
			starRight.gameObject.SetActive(false);
			starLeft.gameObject.SetActive(false);
			starCenter.gameObject.SetActive(false);
			star2Left.gameObject.SetActive(true);
			star2Right.gameObject.SetActive(true);
			break;
		case 3:
			starRight.gameObject.SetActive(true);
			starLeft.gameObject.SetActive(true);
			starCenter.gameObject.SetActive(true);
			star2Left.gameObject.SetActive(false);
			star2Right.gameObject.SetActive(false);
			break;
		default:
			starRight.gameObject.SetActive(false);
			starLeft.gameObject.SetActive(false);
			starCenter.gameObject.SetActive(false);
			star2Left.gameObject.SetActive(false);
			star2Right.gameObject.SetActive(false);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CallStagePanel() {
		if (isEnable) {
			SoundManager.getInstance ().PlaySFX (1);
			
			StageObjectModel obj = ScriptableObject.CreateInstance<StageObjectModel> ();
			
			obj.lv = lv;
			// Stars are read again from data, not taken from starLv.
			obj.starLv = mData.lvStars [lv - 1];
			
			mStageDetail.SendMessage ("OpenPanel", obj);
		}
	}
}
