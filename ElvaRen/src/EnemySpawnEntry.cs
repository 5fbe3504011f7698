/*
 * Pairs an enemy type with its difficulty cost and the lowest tier it may appear in.
 */
using UnityEngine;
using ElvaRen.Tentacles2Touch;

[System.Serializable]
public class EnemySpawnEntry
{
    public EnemyType enemy;
    public int difficulty;
    [SerializeField, Tooltip("Tier Number")]
    protected int minimumTier;

    public bool IsAllowedInTier(SprintTier tier)
    {
        // Endless tiers allow every entry.
        if (tier.IsEndless)
        {
            return true;
        }
        return (this.minimumTier <= SprintTier.CurrentTier.TierNumber);
    }
}
