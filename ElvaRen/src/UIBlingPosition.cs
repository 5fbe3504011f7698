/*
 * Registers each scene marker in a static lookup keyed by its position ID, so other code can find
 * it by ID and convert its world position to screen coordinates through the chosen camera.
 */
using UnityEngine;
using Fabric;
using System.Collections.Generic;

public class UIBlingPosition : MonoBehaviour {
	
    public enum BlingPositionID {
        ChallengeCompletedStart,
		HUDCoinPosition,
		HealthHUDLastHeart,
		LemmyBody
    }
	public BlingPositionID blingPositionID;
	
	public static Dictionary<BlingPositionID, UIBlingPosition> blingPositions = new Dictionary<BlingPositionID, UIBlingPosition>();
	
    public enum ScreenSpaceCameras
    {
        UICam,
        GameplayCam
    }

	public ScreenSpaceCameras ScreenSpaceCamera = ScreenSpaceCameras.UICam;
	
	void Awake()
	{
		// Only the first marker awoken with a given ID is registered; later duplicates are warned
		// about and ignored.
		if(!blingPositions.ContainsKey(blingPositionID))
		{
			blingPositions.Add(blingPositionID, this);
		} else 
		{
			Debug.LogWarning("Trying to add exiting bling key " + blingPositionID + " to blingPositions.");
		}
	}
	
	void OnDestroy()
	{
		blingPositions.Remove(blingPositionID);
	}

	public Vector3 GetScreenPosition()
	{
		if (ScreenSpaceCamera == ScreenSpaceCameras.UICam)
		{
			return UIController.UIWorldToScreen(transform.position);
		}
		else if (ScreenSpaceCamera == ScreenSpaceCameras.GameplayCam)
		{
			return MainCamera.Instance.WorldToScreenPoint(transform.position);
		}
		
		// Falls back to the screen origin for an unmatched camera value.
		return Vector3.zero;
	}
}
