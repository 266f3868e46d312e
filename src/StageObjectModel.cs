using UnityEngine;

/// <summary>
/// Stage object model.
/// </summary>
public class StageObjectModel : ScriptableObject
{
	public int lv;
	public int starLv;
	public StageObjectModel() {
		lv = 0;
		starLv = 0;
	}

	/// <summary>
	/// Gets the mission.
	/// </summary>
	/// <returns>The mission.</returns>
	public string getMission() {
		string str = string.Empty;
		
		// Every level returns the same mission text.
		switch (lv) {
		default:
			str = "Find the way out in 3 min.";
			break;
		}

		return str;
	}
}
