/*
 * Checks that PersistanceModel keeps data across Save and Load, and the rule NextLevel uses to
 * move the current level on. The assembly attribute turns off parallel test runs for every class
 * in this assembly, because the tests share static engine state.
 */
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class PersistanceTests
{
	[Fact]
	public void SavedProgressLoadsBackIntoANewModel () {
		// Resets shared player state before saving, as Scene.Open does.
		Player.Reset ();
		PersistanceModel saved = new PersistanceModel { currentLv = 7, isNoAd = true };
		saved.lvStars [5] = 3;
		saved.lvScores [5] = 1;
		saved.lvTimes [5] = 95500L;
		saved.Save ();

		// A new instance from CreateInstance, so each field checked below can only come from Load.
		PersistanceModel loaded = ScriptableObject.CreateInstance<PersistanceModel> ();
		loaded.Load ();

		Assert.Equal (7, loaded.currentLv);
		Assert.True (loaded.isNoAd);
		Assert.Equal (saved.lvStars, loaded.lvStars);
		Assert.Equal (saved.lvScores, loaded.lvScores);
		Assert.Equal (saved.lvTimes, loaded.lvTimes);
	}

	[Fact]
	public void NextLevelMovesOnOnlyFromTheNewestLevelAndStopsAtTheLast () {
		PersistanceModel data = new PersistanceModel { currentLv = 5 };
		// With currentLv 5, finishing level 3 changes nothing; only finishing level 5 moves it to
		// 6. At MAX_LEVEL it stays put.
		data.NextLevel (3);
		Assert.Equal (5, data.currentLv);
		data.NextLevel (5);
		Assert.Equal (6, data.currentLv);

		data.currentLv = PersistanceModel.MAX_LEVEL;
		data.NextLevel (PersistanceModel.MAX_LEVEL);
		Assert.Equal (PersistanceModel.MAX_LEVEL, data.currentLv);
	}
}
