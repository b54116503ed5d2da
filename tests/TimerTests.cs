/*
 * Checks Timer against the level clock, which the tests set by hand through
 * Time.timeSinceLevelLoad so each reading is exact. Each test gets a fresh Timer and, through
 * SceneTest, cleared engine state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimerTests : SceneTest {

	Timer timer = new Timer();

	/// <summary>
	/// Timer reads this level clock, not real time.
	/// </summary>
	void at(float seconds) {
		Time.timeSinceLevelLoad = seconds;
	}

	[Fact]
	public void StopwatchCountsLevelTimeFromItsFirstStart() {
		at(10f);
		timer.StartTimer();
		at(13.5f);
		// 13.5 - 10 reads as a whole 3 from GetElapsedTime.
		Assert.Equal(3, timer.GetElapsedTime());
		// A second StartTimer keeps the first start, so 15 gives 5 seconds.
		timer.StartTimer();
		at(15f);
		Assert.Equal(5f, timer.GetElapsedSeconds());
		timer.Stop();
		Assert.False(timer.isStarted);
	}

	[Fact]
	public void ToggleFiresOncePerDurationAndOnlyWhileRunning() {
		timer.SetTimeDuration(2f);
		Assert.False(timer.Toggle());
		timer.StartTimer();
		// With a 2 second duration, 2.1 fires, 3.0 does not, and 4.2 fires again.
		bool[] fired = new[] { 1.9f, 2.1f, 3.0f, 4.2f }.Select(t => { at(t); return timer.Toggle(); }).ToArray();
		Assert.Equal(new[] { false, true, false, true }, fired);
		Assert.Equal(2, timer.GetToggleCount());
		timer.pause();
		at(9f);
		Assert.False(timer.Toggle());
	}

	[Fact]
	public void PausedSpansAddUpAndAreTakenOut() {
		timer.StartTimer();
		at(1f);
		Assert.Equal(1, timer.GetElapsedTime());
		timer.pause();
		at(4f);
		Assert.Equal(1, timer.GetElapsedTime());
		timer.resume();
		at(5f); timer.pause();
		at(6f);
		Assert.Equal(2, timer.GetElapsedTime());
		at(7f); timer.resume();
		at(10f);
		// Spans 1 to 4 and 5 to 7 take 5 out of 10.
		Assert.Equal(5, timer.GetElapsedTime());
	}

	[Fact]
	public void IncrementAndDecrementResetOnlyWhenOutOfRange() {
		at(5f);
		timer.StartTimer();
		at(10f);
		// Decrement adds to elapsed time: 5 becomes 7, then Increment(1) gives 6, and Increment(7)
		// would go below zero and stops the timer.
		timer.Decrement(2f);
		Assert.Equal(7, timer.GetElapsedTime());
		timer.Increment(1f);
		Assert.Equal(6, timer.GetElapsedTime());
		timer.Increment(7f);
		Assert.False(timer.isStarted);
		timer.StartTimer();
		timer.Decrement(11f);
		Assert.False(timer.isStarted);
	}
}
