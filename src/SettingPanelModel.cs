using UnityEngine;

/// <summary>
/// Setting panel model.
/// </summary>
public class SettingPanelModel : MonoBehaviour
{
	private enum SettingState {
		Normal,
		Giveup
	}

	//--- View
	public Animator settingPanel;

	public GameObject bgSoundOn;
	public GameObject bgSoundOff;
	public GameObject sfxSoundOn;
	public GameObject sfxSoundOff;

	public GameObject normalBox;
	public GameObject giveupBox;

	//--- Data
	private PersistanceModel mData;
	
	//--- State
	private SettingState mState;

	/// <summary>
	/// Changes the state.
	/// </summary>
	/// <param name="state">State.</param>
	private void ChangeState(SettingState state) {
		// The normal and give-up boxes are always shown one at a time, never both.
		mState = state;
		switch (state) {
		case SettingState.Normal:
			normalBox.SetActive(true);
			giveupBox.SetActive(false);
			break;
		case SettingState.Giveup:
			normalBox.SetActive(false);
			giveupBox.SetActive(true);
			break;
		}
	}

	// Use this for initialization
	void Start () {
		mData = MainController.Data;
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Sets the state of the sound.
	/// </summary>
	private void setSoundState() {
		bgSoundOn.SetActive (mData.isBgOn);
		bgSoundOff.SetActive (!mData.isBgOn);
		sfxSoundOn.SetActive (mData.isSfxOn);
		sfxSoundOff.SetActive (!mData.isSfxOn);
	}

	public void UiSetting() {
		// The panel opens only while the game is running; in any other state just the sound for
		// index 4 plays.
		if (GameController.GAME_STATE == GameController.GameState.Start) {
			SoundManager.getInstance ().PlaySFX (1);
			setSoundState ();
			ChangeState (SettingState.Normal);
			// Pausing here stops both the countdown and the actor's velocity update, which both
			// check for Start.
			GameController.GAME_STATE = GameController.GameState.Pause;
			settingPanel.SetBool("open", true);
		} else {
			SoundManager.getInstance().PlaySFX (4);
		}
	}

	/// <summary>
	/// Closes the ui setting.
	/// </summary>
	public void CloseUiSetting() {
		SoundManager.getInstance ().PlaySFX (7);
		settingPanel.SetBool ("open", false);
		// Closing always sets the state back to Start, whatever the state was before the panel
		// opened.
		GameController.GAME_STATE = GameController.GameState.Start;
	}

	/// <summary>
	/// Shows the give up.
	/// </summary>
	public void ShowGiveUp() {
		SoundManager.getInstance().PlaySFX (1);
		ChangeState (SettingState.Giveup);
	}

	/// <summary>
	/// Yeses the give up.
	/// </summary>
	public void YesGiveUp() {
		SoundManager.getInstance().PlaySFX (1);

		// The scene change goes straight to the stage menu and does not save, so giving up records
		// no progress.
		MainController.RequestInterstitial ();
		Application.LoadLevel ("Stage");
	}

	/// <summary>
	/// Nos the give up.
	/// </summary>
	public void NoGiveUp() {
		SoundManager.getInstance().PlaySFX (1);
		ChangeState (SettingState.Normal);
	}

	/// <summary>
	/// Switchs the BG sound.
	/// </summary>
	public void SwitchBGSound() {
		mData.isBgOn = !mData.isBgOn;
		mData.Save ();
		setSoundState ();
		// The music volume has to be set again after the flag changes.
		SoundManager.getInstance ().SetMusicVolume ();
		SoundManager.getInstance ().PlaySFX (1);
	}

	/// <summary>
	/// Switchs the SF x sound.
	/// </summary>
	public void SwitchSFXSound() {
		mData.isSfxOn = !mData.isSfxOn;
		mData.Save ();
		// When sfx has just been turned off, this click sound does not play.
		setSoundState ();
		SoundManager.getInstance ().PlaySFX (1);
	}
}
