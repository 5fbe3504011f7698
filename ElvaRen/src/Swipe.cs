using System;
using UnityEngine;

/// <summary>
/// A touch followed from the frame it began, for swipe detection.
/// </summary>
public class SwipeDetectionTouch
{
	public TouchWrapper touch;

	private readonly Vector2 startPosition;

	public SwipeDetectionTouch(TouchWrapper touch)
	{
		this.touch = touch;
		startPosition = this.touch.ScreenPosition;
	}

	/// <summary>
	/// How far the finger is from where it went down, in inches.
	/// </summary>
	public Vector2 DeltaInchesSinceStart
	{
		get { return ScreenTools.ScreenPixelsToInches(touch.ScreenPosition - startPosition); }
	}
}

/// <summary>
/// A swipe in progress: the touch that passed the start threshold, and the farthest it has got
/// from its start.
/// </summary>
public class Swipe
{
	private readonly SwipeDetectionTouch detectionTouch;

	private Vector2 highestDelta;

	public Swipe(SwipeDetectionTouch detectionTouch)
	{
		this.detectionTouch = detectionTouch;
	}

	/// <summary>
	/// The largest offset from the start reached so far, in inches, so a finger drifting back
	/// does not undo the swipe.
	/// </summary>
	public Vector2 GetHighestDeltaScreenPositionInches()
	{
		Vector2 delta = detectionTouch.DeltaInchesSinceStart;
		if (delta.sqrMagnitude > highestDelta.sqrMagnitude)
		{
			highestDelta = delta;
		}
		return highestDelta;
	}

	/// <summary>
	/// True once the finger has left the screen.
	/// </summary>
	public bool CheckForLift()
	{
		TouchPhase phase = detectionTouch.touch.phase;
		return phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
	}
}
