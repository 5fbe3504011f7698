using UnityEngine;
using System.Collections.Generic;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

public class AfterLemmyRespawnCondition : BaseCondition 
{
	public List<CheckPoint>	checkPoints;

	protected override void Start()
	{
		// Registered with gameObject as owner and unregistered in OnDestroy so no handler outlives
		// this object.
		MessageSystem.Register<LemmySpawned>(LemmySpawned, gameObject);
	}
	
	protected override void OnDestroy()
	{
		MessageSystem.UnRegister<LemmySpawned>(LemmySpawned);
		base.OnDestroy();
	}
	
	private void LemmySpawned(LemmySpawned message)
	{
		Reset();
		
		// An empty list fires on every spawn; with checkpoints listed, the condition is reset and
		// stays false here.
		if (checkPoints.Count == 0) // If nothing has been set meaning we activate this no matter what checkpoint quit
		{
			SetConditionStatus(true);
			return;
		}
	}
}
