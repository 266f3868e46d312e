using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Main controller.
/// </summary>
public class MainController : MonoBehaviour
{
	//--- Data
	/// <summary>
	/// The saved progress, shared by every scene; gameLv carries the chosen level into the game scene.
	/// </summary>
	public static PersistanceModel Data;

	void Awake () {
		// Only the first scene loads the saved progress; later scenes keep the same data.
		if (Data == null) {
			Data = ScriptableObject.CreateInstance<PersistanceModel> ();
			Data.Load ();
		}
	}

	/// <summary>
	/// Requests an interstitial ad, unless the player has no ads.
	/// </summary>
	public static void RequestInterstitial() {
		if (!Data.isNoAd) {
			Advertisement.Show ();
		}
	}
}
