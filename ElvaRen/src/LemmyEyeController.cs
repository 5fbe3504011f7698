/*
 * Blinks an eye by toggling three child objects. After a random wait between the min and max
 * times, the closed eye shows for blinkTime seconds and then the open eye returns.
 */
using UnityEngine;

public class LemmyEyeController : MonoBehaviour {
	public LemmyEyeController()
	{
	}

	protected internal LemmyEyeController(System.UIntPtr dummy) : base(dummy)
	{
	}


	public GameObject normalEye;
	public GameObject closedEye;
	public GameObject angryEye;
	
	public float minTimeBetweenBlinks;
	public float maxTimeBetweenBlinks;
	public float blinkTime;
	float nextBlinkTime;
	/// <summary>
	/// A negative value means no blink is in progress; Update either counts this down or counts
	/// nextBlinkTime down.
	/// </summary>
	float currBlinkTime = -1;
	float angryTime = -1f;
	
	void Start ()
	{
		nextBlinkTime = Random.Range(minTimeBetweenBlinks, maxTimeBetweenBlinks);
		OpenEye();
	}
	

	void Update ()
	{
		if (angryTime > 0)
		{
			angryTime -= Time.deltaTime;
		}
		
		if (currBlinkTime >= 0)
		{
			currBlinkTime -= Time.deltaTime;

			if (currBlinkTime < 0)
				OpenEye();
		}
		else
		{
			nextBlinkTime -= Time.deltaTime;

			if (nextBlinkTime < 0)
			{
				currBlinkTime = blinkTime;
				nextBlinkTime = Random.Range(minTimeBetweenBlinks, maxTimeBetweenBlinks);
				CloseEye();
			}
		}
	}

	void AngryEye()
	{
		// normalEye may be left unassigned, but closedEye and angryEye must be assigned.
		if (normalEye != null)
			normalEye.SetActive(false);
		
		closedEye.SetActive(false);
		angryEye.SetActive(true);
	}

	void CloseEye()
	{
		if (normalEye != null)
			normalEye.SetActive(false);
		
		closedEye.SetActive(true);
		angryEye.SetActive(false);
	}

	void OpenEye()
	{
		if (normalEye != null)
			normalEye.SetActive(true);
		
		closedEye.SetActive(false);
		angryEye.SetActive(false);
	}
}
