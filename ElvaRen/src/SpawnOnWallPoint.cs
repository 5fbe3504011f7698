/*
 * Component holding a single public spawnTime value and no behaviour.
 */
using UnityEngine;

public class SpawnOnWallPoint : MonoBehaviour
{
    public float spawnTime;
}
