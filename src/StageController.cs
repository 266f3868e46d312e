/*
 * Shows the level selection pages, opening on the page that holds the player's current level and
 * sliding between pages with the arrow buttons.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stage controller.
/// </summary>
public class StageController : MonoBehaviour
{
	private const int PERPAGE = 15;
	private const int MAXPAGE = 2;

	public static int currentPage;

	public GameObject leftButton;
	public GameObject rightButton;

	public List<GameObject> pagePanels;


	//--- Data
	private PersistanceModel mData;

	/// <summary>
	/// The right arrow shows only on page 0 and the left arrow only above it, which keeps paging
	/// within pages 0 and 1.
	/// </summary>
	private void setUI() {
		leftButton.SetActive (currentPage > 0);
		rightButton.SetActive (currentPage < 1);
	}

	// Use this for initialization
	void Start () {
		mData = MainController.Data;

		int lv = mData.currentLv;
		// Integer division runs before FloorToInt: level 16 gives 15 / 15 = 1, which is page 1,
		// and level 15 gives page 0.
		currentPage = Mathf.FloorToInt ((lv-1) / PERPAGE);

		setUI ();

		pagePanels [currentPage].GetComponent<Animator> ().SetInteger ("state", 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GotoLeft() {
		int oldPage = currentPage;
		currentPage--;
		setUI ();
		pagePanels [oldPage].GetComponent<Animator> ().SetInteger ("state", 4);
		pagePanels [currentPage].GetComponent<Animator> ().SetInteger ("state", 3);
	}

	public void GotoRight() {
		int oldPage = currentPage;
		currentPage++;
		setUI ();
		pagePanels [oldPage].GetComponent<Animator> ().SetInteger ("state", 5);
		pagePanels [currentPage].GetComponent<Animator> ().SetInteger ("state", 2);
	}
}
