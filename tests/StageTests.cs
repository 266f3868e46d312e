/*
 * Checks the stage screen that Scene.Open builds from saved progress: level buttons, stars, page
 * turning, the detail panel and the sound switches. StarsShown lists the active star objects under
 * one level button. PageState reads the "state" integer of a page Animator. The sound test runs on
 * both the stage-screen and in-game setting panels, then reloads the saved model into a fresh
 * start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
	private static string[] StarsShown(int lv) {
		string prefix = "Level" + lv + "/";
		// Only activeSelf objects count. Names are full paths such as "Level2/Star2Left", so the
		// "LevelN/" prefix is cut off.
		return Player.objects.Where (g => g.activeSelf && g.name.StartsWith (prefix + "Star")).Select (g => g.name.Substring (prefix.Length)).ToArray ();
	}

	private static int PageState(string page) {
		return Scene.Get<Animator> (page).GetInteger ("state");
	}

	[Fact]
	public void StageScreenShowsSavedProgressAndTurnsPages () {
		// lvStars is indexed from zero, so index 0 to 2 hold levels 1 to 3 with 1, 2 and 3 stars.
		PersistanceModel saved = new PersistanceModel { currentLv = 17 };
		saved.lvStars [0] = 1;
		saved.lvStars [1] = 2;
		saved.lvStars [2] = 3;
		Scene.Open (saved);

		// Level 17 is the current level, so page 2 opens in state 1.
		Assert.Equal (1, PageState ("Page2"));
		// Levels up to the current one are filled, only level 17 carries the Actor marker, and
		// level 18 is empty.
		Assert.True (Scene.Shown ("Level1/BgFilled") && Scene.Shown ("Level17/BgFilled") && Scene.Shown ("Level17/Actor"));
		Assert.False (Scene.Shown ("Level16/Actor") || Scene.Shown ("Level17/BgEmpty") || Scene.Shown ("Level18/BgFilled"));
		Assert.True (Scene.Shown ("Level18/BgEmpty"));
		// One star shows centred, two as a left-right pair and three as left, centre and right;
		// level 4, with 0 stars, shows none.
		Assert.Equal (new[] { "StarCenter" }, StarsShown (1));
		Assert.Equal (new[] { "Star2Left", "Star2Right" }, StarsShown (2));
		Assert.Equal (new[] { "StarLeft", "StarCenter", "StarRight" }, StarsShown (3));
		Assert.Empty (StarsShown (4));

		// GotoLeft sets the pages to states 3 and 4 and hides LeftButton; GotoRight sets 5 and 2
		// and hides RightButton.
		Scene.Click ("StageController", "GotoLeft");
		Assert.Equal (new[] { 3, 4 }, new[] { PageState ("Page1"), PageState ("Page2") });
		Assert.True (Scene.Shown ("RightButton") && !Scene.Shown ("LeftButton"));

		Scene.Click ("StageController", "GotoRight");
		Assert.Equal (new[] { 5, 2 }, new[] { PageState ("Page1"), PageState ("Page2") });
		Assert.True (Scene.Shown ("LeftButton") && !Scene.Shown ("RightButton"));
	}

	[Fact]
	public void DetailPanelOpensUnlockedLevelsAndStartsTheGame () {
		PersistanceModel saved = new PersistanceModel { currentLv = 2 };
		saved.lvStars [1] = 2;
		Scene.Open (saved);
		Animator panel = Scene.Get<Animator> ("StageDetail");

		// Level 3 is past currentLv 2, so its button does not open the panel.
		Scene.Click ("Level3", "CallStagePanel");
		Assert.False (panel.GetBool ("open"));

		Scene.Click ("Level2", "CallStagePanel");
		Assert.True (panel.GetBool ("open"));
		// The panel shows the level name, its 2-minute description and the 2 stars saved at
		// lvStars[1].
		Assert.Equal ("Level 2", Scene.Get<Text> ("StageDetail/Level").text);
		Assert.Equal ("'Find the way out in 2 min.'", Scene.Get<Text> ("StageDetail/Desc").text);
		Assert.True (Scene.Shown ("StageDetail/StarFilledLeft") && Scene.Shown ("StageDetail/StarFilledCenter"));
		Assert.False (Scene.Shown ("StageDetail/StarFilledRight"));

		Scene.Click ("StageDetail", "ClosePanel");
		Assert.False (panel.GetBool ("open"));

		Scene.Click ("Level2", "CallStagePanel");
		// StartGame stores the chosen level in gameLv and loads AutoGame.
		Scene.Click ("StageDetail", "StartGame");
		Assert.Equal (2, MainController.Data.gameLv);
		Assert.Equal ("AutoGame", Application.loadedLevelName);
	}

	[Theory]
	[InlineData ("OuterSetting")]
	[InlineData ("Setting")]
	public void SoundSwitchesSetTheIconsTheMusicAndSilenceEffects (string panel) {
		// The "Setting" panel exists only in the game scene; OuterSetting is on the stage screen.
		if (panel == "Setting") {
			Scene.Play (1);
		} else {
			Scene.Open ();
		}
		AudioSource music = SoundManager.getInstance ().music;

		Scene.Click (panel, "UiSetting");
		Assert.True (Scene.Shown (panel + "/BgOn") && !Scene.Shown (panel + "/BgOff"));

		// The music switch swaps the BgOn and BgOff icons and sets the volume to 0 or back to
		// VOLUME_MUSIC_BG.
		Scene.Click (panel, "SwitchBGSound");
		Assert.True (Scene.Shown (panel + "/BgOff") && !Scene.Shown (panel + "/BgOn"));
		Assert.Equal (0, music.volume);

		Scene.Click (panel, "SwitchBGSound");
		Assert.Equal (SoundManager.VOLUME_MUSIC_BG, music.volume);

		// With effects off, closing the panel adds no clip to the played list.
		Scene.Click (panel, "SwitchSFXSound");
		int played = Scene.Played ().Count;
		Scene.Click (panel, "CloseUiSetting");
		Assert.Equal (played, Scene.Played ().Count);
		Assert.True (Scene.Shown (panel + "/SfxOff") && !Scene.Shown (panel + "/SfxOn"));

		// The switches last over a restart.
		Scene.Click (panel, "UiSetting");
		Scene.Click (panel, "SwitchBGSound");
		PersistanceModel saved = ScriptableObject.CreateInstance<PersistanceModel> ();
		saved.Load ();
		Scene.Open (saved);
		Scene.Click ("OuterSetting", "UiSetting");
		Assert.True (Scene.Shown ("OuterSetting/BgOff") && Scene.Shown ("OuterSetting/SfxOff"));
		Assert.Equal (0, SoundManager.getInstance ().music.volume);
	}
}
