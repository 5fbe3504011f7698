/*
 * Forwards enemy-specific damage to the BaseEnemy on this object as an eye explosion; general
 * damage is ignored.
 */
using UnityEngine;

public class EnemyVulnurability : MonoBehaviour
{
    public BaseEnemy enemy;

    private void Start()
    {
        this.enemy = base.transform.GetComponent<BaseEnemy>();
    }

    private void TakeDamage(EnemyDamageData damageData)
    {
        this.enemy.ExplodeEyes(damageData);
    }

    private void TakeDamage(DamageData damageData)
    {
    }
}
