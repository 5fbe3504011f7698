/*
 * Moves a target transform along the path of a CurveNode, in one of three modes: constant speed, a
 * fixed period per lap, or an AnimationCurve that maps time to a path fraction. Initialize builds
 * a CurveNodePathTraverser and Restart sets the start time and position; after that a
 * CurveMoverBatcher calls BatchUpdate every frame. Each mode computes a distance along the path
 * and hands it to UpdatePathPosition, which positions the target and posts the normalized position
 * to an audio trigger. The serialize, deserialize and remap methods must read and write fields in
 * exactly the same order.
 */
using UnityEngine;
using System.Windows;


using ElvaRen.Framework;



public class CurveMover : BatchedBehavior<CurveMoverBatcher, CurveMover> 
{		
	public enum MoverMode
	{
		speed,
		period,
		animationCurve
	}
	
	/// <summary>
	/// Source of the path; without it Initialize logs a warning and leaves traverser null, so the
	/// mover stays idle.
	/// </summary>
	public CurveNode nodeOnPath;
	/// <summary>
	/// Stays null until Initialize runs; BatchUpdate and Restart return early while it is null.
	/// </summary>
	CurveNodePathTraverser traverser;
	
	public float speed;
	
	public float period;
	
	public AnimationCurve normalizedPathPositionOverTime;
	
	public FabricAudioEventTrigger CurvePositionAudioRTP;
	
	/// <summary>
	/// Start distance along the path, used only in speed mode.
	/// </summary>
	public float startPosition;
	
	/// <summary>
	/// Start point as a fraction of one period, used in period and animationCurve modes.
	/// </summary>
	public float startPeriodFraction;
	public bool delayFirstPeriod;
	public float delayStart;
	
	/// <summary>
	/// Seconds into the current cycle; negative while a start delay is still counting down.
	/// </summary>
	public float time;
	
	public Transform target;
	public Vector3 offset;
	
	public bool controlRotation = true;
	
	public bool loop = true;
	
	public bool DoMove = true;
	
	public MoverMode moveMode;

