/*
 * Camera pose with a view rotation and a separate gameplay rotation, taken from a Transform or
 * copied from another pose.
 */
using UnityEngine;

public struct CamControlSettings
{
    public Vector3 position;
    public Quaternion rotation;
    /// <summary>
    /// May differ from rotation when a controller smooths the view but reports its target rotation
    /// here.
    /// </summary>
    public Quaternion gameplayRotation;

    public CamControlSettings(Transform setFrom)
    {
        position = setFrom.transform.position;
        rotation = setFrom.transform.rotation;
        gameplayRotation = rotation;
    }

    public CamControlSettings(CamControlSettings setFrom)
    {
        position = setFrom.position;
        rotation = setFrom.rotation;
        gameplayRotation = setFrom.gameplayRotation;
    }
}
