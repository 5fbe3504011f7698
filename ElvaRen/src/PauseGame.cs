/*
 * Adds a GamePause stop-time entry on enable and removes it on disable.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
	void OnEnable()
	{
		Pause();
	}
	void OnDisable()
	{
		UnPause();
	}
	
	private void Pause()
	{
		TimeUtils.AddStopTime("GamePause");
	}
	
	private void UnPause()
	{
		TimeUtils.RemoveStopTime("GamePause");
	}	
}
