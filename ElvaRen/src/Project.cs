/*
 * Serializable record pairing a Guid identifier with a name.
 */
using System;

using UnityEngine;

[System.Serializable]
public class Project
{
    public Guid ID;
    public string Name;
}
