/*
 * Singleton player component that survives scene loads, caches its transform and collider, and
 * updates its screen position each frame while a main camera is loaded. The static distance
 * helpers and Transform read the instance set in Awake, so they need Awake to have run first.
 * Trigger contacts are forwarded to the other object as SendMessage calls that carry this object's
 * collider. A game mode switch message moves it to the camera path's transform through MoveTo.
 * MoveTo also clears velocity, releases all tentacles and refreshes the path position.
 */
using System;
using JsonFx.Json;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;

public class Lemmy : MonoBehaviour, IUnitySerializable
{
	public Lemmy()
	{
	}

	protected internal Lemmy(System.UIntPtr dummy) : base(dummy)
	{
	}

	private static Lemmy _instance;
	public static Lemmy Instance { get { return _instance; } }

	[NonSerialized]
	public Transform transform;
	[NonSerialized]
	public Collider collider;

	private Vector3 _screenPosition;
	public Vector3 screenPosition
	{
		get { return _screenPosition; }
		private set { _screenPosition = value; }
	}

	public LemmyHealthLogic healthLogic;
	public FabricAudioEventTrigger ripEyeAudioEvent;
	public PositionOnMainPath positionOnMainPath;

	void Awake()
	{
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(this.gameObject);
		DontDestroyOnLoad(gameObject);

		// These fields hide the inherited transform and collider members. Later code in this class
		// reads the cached fields instead.
		transform = base.transform;
		collider = base.collider;

		// Each Awake overwrites the instance, so the last instance to wake becomes Instance.
		_instance = this;

		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.SessionMessages.SwitchGameMode>(OnGameModeChange, this);
	}

	void Start () 
	{
		GetComponent<LemmyAnimator>().Spawn();
	}

	public static float DistanceTo(Transform transform)
	{
		// Depends on _instance having been set by Awake; before that it is null.
		return Vector3.Distance(_instance.transform.position, transform.position);
	}

	public static float SqrDistanceTo(Transform transform)
	{
		return (_instance.transform.position - transform.position).sqrMagnitude;
	}

	public static Transform Transform
	{
		get	{ return _instance.transform; }
	}

	void Update () 
	{
		if (MainCamera.IsLoaded)
		{
			screenPosition = MainCamera.Instance.WorldToScreenPoint(transform.position);
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		// The receiver gets this object's collider, not the one that entered. DontRequireReceiver
		// lets objects without a matching method be skipped without an error.
		collider.gameObject.SendMessage("TriggeredByLemmyEnter", this.gameObject.collider, SendMessageOptions.DontRequireReceiver);
	}

	void OnTriggerStay(Collider collider)
	{
		collider.gameObject.SendMessage("TriggeredByLemmyStay", this.gameObject.collider, SendMessageOptions.DontRequireReceiver);
	}

	void OnTriggerExit(Collider collider)
	{
		collider.gameObject.SendMessage("TriggeredByLemmyExit", this.gameObject.collider, SendMessageOptions.DontRequireReceiver);
	}

	void OnGameModeChange(ElvaRen.Messages.Tentacles2Touch.SessionMessages.SwitchGameMode obj)
	{
		MoveTo(CameraPathHandler.Instance.transform);
	}

	public void MoveTo(Transform spawnPoint)
	{
		// Velocity is reset only on a non-kinematic body. After that, position and rotation are
		// copied from the spawn point.
		if (!rigidbody.isKinematic)
		{
			rigidbody.velocity = Vector3.zero;
		}
		transform.position = spawnPoint.position;
		transform.rotation = spawnPoint.rotation;

		ElvaRen.Framework.MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.LemmyMessages.ReleaseAllTentacles());

		// Runs after the position and rotation change, so the path position reflects the new
		// location right away.
		positionOnMainPath.UpdatePositionNow();
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(healthLogic);
		// A null audio trigger is created first, so its own Unity_Serialize writes its fields in
		// sequence with the others. Unity_Deserialize does the same before reading.
		if(ripEyeAudioEvent == null) { ripEyeAudioEvent = new FabricAudioEventTrigger(null); }
		ripEyeAudioEvent.Unity_Serialize();
		SerializedStateWriter.Instance.WriteUnityEngineObject(positionOnMainPath);
	}

	public override void Unity_Deserialize()
	{
		healthLogic = SerializedStateReader.Instance.ReadUnityEngineObject() as LemmyHealthLogic;
		if(ripEyeAudioEvent == null) { ripEyeAudioEvent = new FabricAudioEventTrigger(null); }
		ripEyeAudioEvent.Unity_Deserialize();
		positionOnMainPath = SerializedStateReader.Instance.ReadUnityEngineObject() as PositionOnMainPath;
	}

	public override void Unity_RemapPPtrs()
	{
		if(healthLogic != null)
		{
			healthLogic = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(healthLogic) as LemmyHealthLogic;
		}
		if(ripEyeAudioEvent != null) { ripEyeAudioEvent.Unity_RemapPPtrs(); }
		if(positionOnMainPath != null)
		{
			positionOnMainPath = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(positionOnMainPath) as PositionOnMainPath;
		}
	}
}
