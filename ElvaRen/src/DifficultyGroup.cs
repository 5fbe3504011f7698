/*
 * Spends an integer difficulty budget across the DifficultyPrefabSpawner children of this object,
 * then spawns and tracks them as one group. ApplyDifficulty checks the value against the window,
 * shuffles the spawners with the shared Random and lets each buy an enemy within a random share,
 * deducting its cost; spawners still unassigned then get whatever remains. Spawn, IsDefeated and
 * GetEyeCount use the list cached in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DifficultyGroup : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Cached child spawners; filled in Awake and refilled by ApplyDifficulty if still unset.
    /// </summary>
    private DifficultyPrefabSpawner[] connectedEntities;
    public float difficultyWindowMin;
    public float difficultyWindowMax = float.PositiveInfinity;
    readonly private System.Collections.Generic.List<DifficultyPrefabSpawner> entities = new System.Collections.Generic.List<DifficultyPrefabSpawner>();

    private void Awake()
    {
        this.connectedEntities = base.GetComponentsInChildren<DifficultyPrefabSpawner>();
    }

    public bool IsDefeated()
    {
        for (int i = 0; i < this.connectedEntities.Length; i++)
        {
            if (!this.connectedEntities[i].IsDefeated())
            {
                return false;
            }
        }
        return true;
    }

    public void ApplyDifficulty(Difficulty sectionDifficulty)
    {
        int value = sectionDifficulty.Value;
        if (((float) value) < this.difficultyWindowMin)
        {
            return;
        }
        if (((float) value) > this.difficultyWindowMax)
        {
            return;
        }
        int num2 = value;
        if (this.connectedEntities == null)
        {
            this.connectedEntities = base.GetComponentsInChildren<DifficultyPrefabSpawner>();
        }
        this.entities.Clear();
        this.entities.AddRange(this.connectedEntities);
        // Rounds continue while budget remains and the check passes; a round in which no spawner
        // accepts a pick ends the loop.
        while ((num2 > 0) && this.CanEntitiesHandleDifficultyBudget(this.entities, (float) num2))
        {
            MathUtils.FisherYatesShuffle<DifficultyPrefabSpawner>(this.entities, sectionDifficulty.Random);
            bool flag = false;
            for (int i = 0; i < this.entities.Count; i++)
            {
                int minDifficulty = this.entities[i].GetMinDifficulty();
                int maxDifficulty = this.entities[i].GetMaxDifficulty();
                if ((minDifficulty > maxDifficulty) || (minDifficulty <= 0))
                {
                    UnityEngine.Debug.LogWarning("DifficultyPrefabSpawner was empty ", this.entities[i]);
                }
                else
                {
                    // Example: with budget 10 and a spawner spanning 2 to 4, Next(2, 8) yields 2
                    // to 7, say 5; if the spawner settles on a cost-4 enemy, the budget drops to 6
                    // and the spawner leaves the list.
                    int playerPreference = Math.Min(sectionDifficulty.Random.Next(minDifficulty, maxDifficulty * 2), num2);
                    int num6 = this.entities[i].ApplyDifficulty(playerPreference, value);
                    if (num6 != -1)
                    {
                        flag = true;
                        num2 -= num6;
                        this.entities.Remove(this.entities[i]);
                    }
                }
            }
            if (!flag)
            {
                break;
            }
        }
        for (int j = 0; j < this.entities.Count; j++)
        {
            // Leftovers get the whole remaining budget; a -1 result makes num2 + 1, which the
            // clamp caps back to num2, so failures cost nothing.
            int num7 = this.entities[j].ApplyDifficulty(num2, value);
            num2 = Mathf.Clamp(num2 - num7, 0, num2);
        }
        this.entities.Clear();
    }

    public bool Spawn()
    {
        for (int i = 0; i < this.connectedEntities.Length; i++)
        {
            if (this.connectedEntities[i].Spawn())
            {
                return true;
            }
        }
        return false;
    }

    public int GetEyeCount()
    {
        int num = 0;
        for (int i = 0; i < this.connectedEntities.Length; i++)
        {
            num += this.connectedEntities[i].GetEyeCount();
        }
        return num;
    }

    /// <summary>
    /// True when the budget is below the summed maxima and above the smallest minimum, which starts
    /// at zero so it never rises above zero.
    /// </summary>
    private bool CanEntitiesHandleDifficultyBudget(List<DifficultyPrefabSpawner> entities, float difficultyBudget)
    {
        float num = 0f;
        float num2 = 0f;
        for (int i = 0; i < entities.Count; i++)
        {
            num += entities[i].GetMaxDifficulty();
            num2 = Mathf.Min((float) entities[i].GetMinDifficulty(), num2);
        }
        return ((difficultyBudget < num) && (difficultyBudget > num2));
    }
}

public struct Difficulty
{
    public readonly System.Random Random;
    public readonly int Value;

    public Difficulty(System.Random random, int value)
    {
        this.Random = random;
        this.Value = value;
    }
}
