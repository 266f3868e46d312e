using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Map factory: scene references, state and the data of every level.
/// </summary>
public partial class MapFactory : MonoBehaviour
{
	//--- View
	public Text txtTimer;
	public GameObject digit1;
	public GameObject digit2;
	public GameObject digit3;
	public List<GameObject> emptyKeys;
	public List<GameObject> fillKeys;

	public List<GameObject> floorBlocks;
	public GameObject wall;
	public GameObject sampleBlock;
	public List<GameObject> keyObjects;
	public GameObject doorOpen;
	public GameObject doorClose;
	public GameObject actor;
	public WinPanelModel winPanel;

	//--- Data
	private PersistanceModel mData;

	private List<int[,]> mMaps;
	private List<int[]> mPoints;
	private List<int> mKeys;
	private List<float> mMaxZooms;
	private List<float> mTimers;
	private List<int[,]> mKeyObjects;

	//--- Map
	private int mLevel;
	private int[,] mMap;
	private Vector2 mCellSize;
	private Rect mRectMap;
	private Vector2 mStart;
	private Vector2 mFinish;

	//--- State
	private float mCountDown;
	private int mKeepKey;
	private int mMaxKey;

	//--- Text
	public static string TXT_TIMER = "{0:00}’{1:00}’’";

	/// <summary>
	/// Creates the maze, points, time, keys and zoom of every level, in level order.
	/// </summary>
	private void CreateMap() {
		for (int level = 1; level <= PersistanceModel.MAX_LEVEL; level++) {
			// The maze grows by two cells every three levels: 9 x 9 for levels 1 to 3, 27 x 27 for 28 to 30.
			int n = 9 + 2 * ((level - 1) / 3);
			int[,] map = CarveMaze (n, new System.Random (level));

			mMaps.Add (map);
			// Start top-left, exit bottom-right, each as column then row.
			mPoints.Add (new int[] { 1, 1, n - 2, n - 2 });

			// The times that the stage texts promise, in seconds.
			if (level == 1) {
				mTimers.Add (60);
			} else if (level <= 10 || (level > 15 && level <= 20)) {
				mTimers.Add (120);
			} else if (level < 30) {
				mTimers.Add (180);
			} else {
				mTimers.Add (300);
			}

			// From level 16 three keys lie on distinct floor cells other than the start and the exit.
			int nKeys = level > 15 ? 3 : 0;
			int[,] objects = new int[nKeys, 2];
			for (int i = 0; i < nKeys; i++) {
				int column, row;
				bool isTaken;
				do {
					column = Random.Range (1, n - 1);
					row = Random.Range (1, n - 1);
					isTaken = map [row, column] != 0 || (column == 1 && row == 1) || (column == n - 2 && row == n - 2);
					for (int j = 0; j < i; j++) {
						isTaken |= objects [j, 0] == column && objects [j, 1] == row;
					}
				} while (isTaken);

				objects [i, 0] = column;
				objects [i, 1] = row;
			}

			mKeys.Add (nKeys);
			mKeyObjects.Add (objects);
			mMaxZooms.Add (n / 2f);
		}
	}

	/// <summary>
	/// Carves a square maze of odd side n, first index the row, 0 floor and 1 wall: walls all round
	/// and on the even rows and columns, opened by a depth-first walk from (1, 1), so that every floor
	/// cell can be reached.
	/// </summary>
	private static int[,] CarveMaze(int n, System.Random random) {
		int[,] map = new int[n, n];
		for (int row = 0; row < n; row++) {
			for (int column = 0; column < n; column++) {
				map [row, column] = 1;
			}
		}

		// Up, right, down, left, two cells at a time.
		int[] stepRow = { -2, 0, 2, 0 };
		int[] stepColumn = { 0, 2, 0, -2 };

		Stack<int[]> path = new Stack<int[]> ();
		map [1, 1] = 0;
		path.Push (new int[] { 1, 1 });

		while (path.Count > 0) {
			int[] cell = path.Peek ();
			List<int> ways = new List<int> ();
			for (int d = 0; d < 4; d++) {
				int row = cell [0] + stepRow [d];
				int column = cell [1] + stepColumn [d];
				if (row > 0 && row < n - 1 && column > 0 && column < n - 1 && map [row, column] == 1) {
					ways.Add (d);
				}
			}

			if (ways.Count == 0) {
				path.Pop ();
			} else {
				int way = ways [random.Next (ways.Count)];
				map [cell [0] + stepRow [way] / 2, cell [1] + stepColumn [way] / 2] = 0;
				map [cell [0] + stepRow [way], cell [1] + stepColumn [way]] = 0;
				path.Push (new int[] { cell [0] + stepRow [way], cell [1] + stepColumn [way] });
			}
		}

		return map;
	}
}
