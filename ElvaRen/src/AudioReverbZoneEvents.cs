using UnityEngine;

using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

/// <summary>
/// Affects the AudioManager including nested FabricAudioEventTrigger.
///
/// For example if Lemmy is inside 2 AudioReverbZones, only the first Enter event will
/// trigger a reverb change, and only the second exit event will trigger a change.
/// Do not nest AudioReverbZones for anything but short milestone only events.
/// </summary>
[RequireComponent(typeof(AudioReverbZone))]
public class AudioReverbZoneEvents : MonoBehaviour {
	public FabricAudioEventTrigger OnEnter;
	public FabricAudioEventTrigger OnExit;
	
	private bool _isInsideThis = false;
	
	#region statics about any zone globally
	/// <summary>
	/// Zones the listener is currently inside, shared across all instances so nested zones post
	/// only the outermost enter and exit.
	/// </summary>
	static System.Collections.Generic.List<AudioReverbZoneEvents> _insideTriggers
		= new System.Collections.Generic.List<AudioReverbZoneEvents>();
	
	static bool _isInsideAny
	{ 
		get 
		{
			return (_insideTriggers.Count > 0);
		}
	}
	#endregion // statics
	
	/// <summary>
	/// Property to obtain the min distance of the ReverbZone.
	/// </summary>
	public float Distance
	{
		get
		{
			// Cached on first use, since the field may be unset when not serialized.
			if (null == _reverbZone) _reverbZone = GetComponent<AudioReverbZone>();
			
			return _reverbZone.minDistance;
		}
	}
	
	void OnDisable()
	{
		// Disabling leaves the zone so the shared list does not keep a stale entry.
		Exit();
	}
	
	void OnLemmyDeath(LemmyDeath message)
	{
		Exit();
	}
	
	void Update()
	{
		float distanceSquared = (FabricAudioManager.ListenerTransform.position - transform.position).sqrMagnitude;
		
		// Compares squared values to avoid a square root; with minDistance 5, being inside means
		// sqrMagnitude of 25 or less.
		if (distanceSquared <= Distance * Distance)
		{
			Enter();
		}
		else
		{
			Exit();
		}
	}
	
	void Enter()
	{
		if (!_isInsideThis)
		{
			// Checked before adding this zone, so only the first zone entered posts OnEnter.
			if (!_isInsideAny)
			{
				OnEnter.PostEvent(gameObject);
			}
		
			// Register for the death message
			ElvaRen.Framework.MessageSystem.Register<LemmyDeath>(OnLemmyDeath, gameObject);
		
			_insideTriggers.Add(this);
			_isInsideThis = true;
		}
	}
	
	void Exit()
	{
		if (_isInsideThis)
		{
			// Removed before the check below, so OnExit posts only when the last zone is left.
			_insideTriggers.Remove(this);
			_isInsideThis = false;
		
			// Unregister from the death message
			ElvaRen.Framework.MessageSystem.UnRegister<LemmyDeath>(OnLemmyDeath);
		
			if (!_isInsideAny)
			{
				OnExit.PostEvent(gameObject);
			}
		}
	}
	
	#region Serialization code
	public void Unity_Serialize() {
		// Null triggers are replaced before serialization so the writer always receives both
		// fields in order, matching Unity_Deserialize.
		if(OnEnter == null) {
			OnEnter = new FabricAudioEventTrigger(null);
		}
		OnEnter.Unity_Serialize();
		if(OnExit == null) {
			OnExit = new FabricAudioEventTrigger(null);
		}
		OnExit.Unity_Serialize();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(_reverbZone);
	}
	
	public void Unity_Deserialize() {
		if(OnEnter == null) {
			OnEnter = new FabricAudioEventTrigger(null);
		}
		OnEnter.Unity_Deserialize();
		if(OnExit == null) {
			OnExit = new FabricAudioEventTrigger(null);
		}
		OnExit.Unity_Deserialize();
		_reverbZone = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AudioReverbZone;
	}
	
	public void Unity_RemapPPtrs() {
		if(OnEnter != null) {
			OnEnter.Unity_RemapPPtrs();
		}
		if(OnExit != null) {
			OnExit.Unity_RemapPPtrs();
		}
		if(_reverbZone != null) {
			_reverbZone = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_reverbZone) as AudioReverbZone;
		}
	}
	#endregion
	
	#region Serialized Non-Shared Data
	[SerializeField] protected AudioReverbZone _reverbZone;
	#endregion
}
