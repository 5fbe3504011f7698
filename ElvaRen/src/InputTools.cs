/*
 * Finds the current touch for a finger ID; on no match it returns false with a default Touch.
 */
using UnityEngine;

public class InputTools 
{	
	public InputTools()
	{
	}

	protected internal InputTools(System.UIntPtr dummy)
	{
	}

	public static bool GetTouchWithFingerID(int fingerID, out Touch touch)
	{
		foreach ( Touch t in Input.touches)
		{
			if(t.fingerId == fingerID)
			{
				touch = t;
				return true;
			}
		}

		touch = new Touch();
		return false;
	}

}
