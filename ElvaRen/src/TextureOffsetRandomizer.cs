/*
 * At start, picks a random whole tile for the main texture offset; with tiling 0.5, each axis gets
 * 0 or 0.5.
 */
using System;
using UnityEngine;

public class TextureOffsetRandomizer : MonoBehaviour
{
    public float horizontalTiling = 0.5f;
    public float verticalTiling = 0.5f;

    private void Start()
    {
        renderer.material.mainTextureOffset = new Vector2(UnityEngine.Random.Range(0, (int)(1 / horizontalTiling))*horizontalTiling, UnityEngine.Random.Range(0, (int)(1 / verticalTiling))*verticalTiling);
    }
}
