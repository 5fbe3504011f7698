/*
 * Serializable pairing of a prefab with a float difficulty cost.
 */
using UnityEngine;

[System.Serializable]
public class PrefabSpawnerEntry
{
    public GameObject prefab;
    public float difficulty;
}
