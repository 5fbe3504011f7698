using System;
using UnityEngine;

/// <summary>
/// Respawn sequence of Lemmy. Only the engine's type table names it; LemmyReviveSequence is the one in use.
/// </summary>
public class LemmyRespawnSequence : MonoBehaviour
{
	public LemmyRespawnSequence()
	{
	}

	protected internal LemmyRespawnSequence(UIntPtr dummy) : base(dummy)
	{
	}
}
