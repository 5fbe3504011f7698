/*
 * Counts child enemies found at Start that are destroyed, or also inactive when
 * destroyedORDisabled is set, and sets the condition once enough are counted.
 */
using UnityEngine;

public class ChildEnemiesDestroyedCondition : BaseCondition
{
	private BaseEnemy[]	enemies;
	public bool				destroyedORDisabled;
	public int				howMany = -1;
	
	protected override void Start()
	{
		base.Start();
		enemies = base.GetComponentsInChildren<BaseEnemy>();
	}
	
	protected override void UpdateCondition(float deltaTime)
	{
		int alreadyDestroyed = 0;
		for (int i = 0; i < enemies.Length; i++)
		{
			if (enemies[i] == null || enemies[i] != null && destroyedORDisabled && enemies[i].gameObject.activeSelf == false)
			{
				alreadyDestroyed++;
			}
		}
		// -1 requires all of them; with 4 enemies and howMany 2, two destroyed entries are enough.
		if (howMany == -1)
		{
			if (alreadyDestroyed == enemies.Length)
			{
				SetConditionStatus(true);
			}
		}
		else if (alreadyDestroyed >= howMany)
		{
			SetConditionStatus(true);
		}
	}
}
