/*
 * Sets the condition when any listed object enters this object's trigger collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnterTriggerCondition : BaseCondition 
{
	[SerializeField]
	protected List<GameObject>	triggerObjects;
	
	private void OnTriggerEnter(Collider collider)
	{
		if (triggerObjects.Contains(collider.gameObject))
		{
			SetConditionStatus(true);
		}
	}
	
}
