/*
 * Measures time since StartTimer from Time.timeSinceLevelLoad, minus the time spent paused.
 * Elapsed reads only update while the timer is started and not paused; otherwise they return the
 * last computed value. pause and resume must alternate so that paused_seconds gains each paused
 * span once. Toggle, polled repeatedly, returns true once per timeDelay seconds of running time
 * and counts each firing.
 */
using UnityEngine;

public class Timer {

	double start = -1;
	/// <summary>
	/// The elapsed value at the last Toggle that fired; each interval is measured from it.
	/// </summary>
	double startTime = -1;
	/// <summary>
	/// The last computed elapsed time, returned unchanged while paused or not started; it is -1
	/// until first computed.
	/// </summary>
	double seconds = -1;
	int toggleCounter = 0;
	
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	
	public bool isStarted = false;
	public bool isPaused = false;
	
	float timeDelay = 0f;


    public Timer() { }
	
	public void ResetTimer() {
		isStarted = false;	
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		
		start = Time.timeSinceLevelLoad;
		startTime = 0;
		toggleCounter = 0;
	}
	
	public void ResetToggleCounter() {
		toggleCounter = 0;	
	}
	
	public void Stop() {
		ResetTimer();						
		isPaused = false;
		isStarted = false;
	}
	
	public int GetToggleCount() {
		return toggleCounter;	
	}
	
	public void StartTimer() {
		
		if (isStarted){
			return;
		}
				
		ResetTimer();
		startTime = 0;			
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause() {
		// Reads while paused return the elapsed time at the pause.
		GetElapsedSeconds();
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void resume() {
		isPaused = false;
		// Pausing at 10.0 and resuming at 12.5 adds 2.5 seconds to paused_seconds.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	public void SetTimeDuration(float t) {
		timeDelay = t;
	}
	
	public void Increment(float t) {
		start += t;
		// Moving start forward shortens the elapsed time. If start passes the present, elapsed
		// would go negative, so the timer resets and ResetTimer clears isStarted.
		if (start > Time.timeSinceLevelLoad){
			ResetTimer();
		}
	}
		
	public void Decrement(float t) {
		start -= t;
		// Moving start back lengthens the elapsed time. A start below zero resets the timer.
		if (start < 0){
			ResetTimer();
		}
	}
	
	public int GetElapsedTime() {				
		if (!isPaused && isStarted){						
			seconds = (Time.timeSinceLevelLoad - start) - paused_seconds;
			return (int)seconds;
		}
		else{
			return (int)seconds;
		}
	}
	
	public float GetElapsedSeconds() {				
		if (!isPaused && isStarted){						
			seconds = (Time.timeSinceLevelLoad - start) - paused_seconds;
			return (float)seconds;
		}
		else{
			return (float)seconds;
		}
	}
	
	public bool Toggle() {
				
		if (!isPaused && isStarted){					
			seconds = (Time.timeSinceLevelLoad - start) - paused_seconds;			
			// With timeDelay 2, startTime 4 and seconds 6.1, Toggle fires and sets startTime to
			// 6.1. The next firing is then at 8.1 or later, because lateness is not carried
			// forward.
			if (seconds - startTime >= timeDelay){
				startTime = seconds;	
				toggleCounter++;
				return true;
			}else{
				return false;	
			}
		}
		else{
			return false;	
		}
	}	
}
