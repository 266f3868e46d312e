using UnityEngine;

/// <summary>
/// Outer setting panel model.
/// </summary>
public class OuterSettingPanelModel : MonoBehaviour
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
	
	//--- Data
	private PersistanceModel mData;
	
	//--- State
	private SettingState mState;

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
		// The on and off icons are always shown as opposites of the saved setting.
		bgSoundOn.SetActive (mData.isBgOn);
		bgSoundOff.SetActive (!mData.isBgOn);
		sfxSoundOn.SetActive (mData.isSfxOn);
		sfxSoundOff.SetActive (!mData.isSfxOn);
	}

	/// <summary>
	/// Uis the setting.
	/// </summary>
	public void UiSetting() {
		
		// The icons are refreshed each time the panel opens, because settings may have been
		// changed on another panel.
		SoundManager.getInstance ().PlaySFX (1);
		setSoundState ();
		settingPanel.SetBool("open", true);
	}
	
	/// <summary>
	/// Closes the ui setting.
	/// </summary>
	public void CloseUiSetting() {
		SoundManager.getInstance ().PlaySFX (7);
		settingPanel.SetBool ("open", false);
	}
	
	/// <summary>
	/// Switchs the BG sound.
	/// </summary>
	public void SwitchBGSound() {
		mData.isBgOn = !mData.isBgOn;
		mData.Save ();
		setSoundState ();
		// The music volume has to be set again after the flag changes; the sfx flag is read each
		// time a sound plays.
		SoundManager.getInstance ().SetMusicVolume ();
		SoundManager.getInstance ().PlaySFX (1);
	}
	
	/// <summary>
	/// Switchs the SF x sound.
	/// </summary>
	public void SwitchSFXSound() {
		mData.isSfxOn = !mData.isSfxOn;
		mData.Save ();
		setSoundState ();
		// When sfx has just been turned off, this click sound does not play.
		SoundManager.getInstance ().PlaySFX (1);
	}
}
