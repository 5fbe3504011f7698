/*
 * Marks a spawn point whose enemy is chosen by difficulty and created later. ApplyDifficulty
 * destroys any live instance and stores the strongest affordable enemy allowed in the current tier
 * as pending; Spawn then instantiates it under this transform and clears the pending entry.
 * IsDefeated holds only when no instance is alive and nothing is pending, and the min and max
 * getters report the library's difficulty range.
 */
using System;
using UnityEngine;
using ElvaRen.Tentacles2Touch;

public class DifficultyPrefabSpawner : UnityEngine.MonoBehaviour
{
    public PrefabSpawnerEntry[] spawnLibrary;
    public EnemySpawnLibrary enemySpawnLibrary;
    private EnemySpawnEntry enemyToSpawn;
    private GameObject currentInstance;

    protected void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(base.transform.position, 2f);
    }

    /// <summary>
    /// Returns the highest entry difficulty, or -1 for an empty library; without an enemy library
    /// it reads spawnLibrary, truncating its float difficulties.
    /// </summary>
    public int GetMaxDifficulty()
    {
        int num = -1;
        if (this.enemySpawnLibrary != null)
        {
            for (int i = 0; i < this.enemySpawnLibrary.enemies.Length; i++)
            {
                if ((num == -1) || (this.enemySpawnLibrary.enemies[i].difficulty > num))
                {
                    num = this.enemySpawnLibrary.enemies[i].difficulty;
                }
            }
            return num;
        }
        num = -1;
        for (int j = 0; j < this.spawnLibrary.Length; j++)
        {
            if ((num == -1) || (this.spawnLibrary[j].difficulty > num))
            {
                num = (int) this.spawnLibrary[j].difficulty;
            }
        }
        return num;
    }

    public bool IsDefeated()
    {
        // A destroyed instance compares as false under Unity's object equality, so killed enemies
        // count as gone.
        return (!this.currentInstance && (this.enemyToSpawn == null));
    }

    /// <summary>
    /// Mirror of GetMaxDifficulty for the lowest difficulty, with the same -1 for an empty library.
    /// </summary>
    public int GetMinDifficulty()
    {
        int num = -1;
        if (this.enemySpawnLibrary != null)
        {
            for (int i = 0; i < this.enemySpawnLibrary.enemies.Length; i++)
            {
                if ((num == -1) || (this.enemySpawnLibrary.enemies[i].difficulty < num))
                {
                    num = this.enemySpawnLibrary.enemies[i].difficulty;
                }
            }
            return num;
        }
        num = -1;
        for (int j = 0; j < this.spawnLibrary.Length; j++)
        {
            if ((num == -1) || (this.spawnLibrary[j].difficulty < num))
            {
                num = (int) this.spawnLibrary[j].difficulty;
            }
        }
        return num;
    }

    public int ApplyDifficulty(int difficultyBudget, int groupDifficulty)
    {
        if (this.currentInstance)
        {
            UnityEngine.Object.Destroy(this.currentInstance);
        }
        if (this.enemySpawnLibrary != null)
        {
            EnemySpawnEntry entry = null;
            for (int i = 0; i < this.enemySpawnLibrary.enemies.Length; i++)
            {
                // Strict greater-than keeps the first of equally priced entries.
                if (((this.enemySpawnLibrary.enemies[i].difficulty <= difficultyBudget) && this.enemySpawnLibrary.enemies[i].IsAllowedInTier(SprintTier.CurrentTier)) && ((entry == null) || (this.enemySpawnLibrary.enemies[i].difficulty > entry.difficulty)))
                {
                    entry = this.enemySpawnLibrary.enemies[i];
                }
            }
            int num2 = -1;
            // When nothing fits, any earlier pending enemy stays in place and -1 tells the caller
            // no cost was taken.
            if (entry != null)
            {
                this.enemyToSpawn = entry;
                num2 = entry.difficulty;
            }
            return num2;
        }
        UnityEngine.Debug.LogError("NOT IMPLEMENTED, CONTACT ALEX");
        return -1;
    }

    public bool Spawn()
    {
        if (this.enemyToSpawn != null)
        {
            // The new enemy is parented to this spawner so it moves with its transform.
            BaseEnemy enemy = UnityEngine.Object.Instantiate(this.enemyToSpawn.enemy.enemyPrefab, base.transform.position, base.transform.rotation) as BaseEnemy;
            this.currentInstance = enemy.gameObject;
            this.currentInstance.transform.parent = base.transform;
            this.enemyToSpawn = null;
            return true;
        }
        return false;
    }

    public int GetEyeCount()
    {
        if (this.enemyToSpawn != null)
        {
            // Counts eyes on the pending prefab, inactive ones included; after Spawn clears the
            // entry this returns 0.
            return this.enemyToSpawn.enemy.enemyPrefab.GetComponentsInChildren<EnemyEye>(true).Length;
        }
        return 0;
    }
}
