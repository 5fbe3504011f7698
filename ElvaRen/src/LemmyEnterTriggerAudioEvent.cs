/*
 * Posts OnEnter and OnExit audio events when TriggeredByLemmyEnter and TriggeredByLemmyExit are
 * called. _isInside turns repeated calls into no-ops. While inside, a LemmyDeath message posts
 * OnExit just as a trigger exit would.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Messages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

public class LemmyEnterTriggerAudioEvent : MonoBehaviour
{
	public LemmyEnterTriggerAudioEvent()
	{
	}

	protected internal LemmyEnterTriggerAudioEvent(System.UIntPtr dummy) : base(dummy)
	{
	}

	public FabricAudioEventTrigger OnEnter;
	public FabricAudioEventTrigger OnExit;
	
	bool _isInside;

	void OnDisable()
	{
		if (_isInside)
		{
			MessageSystem.UnRegister<LemmyDeath>(OnLemmyDeath);
		}
	}

	/// <summary>
	/// Treats Lemmy's death as leaving the trigger, so the exit sound still plays.
	/// </summary>
	void OnLemmyDeath(LemmyDeath message)
	{
		if (_isInside)
		{
			MessageSystem.UnRegister<LemmyDeath>(OnLemmyDeath);
			OnExit.PostEvent(gameObject);
			_isInside = false;
		}
	}

	void TriggeredByLemmyEnter(Collider collider)
	{
		// A second enter without an exit does nothing, so the handler is never registered twice.
		if (!_isInside)
		{
			MessageSystem.Register<LemmyDeath>(OnLemmyDeath, gameObject);
			OnEnter.PostEvent(gameObject);
			_isInside = true;
		}
	}
	
	void TriggeredByLemmyExit(Collider collider)
	{
		if (_isInside)
		{
			MessageSystem.UnRegister<LemmyDeath>(OnLemmyDeath);
			OnExit.PostEvent(gameObject);
			_isInside = false;
		}
	}
}
