/*
 * Moves an object into or out of place, and can also scale it per axis, by driving its local
 * position and scale along animation curves once the action activates. Init runs from Start and on
 * reset. It clears the run flags, works out the start and goal positions from the current local
 * position and relativeHiddenPositionXYZ, and snaps the object to its starting state. DoOnActivate
 * arms the enabled animations, and UpdateAction advances them on each update.
 */
using UnityEngine;

public class BridgeShowAndHide : BaseAction {
	/// <summary>
	/// ShowBridge animates from the hidden state to the placed one; HideBridge does the reverse.
	/// </summary>
	public enum ShowOrHide { ShowBridge, HideBridge }
	public ShowOrHide action;
	public bool usePosition;
	public float positionChangeTime = 1;
	/// <summary>
	/// Offset from the placed local position to the hidden one; for example, (0,-5,0) hides the
	/// object five units below where it sits.
	/// </summary>
	public Vector3 relativeHiddenPositionXYZ;
	public AnimationCurve positionCurve;
	
	Vector3 startPos;
	Vector3 goalPos;
	
	public bool useScale;
	public Vector3 scaleChangeTimeXYZ = Vector3.one;
	public AnimationCurve scaleCurve;
	Vector3 maxScale = Vector3.one;
	Vector3 minScale = new Vector3(0.001f,0.001f,0.001f);
	
	
	bool runPosition;
	bool runScale;
	float lerpTime;
	/// <summary>
	/// Per-axis inputs to scaleCurve, seeded from the local scale at the end of Init.
	/// </summary>
	float xScaleTime;
	float yScaleTime;
	float zScaleTime;

	protected override void Start()
	{
		base.Start();
		Init();
	}
	
	void Init () {
		runPosition = false;
		runScale = false;
		lerpTime = 0;
		
		if(useScale)
		{
			Debug.LogError(name +"   This bridge relies on scaling, which is illegal. TALK TO ALEX OR SAM",this);
		}
		
		if (action == ShowOrHide.ShowBridge) {
			if (useScale)
				transform.localScale = minScale;
			if (usePosition) {
				goalPos = transform.localPosition;
				startPos = transform.localPosition + relativeHiddenPositionXYZ;
			}
		}
		else {
			if (useScale) {
				// Hiding negates the durations, so the per-axis times count down from 1 instead of
				// up.
				scaleChangeTimeXYZ = scaleChangeTimeXYZ * -1;
				transform.localScale = maxScale;
			}
			if (usePosition) {
				goalPos = transform.localPosition + relativeHiddenPositionXYZ;
				startPos = transform.localPosition;
			}
		}
		
		if (useScale)
		{
			// Showing seeds the times at 0.001 from minScale; hiding seeds them at 1 from
			// maxScale.
			xScaleTime = transform.localScale.x;
			yScaleTime =transform.localScale.y;
			zScaleTime =transform.localScale.z;
		}

		// Showing places the object at its hidden position before activation.
		if (usePosition)
			transform.localPosition = startPos;
	}
	
	protected override void DoOnActivate()
	{
		base.DoOnActivate();
		if (usePosition)
			runPosition = true;
		if (useScale)
			runScale = true;
	}

	protected override void DoOnReset()
	{
		base.DoOnReset();
		// Init reads the current localPosition again and stops any running animation.
		Init();
	}
	
	protected override void UpdateAction(float deltaTime)
	{
		if (runPosition) {
			if (lerpTime == 1)
				runPosition = false;
			if (positionChangeTime <= 0) {
				transform.localPosition = goalPos;
				runPosition = false;
			}
			// With positionChangeTime 2 and 0.02 s frames, lerpTime rises 0.01 per frame and
			// reaches 1 after 100 frames; the clamp holds it at 1, so the check above ends the run
			// on the next update.
			lerpTime += Time.deltaTime / positionChangeTime;
			lerpTime = Mathf.Clamp(lerpTime,0,1);
			// Moves from startPos toward goalPos by the curve value; a curve that ends
			// at 1 lands on the placed position when showing.
			Vector3 currPos = startPos + (goalPos - startPos) * positionCurve.Evaluate(lerpTime);
			transform.localPosition = currPos;
		}
		
		if (runScale) {
			// A zero duration vector snaps straight to the final scale.
			if (scaleChangeTimeXYZ.sqrMagnitude <= 0) {
				if (action == ShowOrHide.ShowBridge)
					transform.localScale = maxScale;
				else
					transform.localScale = minScale;
			}
			
			if (new Vector3(xScaleTime, yScaleTime, zScaleTime).sqrMagnitude >= Vector3.one.sqrMagnitude)
				runScale = false;
			xScaleTime += Time.deltaTime / scaleChangeTimeXYZ.x;
			yScaleTime += Time.deltaTime / scaleChangeTimeXYZ.y;
			zScaleTime += Time.deltaTime / scaleChangeTimeXYZ.z;
			
			// The curve output is used directly as the scale, not as a blend between minScale and
			// maxScale.
			Vector3 scalequ = new Vector3(scaleCurve.Evaluate(xScaleTime),scaleCurve.Evaluate(yScaleTime),scaleCurve.Evaluate(zScaleTime));
			transform.localScale = scalequ;
		}
	}
}
