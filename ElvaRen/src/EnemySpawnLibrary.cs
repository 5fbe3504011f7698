/*
 * Asset holding the list of enemy entries that spawners choose from.
 */
using UnityEngine;

[System.Serializable]
public class EnemySpawnLibrary : ScriptableObject
{
    public EnemySpawnEntry[] enemies;
}
