using UnityEngine;

public class TimeScript : MonoBehaviour
{
	// How long hitstop will occur for
	public float slowLength = 0.15f;

	// Self-explanatory; not really modified in editor
	public float slowSpeed;
	private float timerVal;

	// Timer for hitstop happens here
	private void Update()
	{
		// Careful dealing with time dilation, may not work right if modified
		timerVal += (1.0f / slowLength) * Time.unscaledDeltaTime;

		// Bounds the value between 0 (starting) and 1 (ending)
		timerVal = Mathf.Clamp(timerVal, 0.0f, 1.0f);

		// After hitstop ends, reset the speed of the game
		if (timerVal == 1.0f)
		{
			Time.timeScale = 1.0f;
		}
	}

	// Determines duration of hitstop for an individual instance
	public void Slowdown(float length)
	{
		// Length from input (as earlier stated)
		slowLength = length;

		// Slowing down game speed modifier
		Time.timeScale = slowSpeed;

		// Starting hitstop timer
		timerVal = 0.0f;
	}
}
