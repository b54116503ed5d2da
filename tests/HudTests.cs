/*
 * Opens Level_1, or Level_0 where a test asks, with the Level preference set, drives it with the
 * host's commands and asserts the HUD script's fields, the objects' sprites, positions and
 * activity, the preferences written at the end and the audio log. The constructor opens level 1
 * before each test. open reloads the scene and fetches the new HUD script, since every Load
 * replaces all objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : SceneTest {

	HudCameraScript hud;

	public HudTests() {
		open(1, "Level_1");
	}

	void open(int level, string scene) {
		// Set before Load because the scene's first frame, which runs inside Load, starts the HUD
		// script.
		PlayerPrefs.SetInt("Level", level);
		Program.Load(scene);
		hud = named("HudCamera").GetComponent<HudCameraScript>();
	}

	[Fact]
	public void LevelStartSetsTimeLivesAndSlidesTheLevelStrip() {
		open(9, "Level_1");
		Assert.Equal(240f, hud.totalTime);
		Assert.Equal(3, hud.lifes);
		Assert.Equal("l9", sprite("levelStrip"));
		run("wait 2");
		// The third argument of these float asserts is the number of decimal places compared.
		Assert.Equal(0f, named("levelStrip").transform.position.x, 1);
		run("wait 1.1");
		Assert.Equal(-8f, named("levelStrip").transform.position.x, 3);
	}

	[Fact]
	public void Level0HidesTheTimeBarAndItsClockNeverRuns() {
		open(0, "Level_0");
		Assert.False(named("life and time").activeSelf);
		Assert.Equal(1000, hud.lifes);
		run("wait 2");
		Assert.Equal(400f, hud.mytime);
	}

	[Fact]
	public void TouchButtonsDriveBrakeBoostAndReverseTheTruck() {
		Transform truck = named("Truck").transform;
		// The touch runs one frame and the wait runs the rest; at maxSpeed 10, a second of driving
		// goes more than 9 along z.
		run("touch raceButton", "wait 1");
		float driven = truck.position.z;
		Assert.True(driven > 9f);
		Assert.Equal("Race1", sprite("raceButton"));
		run("touch nitroButton", "wait 1");
		// Boost doubles each step, so this second covers well over one and a half times the first.
		Assert.True(truck.position.z - driven > 1.5f * driven);
		run("release nitroButton");
		Assert.Equal("nos1", sprite("nitroButton"));
		Assert.Equal("Race", sprite("raceButton"));
		float stopped = truck.position.z;
		run("touch raceButton", "touch breakButton", "wait 1");
		Assert.Equal("Break1", sprite("breakButton"));
		// driven / 61f is one frame of the first drive, counted as 61 frames: the truck moves in
		// the race touch's frame only and then stands under the brake.
		Assert.Equal(stopped + driven / 61f, truck.position.z, 3);
		// Releasing the gear button reverses the direction, so the next drive takes the truck back
		// along z.
		run("release breakButton", "release gearButton");
		Assert.Equal("Gear3", sprite("gearButton"));
		stopped = truck.position.z;
		run("touch raceButton", "wait 1");
		Assert.True(truck.position.z < stopped - 9f);
		run("release gearButton");
		Assert.Equal("Gear1", sprite("gearButton"));
		Assert.Equal(1f, hud.direction);
	}

	[Fact]
	public void TimeRunningOutEndsTheLevel() {
		run("wait 65");
		// The bar is at half after 65 seconds; another 66 carry the clock past its end.
		Assert.Equal(0.5f, named("timeBar").transform.localScale.x, 2);
		run("wait 66");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("TimeUp", PlayerPrefs.values["GameOver"]);
		Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
	}

	[Fact]
	public void EarningFallsWithTheRemainingShareOfTime() {
		// The waits add up, so earning is read at 10, 40, 80 and 110 seconds.
		int[] earned = new[] { "wait 10", "wait 30", "wait 40", "wait 30" }.Select(wait => { run(wait); return hud.earning; }).ToArray();
		Assert.Equal(new[] { 200, 150, 120, 90 }, earned);
	}

	[Fact]
	public void CrashesTakeOneLifePerBlinkUntilNoneAreLeft() {
		// Two crashes with no wait between cost one life, because the second falls inside the
		// first one's blink, and the crash sound plays once.
		run("send consumeLife", "send consumeLife");
		Assert.Equal(" x 4", named("lifesNumber").GetComponent<TextMesh>().text);
		Assert.Single(Debug.lines, "AudioSource plays crashSoundClip");
		for (int i = 0; i < 4; i++) {
			// Each 1.3-second wait outlasts the blink, so every one of these crashes counts.
			run("wait 1.3", "send consumeLife");
		}
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("Crash", PlayerPrefs.values["GameOver"]);
	}

	[Fact]
	public void Level0TakesALifeForEveryCrash() {
		open(0, "Level_0");
		// Level 0 counts both crashes against its 1000 lives.
		run("send consumeLife", "send consumeLife");
		Assert.Equal(998, hud.lifes);
	}

	[Fact]
	public void PauseButtonStopsTheGameUntilResume() {
		// With timeScale at zero, frames pass no time, so the 5-second wait leaves mytime
		// unchanged; after resume, the second crash comes at once and costs nothing.
		run("send consumeLife", "click pauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(hud.vehicleManager.carBrake);
		Assert.False(named("hudObj").activeSelf);
		Assert.True(named("pauseMenu").activeSelf);
		float left = hud.mytime;
		run("wait 5");
		Assert.Equal(left, hud.mytime);
		run("send resumeFunction", "send consumeLife");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(hud.vehicleManager.carBrake);
		Assert.True(named("hudObj").activeSelf);
		Assert.False(named("pauseMenu").activeSelf);
		Assert.Equal(3, hud.lifes);
	}

	[Fact]
	public void LightButtonTogglesTheHeadlights() {
		run("click lightButton");
		Assert.True(named("HeadLights").activeSelf);
		Assert.Equal("HeadlightOn", sprite("lightButton"));
		run("click lightButton");
		Assert.False(named("HeadLights").activeSelf);
		Assert.Equal("HeadlightOff", sprite("lightButton"));
	}

	[Fact]
	public void OutsideCameraFollowsTheTruckAtItsHeight() {
		// The camera's LateUpdate runs after the truck's Update, so in the same frame it sits 10
		// behind the truck in z.
		run("send switchCameraFunction", "touch raceButton", "wait 1");
		Vector3 camera = named("OutSideCamera").transform.position;
		Assert.True(named("outsideView").activeSelf);
		Assert.Equal(HudCameraScript.outsideCamHeight, camera.y);
		Assert.Equal(named("Truck").transform.position.z - 10f, camera.z, 3);
		run("send switchCameraFunction");
		Assert.False(named("OutSideCamera").activeSelf);
		Assert.True(named("insideView").activeSelf);
	}

	[Fact]
	public void ProgressBarAtAGasStationCompletesAnObjective() {
		// The second progress bar comes while the first plays and is not counted; 3.1 seconds
		// outlasts the 3-second clip.
		run("send showProgressBar gasStation", "send showProgressBar repairShop", "wait 3.1");
		Assert.True(hud.gasStation);
		Assert.False(named("gasStation").activeSelf);
		Assert.False(hud.repairShop);
		Assert.False(named("progressBar").activeSelf);
		Assert.True(named("objectiveCheck").activeSelf);
	}

	[Fact]
	public void UnloadingAtEndPosition1StoresLevelCompleteAndLeavesAfterTheEndTimer() {
		// After 10 seconds the earning is 200, as in the earning test. The scene is still Level_1
		// 3.5 seconds later and becomes Game Over after 0.6 more.
		run("wait 10", "send showProgressBar endPosition1", "wait 3.1");
		Assert.Equal("Unloading", sprite("objectiveDialog"));
		Assert.False(named("hudObj").activeSelf);
		Assert.Equal("LevelComplete", PlayerPrefs.values["GameOver"]);
		Assert.Equal(200, PlayerPrefs.GetInt("Earning"));
		Assert.Equal(116, PlayerPrefs.GetInt("Time"));
		run("wait 3.5");
		Assert.Equal("Level_1", Application.loadedLevelName);
		run("wait 0.6");
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void EndPositionLeavesAtOnce() {
		run("send showProgressBar endPosition", "wait 3.1");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("LevelComplete", PlayerPrefs.values["GameOver"]);
	}

	[Fact]
	public void StartPosition1HidesTheHudAndOutsideCameraForFourSeconds() {
		run("send switchCameraFunction", "send showProgressBar startPosition1", "wait 3.1");
		Assert.False(named("hudObj").activeSelf);
		Assert.False(named("OutSideCamera").activeSelf);
		run("wait 4.1");
		Assert.True(named("hudObj").activeSelf);
		Assert.True(named("OutSideCamera").activeSelf);
	}

	[Fact]
	public void DialogAndChecklistSlideUpAndBackThenHideTheRecordedTrigger() {
		run("send showGasStationDialog");
		Assert.Equal("GasStation", sprite("objectiveDialog"));
		run("wait 1.05");
		Assert.Equal(0f, named("objectiveDialog").transform.position.y, 3);
		run("wait 3.5");
		Assert.Equal(-5f, named("objectiveDialog").transform.position.y, 3);
		Assert.Equal(5f, named("checkListDialog").transform.position.y, 3);
		run("send showProgressBar repairShop", "wait 2");
		Assert.Equal(-5f, named("checkListDialog").transform.position.y, 3);
		Assert.False(named("repairShop").activeSelf);
		Assert.True(named("progressBar").activeSelf);
		run("send hideNextObjective", "wait 1.05");
		Assert.Equal("objective", sprite("objectiveDialog"));
		Assert.Equal("Current Objective Achieved", named("objectiveText").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void SoundsPlayThroughTheHudsOwnSources() {
		// Substring(12) drops the 12 characters of "AudioSource " from each logged line.
		run("send playHorn", "send stopHorn", "send playLightSound", "send playRingCollectionSound", "send playBusStart", "send playBusSound", "send stopBusSound");
		Assert.Equal(new[] { "plays hornClip", "stops", "plays lightSoundClip", "plays ringCollectionClip", "plays busStartClip", "plays busSoundClip in a loop", "stops" },
			Debug.lines.Where(l => l.StartsWith("AudioSource")).Select(l => l.Substring(12)));
	}

	[Fact]
	public void BrakeSoundPlaysOncePerTwoSeconds() {
		// The calls at 0 and 1.5 seconds fall within two seconds of the first play; the one at 2.1
		// seconds does not.
		run("send playBreakSound", "send playBreakSound", "wait 1.5", "send playBreakSound");
		Assert.Single(Debug.lines, "AudioSource plays breakClip");
		run("wait 0.6", "send playBreakSound");
		Assert.Equal(2, Debug.lines.Count(l => l == "AudioSource plays breakClip"));
	}
}