	protected override void OnEnable()
	{
		base.OnEnable();		
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	void Start() 
	{
		Initialize();
	}
	
	public void Initialize()
	{
		if( nodeOnPath == null ) {
			Debug.LogWarning("CurveMover " + name + " is missing a CurveNode");
			return;
		}
		
		if( target == null ) {
			target = transform;
		}
	
		// A new traverser is built on each call, so calling Initialize again drops the previous
		// path position.
		traverser = new CurveNodePathTraverser(nodeOnPath.path);	
		
		Restart();
			
	}

	public void Restart()
	{
		if( traverser == null ) {
			return;
		}
		
		time = 0;	
		// A delay is a negative head start, e.g. delayStart 1 gives time -1.
		time -= delayStart;
		
		if( moveMode == MoverMode.period || moveMode == MoverMode.animationCurve ) {
			// Example: period 4 and fraction 0.25 with delayStart 1 give time -1 + 1 = 0.
			time += startPeriodFraction * period;
			
			if( delayFirstPeriod ) {
				// Delays a whole extra period; with the numbers above time becomes -4, and
				// L*(0.25-1) clamps to position 0.
				time -= period;
				UpdatePathPosition( Mathf.Clamp(traverser.pathLength*(startPeriodFraction-1), 0, traverser.pathLength) );
			}
			else {
				UpdatePathPosition( Mathf.Clamp(traverser.pathLength*(startPeriodFraction), 0, traverser.pathLength) );
			}
		}		
		
		if( moveMode == MoverMode.speed ) {
			UpdatePathPosition(startPosition);
		}
	}
	
	public void BatchUpdate(float deltaTime)
	{
		if(!DoMove)		
			return;
			
		if( traverser == null ) {
			return;
		}
		
		if(moveMode == MoverMode.speed) {
			// Speed is in path units per second and may be negative to move backwards.
			float newPosition = traverser.pathPosition + deltaTime*speed;
			
			if( loop ) {
				// A negative position wraps around to the path end.
				newPosition = MathUtils.PositiveModulo(newPosition, traverser.pathLength);
			}
			else {
				// Without looping the mover stops and stays at either end.
				newPosition = Mathf.Clamp(newPosition, 0, traverser.pathLength);
			}
			UpdatePathPosition(newPosition);
		}
		else if( moveMode == MoverMode.period) {
			time += deltaTime;
			
			if( loop ) {
				// Negative time is left unwrapped so a start delay keeps counting up towards zero.
				if( time >= 0 )
					time = MathUtils.PositiveModulo(time, period);
			}
			else {
				// Without looping the mover holds at the path end once a full period has passed.
				time = Mathf.Clamp(time, 0, period);
			}				
			// Example: path length 10, period 4, time 1 gives position 2.5.
			UpdatePathPosition(traverser.pathLength*(time/period));
		}	
		else if( moveMode == MoverMode.animationCurve) {
			// Time is never wrapped here, so what happens past the curve's end follows the curve's
			// own wrap settings.
			time += deltaTime;
			UpdatePathPosition(traverser.pathLength*normalizedPathPositionOverTime.Evaluate(time/period));
		}
	}
	
	public void UpdatePathPositionFraction(float pathPositionFraction)
	{
		// Requires Initialize to have run; fraction 0.5 on a path of length 10 gives position 5.
		UpdatePathPosition(pathPositionFraction*traverser.pathLength);
	}
	
	public void UpdatePathPosition(float pathPosition)
	{
		traverser.pathPosition = pathPosition;
		// Guards the division so a zero-length path posts 0 instead of dividing by zero.
		if (traverser.pathLength != 0)
		{
			this.CurvePositionAudioRTP.PostRTP(pathPosition / traverser.pathLength, gameObject);
		}
		else
		{
			this.CurvePositionAudioRTP.PostRTP(0f, gameObject);
		}
		// With controlRotation the target takes the path rotation and offset is applied in that
		// frame; otherwise the offset is still turned by the path rotation but the target keeps
		// its own rotation.
		if( controlRotation ) {
			target.rotation = traverser.CurrentWorldRotation();
			target.position = traverser.CurrentWorldPosition() + target.rotation*offset;
		} else {
			target.position = traverser.CurrentWorldPosition() + traverser.CurrentWorldRotation()*offset;
		}
			
	}

	void OnDrawGizmos() 
	{
		if( nodeOnPath != null ) {
			Gizmos.color = Color.gray;
			// Editor aid: a gray line from this object to its path node.
			Gizmos.DrawLine(transform.position, nodeOnPath.transform.position);
		}
	}
	
	void OnSectionReset()
	{
		Restart();
	}
	
	public override void Unity_Serialize()
	{
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.nodeOnPath);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.speed);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.period);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.normalizedPathPositionOverTime);
		// The nested trigger is created when missing so its own fields can be written in sequence.
		if (this.CurvePositionAudioRTP == null)
		{
			this.CurvePositionAudioRTP = new FabricAudioEventTrigger();
		}
		this.CurvePositionAudioRTP.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.startPosition);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.startPeriodFraction);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.delayFirstPeriod);
		// Align follows boolean writes so the next value starts on a boundary; the reader calls
		// Align at the same points.
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.delayStart);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.time);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.target);
		this.offset.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.controlRotation);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.loop);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)this.moveMode);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.DoMove);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}

	/// <summary>
	/// Reads fields in the exact order Unity_Serialize writes them; any change to one method must
	/// be mirrored in the other.
	/// </summary>
	public override void Unity_Deserialize()
	{
		this.nodeOnPath = (global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::CurveNode);
		this.speed = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.period = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.normalizedPathPositionOverTime = (global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as global::UnityEngine.AnimationCurve);
		if (this.CurvePositionAudioRTP == null)
		{
			this.CurvePositionAudioRTP = new FabricAudioEventTrigger();
		}
		this.CurvePositionAudioRTP.Unity_Deserialize();
		this.startPosition = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.startPeriodFraction = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.delayFirstPeriod = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.delayStart = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.time = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.target = (global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Transform);
		this.offset.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.controlRotation = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.loop = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.moveMode = (global::CurveMover.MoverMode)global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		this.DoMove = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}

	/// <summary>
	/// Swaps object references for their replacement instances, skipping null fields, and passes
	/// the call on to the audio trigger.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
		if (this.nodeOnPath != null)
		{
			this.nodeOnPath = (global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.nodeOnPath) as global::CurveNode);
		}
		if (this.CurvePositionAudioRTP != null)
		{
			this.CurvePositionAudioRTP.Unity_RemapPPtrs();
		}
		if (this.target != null)
		{
			this.target = (global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.target) as global::UnityEngine.Transform);
		}
	}
}
