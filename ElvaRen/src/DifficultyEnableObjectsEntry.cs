/*
 * Serializable entry holding a difficulty range and a list of scene objects.
 */
using UnityEngine;

[System.Serializable]
public class DifficultyEnableObjectsEntry
{
    public float minDifficulty;
    public float maxDifficulty;
    public GameObject[] gameObjects;
}
