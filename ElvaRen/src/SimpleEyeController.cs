using UnityEngine;

/// <summary>
/// Toggles between two eye objects; the closed eye shows for blinkTime seconds, then waits a random
/// interval before the next blink.
/// </summary>
public class SimpleEyeController : MonoBehaviour 
{
	public GameObject normalEye;
	public GameObject closedEye;
	
	public float minTimeBetweenBlinks;
	public float maxTimeBetweenBlinks;
	
	public float blinkTime;
	float nextBlink;
	/// <summary>
	/// Negative means not blinking; Update treats any value of zero or more as mid-blink.
	/// </summary>
	float currBlink = -1;
	
	void Start()
	{
		// Random.Range on floats includes both ends, so equal min and max give a fixed interval.
		nextBlink = Random.Range(minTimeBetweenBlinks, maxTimeBetweenBlinks);
	}
	
	void OnEnable()
	{
	}
	
	void Update () 
	{
		// if we are inthe middle of blinking
		if (currBlink >= 0) 
		{
			// decrement the timer
			currBlink -= Time.deltaTime;
			
			// if we should stop blinking
			if (currBlink < 0) 
			{
				// disable the closed eye
				DisableClosedEye();
			}
		}
		// waiting for blink
		else 
		{
			// decrement timer
			nextBlink -= Time.deltaTime;
			
			// blink the eye
			if (nextBlink < 0) 
			{
				// start timer
				currBlink = blinkTime;
				
				// create timer for next blink
				nextBlink = Random.Range(minTimeBetweenBlinks, maxTimeBetweenBlinks);
				
				// enable the closed eye
				EnableClosedEye();
			}
		}
	}
	
	void EnableClosedEye()
	{
		closedEye.SetActive(true);
		normalEye.SetActive(false);
		
	}
	
	void DisableClosedEye()
	{
		closedEye.SetActive(false);
		normalEye.SetActive(true);
	}
}
