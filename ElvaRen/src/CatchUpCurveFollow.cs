using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;

public class CatchUpCurveFollow : MonoBehaviour, IUnitySerializable {

	/// <summary>
	/// The path (usually the main path) this guy will follow
	/// </summary>
	public CurveNodePathTraverser followThis;

	/// <summary>
	/// This object will follow the path through one traverser
	/// </summary>
	private CurveNodePathTraverser traverser;

	/// <summary>
	/// This object will follow the path through a node
	/// </summary>
	public CurveNode nodeOnPath;

	/// <summary>
	/// The catch-up-curve
	/// </summary>
	public UnityEngine.AnimationCurve catchUpCurve;

	/// <summary>
	/// How far behind this guy will start from followers position
	/// </summary>
	public float startDistance = 10;
	
	/// <summary>
	/// Speed of this guy when it is moving normally
	/// </summary>
	public float speed = 10.0f;

	/// <summary>
	/// Appends speed to the normal speed
	/// </summary>
	public float catchUpSpeed = 1.0f;

	/// <summary>
	/// The start of catchup, in distance
	/// </summary>
	public float catchUpOffset = 30.0f;

	/// <summary>
	/// The distance over which the catch-up will happen
	/// </summary>
	public float catchUpDistance = 10.0f;

	void Start() {
		// Registered before the traverser exists, so a reset message can still reach this object
		// early.
		MessageSystem.Register<OnMainPathReset>(OnMainPathReset,gameObject);
		followThis = Lemmy.Instance.positionOnMainPath.traverser;
		CreateTraverser();
	}

	void Update() {
		// Positive when this object is behind. Because the result is a path distance, it stays
		// meaningful around curves where straight-line distance would be short.
		float distanceToFollowPosition = followThis.pathPosition - traverser.pathPosition;

		// Apply curve to speed!
		float additionalSpeed = 
			catchUpCurve.Evaluate( ( distanceToFollowPosition - catchUpOffset ) / catchUpDistance ) * catchUpSpeed;		

        float forwardSpeed = speed + additionalSpeed;

		// Move forward along the path
		traverser.pathPosition += forwardSpeed * Time.deltaTime;

		UpdatePathPosition();
	}

	void OnMainPathReset(ElvaRen.Messages.Tentacles2Touch.LevelMessages.OnMainPathReset message)
	{
		// The traverser is rebuilt first so that Reset places the new one on the rebuilt main
		// path, not the old one.
		CreateTraverser();
		Reset();
	}

	void CreateTraverser() {
		traverser = new CurveNodePathTraverser(CameraPathHandler.Instance.MainPath);
	}

	void LemmySpawned() {
		Reset();
	}

	void Reset() {
		// Reset can arrive before Start has created a traverser. In that case there is no position
		// to set yet.
		if (traverser == null)
			return;

		// Starts startDistance units behind the followed traverser's current position. This is a
		// path distance, not a world distance, so it can land before the path start if the player
		// is near it.
		traverser.pathPosition = followThis.pathPosition - startDistance;
	}

	/// <summary>
	/// Public so the object can be placed on the path without waiting for the next Update.
	/// </summary>
	public void UpdatePathPosition() {
		transform.rotation = traverser.CurrentWorldRotation();
		transform.position = traverser.CurrentWorldPosition();
	}

	void OnSectionReset() {
		Reset();
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(nodeOnPath);
		SerializedStateWriter.Instance.WriteSingle(startDistance);
		SerializedStateWriter.Instance.WriteSingle(speed);
		SerializedStateWriter.Instance.WriteAnimationCurve(catchUpCurve);
		SerializedStateWriter.Instance.WriteSingle(catchUpSpeed);
		SerializedStateWriter.Instance.WriteSingle(catchUpOffset);
		SerializedStateWriter.Instance.WriteSingle(catchUpDistance);
	}

	/// <summary>
	/// Must read the fields in exactly the order Unity_Serialize writes them.
	/// </summary>
	public override void Unity_Deserialize()
	{
		nodeOnPath = SerializedStateReader.Instance.ReadUnityEngineObject() as CurveNode;
		startDistance = SerializedStateReader.Instance.ReadSingle();
		speed = SerializedStateReader.Instance.ReadSingle();
		catchUpCurve = SerializedStateReader.Instance.ReadAnimationCurve() as UnityEngine.AnimationCurve;
		catchUpSpeed = SerializedStateReader.Instance.ReadSingle();
		catchUpOffset = SerializedStateReader.Instance.ReadSingle();
		catchUpDistance = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
		if ((object)nodeOnPath != null) nodeOnPath = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( nodeOnPath ) as CurveNode;
	}
}
