/*
 * Measures seconds since level load from a start mark, leaving out time spent paused. pause and
 * resume add each paused span to paused_seconds. Toggle fires once each time another timeDelay
 * seconds pass.
 */
using UnityEngine;

public class Timer : MonoBehaviour {	//base class timer, sets delay and reports time
	bool isStarted=false;
	bool isPaused = false;
	
	float timeDelay;
	
	double start=-1, startTime = -1,seconds = -1;
	double start_paused_seconds = -1,paused_seconds = -1;

	public void reset()	{	//resets the timer
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	public void Start()	{	//starts timer
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause() {
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void resume() {
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	public void SetTimeDuration(float t) { //sets the delay - timeDelay
		timeDelay = t;
	}
	
	public void Increment(float t) {
		start +=t;
		if(start > Time.timeSinceLevelLoad)
			reset();
	}
	
	public void Decrement(float t) {
		start -=t;
		if(start < 0)
			reset();
	}
	
	/// <summary>
	/// While paused, the last value computed is returned, so the reading stays frozen.
	/// </summary>
	public int GetElapsedTime()	{	//returns difference of time
		if(!isPaused)
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
		
		return (int)seconds;
	} 
	public float GetElapsedSeconds() {
		if(!isPaused)
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
		return (float)seconds;
	}
	public bool Toggle() {
		if(!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// Example: with timeDelay 2, startTime 3 and seconds 5.3, it returns true and sets
			// startTime to 5.3.
			if( (seconds - startTime) >= timeDelay )	{
				startTime = seconds;
				return true;	
			} else
				return false;
		}
		return false;
	}
}
