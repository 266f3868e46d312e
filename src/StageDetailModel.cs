/*
 * Drives the level detail popup: OpenPanel fills in the level number, the mission text and the
 * filled stars, then opens the popup through the Animator's open flag. StartGame stores the chosen
 * level as gameLv in the shared data before loading the game scene, where MapFactory and
 * WinPanelModel read it on start. ClosePanel only plays a sound and clears the open flag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage detail model.
/// </summary>
public class StageDetailModel : MonoBehaviour
{
	public Text capLevel;
	public Text capDesc;
	public Image starEmptyLeft;
	public Image starEmptyRight;
	public Image starEmptyCenter;
	public Image starFilledLeft;
	public Image starFilledRight;
	public Image starFilledCenter;

	//--- Data
	private Animator mAnim;

	private string[] mDescs;
	
	//--- Model
	private int mLevel;

	//--- Data
	private PersistanceModel mData;

	//--- Text
	private static string TEXT_LEVEL = "Level {0}";

	// Use this for initialization
	void Start () {		
		mData = MainController.Data;

		// Indexed by level number directly, so level 1 reads the second entry, and entry n must
		// exist for every level n that can be opened.
		mDescs = new string[] {
			string.Empty,
			"'Find the way out in 1 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 2 min.'",
			"'Find the way out in 3 min.'",
			"'Find the way out in 3 min.'",
			"'Find the way out in 3 min.'",
			"'Find the way out in 3 min.'",
			"'Find the way out in 3 min.'",
			"'Random keys. in 2 min.'",
			"'Random keys. in 2 min.'",
			"'Random keys. in 2 min.'",
			"'Random keys. in 2 min.'",
			"'Random keys. in 2 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 3 min.'",
			"'Random keys. in 5 min.'"
		};

		mAnim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Closes the panel.
	/// </summary>
	public void ClosePanel() {
		SoundManager.getInstance().PlaySFX(7);
		mAnim.SetBool("open", false);
	}
	
	/// <summary>
	/// Starts the game.
	/// </summary>
	public void StartGame() {
		SoundManager.getInstance().PlaySFX(1);
		// mLevel is the level last passed to OpenPanel.
		mData.gameLv = mLevel;
		Application.LoadLevel("AutoGame");
	}
	
	/// <summary>
	/// Opens the panel.
	/// </summary>
	public void OpenPanel(StageObjectModel obj) {
		mLevel = obj.lv;
		int starLv = obj.starLv;

		// mDescs is filled in Start, so OpenPanel must not run before it.
		string desc = mDescs[mLevel];
		capLevel.text = string.Format (TEXT_LEVEL, mLevel);
		capDesc.text = desc;

		// Stars fill from the left, so 2 lights the left and center stars, and any value outside 1
		// to 3 shows none.
		switch (starLv) {
		case 1:
			starFilledLeft.gameObject.SetActive (true);		
			starFilledCenter.gameObject.SetActive (false);		
			starFilledRight.gameObject.SetActive (false);		
			break;
		case 2:
			starFilledLeft.gameObject.SetActive (true);		
			starFilledCenter.gameObject.SetActive (true);		
			starFilledRight.gameObject.SetActive (false);		
			break;
		case 3:
			starFilledLeft.gameObject.SetActive (true);		
			starFilledCenter.gameObject.SetActive (true);		
			starFilledRight.gameObject.SetActive (true);		
			break;
		default:
			starFilledLeft.gameObject.SetActive (false);		
			starFilledCenter.gameObject.SetActive (false);		
			starFilledRight.gameObject.SetActive (false);		
			break;
		}
		
		// The passed object only carries the level and stars, and it is destroyed once they are
		// read.
		Destroy (obj);
		mAnim.SetBool("open", true);
	}
}
