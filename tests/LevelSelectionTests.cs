/*
 * Checks the level selection scene through clicks, keys and focus changes: the first unlock,
 * paging and locking, driving into a level, the banner, the lock dialog and leaving. Each test
 * starts from a fresh Load in the constructor. Tests that change preferences reload, so that the
 * scene's first frame reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectionTests : SceneTest {

	public LevelSelectionTests() {
		Program.Load("Level Selection");
	}

	[Fact]
	public void FirstOpenUnlocksLevelOneAndShowsIt() {
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal("level_num_1", sprite("levelNumber"));
		Assert.Equal("level_selection_num_1", sprite("levelImage"));
		Assert.False(named("leftBtn").activeSelf);
		Assert.False(named("lockedImage").activeSelf);
	}

	[Fact]
	public void PagingStopsAtBothEndsAndLocksAboveTheUnlockedLevel() {
		// Reloaded so the scene's first frame reads the new unlocked level.
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		Program.Load("Level Selection");
		run("click rightBtn", "click rightBtn");
		Assert.False(named("lockedImage").activeSelf);
		run("click rightBtn");
		Assert.True(named("lockedImage").activeSelf);
		for (int i = 0; i < 7; i++) {
			run("click rightBtn");
		}
		Assert.Equal("level_num_10", sprite("levelNumber"));
		Assert.Equal("level_selection_num_10", sprite("levelImage"));
		Assert.False(named("rightBtn").activeSelf);
		// Going from level 1 to 10 takes nine clicks. The tenth lands on rightBtn after it was
		// hidden, and the raycast skips inactive objects, so only nine clicks sound.
		Assert.Equal(9, Debug.lines.Count(l => l == "AudioSource plays clickSound"));
		for (int i = 0; i < 10; i++) {
			run("click leftBtn");
		}
		Assert.Equal("level_num_1", sprite("levelNumber"));
		Assert.False(named("leftBtn").activeSelf);
		Assert.True(named("rightBtn").activeSelf);
		Assert.False(named("lockedImage").activeSelf);
	}

	[Fact]
	public void DriveOnAnUnlockedLevelHidesTheBannerAndLoadsTheLevel() {
		run("click driveBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Contains("MoPubAds.hideBanner", Debug.lines);
		Assert.Equal("Level_1", Application.loadedLevelName);
	}

	[Fact]
	public void BannerIsLeftAloneWhenAdsAreRemovedOrOffMobile() {
		PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
		run("click driveBtn");
		PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 0);
		Program.Load("Level Selection");
		// Set after Load, because Load makes the platform Android again.
		Application.platform = RuntimePlatform.LinuxPlayer;
		run("click driveBtn");
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.DoesNotContain("MoPubAds.hideBanner", Debug.lines);
	}

	[Fact]
	public void DriveOnALockedLevelShowsTheLockDialogUntilOk() {
		// With only level 1 unlocked, level 2 is locked, so drive raises the lock dialog instead
		// of loading.
		run("click rightBtn", "click driveBtn", "wait 1.1");
		Assert.Equal(0f, named("lockDialog").transform.position.y, 3);
		Assert.Equal("Level Selection", Application.loadedLevelName);
		run("click lockDialogOkButton", "wait 1.1");
		Assert.Equal(-5f, named("lockDialog").transform.position.y, 3);
	}

	[Fact]
	public void BackAndEscapeLeaveForTruckSelection() {
		PlayerPrefs.SetInt("Level", 4);
		// Truck Selection lies outside this project, so its load leaves an empty scene, and the
		// test reloads before trying Escape.
		run("click backBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Truck Selection", Application.loadedLevelName);
		Program.Load("Level Selection");
		run("key Escape");
		Assert.Equal("Truck Selection", Application.loadedLevelName);
	}

	[Fact]
	public void RegainedFocusStartsAnalyticsOnMobileOnly() {
		run("focus off");
		Assert.DoesNotContain("AGameUtils.initAnalytics", Debug.lines);
		run("focus on");
		Assert.Contains("AGameUtils.initAnalytics", Debug.lines);
		Debug.lines.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		run("focus on");
		Engine.Broadcast("OnApplicationQuit");
		// Off mobile nothing is logged, even at quit.
		Assert.Empty(Debug.lines);
		Application.platform = RuntimePlatform.Android;
		Engine.Broadcast("OnApplicationQuit");
		Assert.Contains(Debug.lines, l => l.Contains("OnApplicationQuit()"));
	}
}
