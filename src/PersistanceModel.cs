/*
 * Keeps the player's unlocked level, per-level stars, scores and times, and the ad and sound
 * flags, and moves them to and from PlayerPrefs. Save writes booleans as 1 or 0 and each per-level
 * array as one comma-joined string, and Load reads them back with defaults when a key is absent.
 * Other classes reach it through MainController.Data and call Save after changing it.
 */
using UnityEngine;

/// <summary>
/// Persistance model.
/// </summary>
public class PersistanceModel : ScriptableObject
{
	public const int MAX_LEVEL = 30;

	public int currentLv;
	public bool isNoAd;

	/// <summary>
	/// Each array has MAX_LEVEL slots, indexed by level minus one.
	/// </summary>
	public int[] lvStars;
	public int[] lvScores;
	public long[] lvTimes;

	public bool isBgOn;
	public bool isSfxOn;

	public int gameLv;

	public PersistanceModel() {
		lvStars = new int[MAX_LEVEL];
		lvScores = new int[MAX_LEVEL];
		lvTimes = new long[MAX_LEVEL];

		for (int i = 0; i < MAX_LEVEL; i++) {
			lvStars [i] = 0;
			lvScores [i] = 0;
			lvTimes [i] = 0L;
		}

		currentLv = 1;
		isNoAd = false;
		isBgOn = true;
		isSfxOn = true;
	}

	/// <summary>
	/// Nexts the level.
	/// </summary>
	public void NextLevel(int lvCleared) {
		// Only clearing the highest unlocked level unlocks the next: with currentLv 5, clearing
		// level 3 leaves it at 5, while clearing level 30 gives 31, which is clamped back to 30.
		if (lvCleared == currentLv) {
			currentLv++;
		}

		if (currentLv > MAX_LEVEL) {
			currentLv = MAX_LEVEL;
		}
	}

	/// <summary>
	/// Save this instance.
	/// </summary>
	public void Save() {
		//--- Save scalar
		PlayerPrefs.SetInt("CurrentLevel", currentLv);
		PlayerPrefs.SetInt("IsNoAd", isNoAd ? 1 : 0);
		PlayerPrefs.SetInt("IsBgOn", isBgOn ? 1 : 0);
		PlayerPrefs.SetInt("IsSfxOn", isSfxOn ? 1 : 0);

		//--- Save Array
		int count = 0;
		// Values are written in index order, so level 1 comes first, giving for example 3,2,0,...
		// across all 30 levels.
		string[] sLvStars = new string[MAX_LEVEL];
		foreach(int star in lvStars) {
			sLvStars[count] = star.ToString();
			count++;
		}
		PlayerPrefs.SetString ("LvStars", string.Join (",", sLvStars));

		count = 0;
		string[] sLvScores = new string[MAX_LEVEL];
		foreach(int score in lvScores) {
			sLvScores[count] = score.ToString();
			count++;
		}
		PlayerPrefs.SetString ("LvScores", string.Join (",", sLvScores));

		count = 0;
		string[] sLvTimes = new string[MAX_LEVEL];
		foreach(long time in lvTimes) {
			sLvTimes[count] = time.ToString();
			count++;
		}
		PlayerPrefs.SetString ("LvTimes", string.Join (",", sLvTimes));

		//--- Sync
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Load this instance.
	/// </summary>
	public void Load() {
		//--- Load scalar
		currentLv = PlayerPrefs.GetInt ("CurrentLevel", 1);
		// Booleans are stored as 1 or 0, and only 1 reads as true.
		isNoAd = PlayerPrefs.GetInt ("IsNoAd", 0) == 1;
		isBgOn = PlayerPrefs.GetInt ("IsBgOn", 1) == 1;
		isSfxOn = PlayerPrefs.GetInt ("IsSfxOn", 1) == 1;

		//--- Load Array
		string sLvStars = PlayerPrefs.GetString ("LvStars", string.Empty);
		string sLvScores = PlayerPrefs.GetString ("LvScores", string.Empty);
		string sLvTimes = PlayerPrefs.GetString ("LvTimes", string.Empty);

		// An empty string means the key was never saved, so the arrays keep the zeros set in the
		// constructor.
		if (sLvStars != string.Empty) {
			string[] a = sLvStars.Split (','); int i= 0;
			foreach(string s in a) {
				lvStars[i] = int.Parse (s);
				i ++;
			}
		}

		if (sLvScores != string.Empty) {
			string[] a = sLvScores.Split (',');int i= 0;
			foreach(string s in a) {
				lvScores[i] = int.Parse (s);
				i ++;
			}
		}

		if (sLvTimes != string.Empty) {
			string[] a = sLvTimes.Split (',');int i= 0;
			foreach(string s in a) {
				lvTimes[i] = long.Parse (s);
				i ++;
			}
		}
	}
}
