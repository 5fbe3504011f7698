/*
 * Gives the object random whole-degree Euler angles, 0 to 358 on each axis, once at start.
 */
using System;
using UnityEngine;

public class RndRotationOnStart : MonoBehaviour
{
    void Start()
    {
        Vector3 rndRot = new Vector3(UnityEngine.Random.Range(0, 359), UnityEngine.Random.Range(0, 359), UnityEngine.Random.Range(0, 359));
        transform.eulerAngles = rndRot;
    }    
}
