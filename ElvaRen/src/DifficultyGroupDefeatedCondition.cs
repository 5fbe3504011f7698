/*
 * Sets the condition when the DifficultyGroup on the same object reports defeat, checked every
 * update.
 */
using UnityEngine;

[RequireComponent(typeof(DifficultyGroup))]
public class DifficultyGroupDefeatedCondition : BaseCondition
{
	private DifficultyGroup difGroup;

	void Awake()
	{
		difGroup = GetComponent<DifficultyGroup>();
	}

	protected override void UpdateCondition(float deltaTime)
	{
		if (difGroup.IsDefeated())
		{
			SetConditionStatus(true);
		}
	}
}
