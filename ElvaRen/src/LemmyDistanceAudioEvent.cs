/*
 * Posts OnEnter when Lemmy comes within Distance of this object and OnExit when Lemmy leaves.
 * Update measures the distance every frame, and _isInside makes each transition fire once. While
 * inside, the component listens for LemmyDeath so a death also posts OnExit.
 */
using UnityEngine;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

public class LemmyDistanceAudioEvent : MonoBehaviour
{
	public LemmyDistanceAudioEvent()
	{
	}

	protected internal LemmyDistanceAudioEvent(System.UIntPtr dummy) : base(dummy)
	{
	}

	public FabricAudioEventTrigger OnEnter;
	public FabricAudioEventTrigger OnExit;

	public float Distance = 40;

	/// <summary>
	/// True between a posted OnEnter and its matching OnExit, which is also exactly when the
	/// LemmyDeath handler is registered.
	/// </summary>
	bool _isInside;

	void OnDisable()
	{
		// Unregisters only when a handler was registered.
		if (_isInside)
		{
			MessageSystem.UnRegister<LemmyDeath>(OnLemmyDeath);
		}
	}

	void OnLemmyDeath(LemmyDeath message)
	{
		if (_isInside)
		{
			MessageSystem.UnRegister<LemmyDeath>(OnLemmyDeath);
			OnExit.PostEvent(gameObject);
			_isInside = false;
		}
	}

	void Update()
	{
		// Squared distances avoid a square root; Distance 40 compares against 1600.
		var dist = (Lemmy.Instance.transform.position - transform.position).sqrMagnitude;
		
		if (dist <= Distance * Distance)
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
		if (!_isInside)
		{
			MessageSystem.Register<LemmyDeath>(OnLemmyDeath, gameObject);
			OnEnter.PostEvent(gameObject);
			_isInside = true;
		}
	}

	void Exit()
	{
		if (_isInside)
		{
			MessageSystem.UnRegister<LemmyDeath>(OnLemmyDeath);
			OnExit.PostEvent(gameObject);
			_isInside = false;
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(transform.position, Distance);
	}

}
