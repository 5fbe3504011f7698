/*
 * Holds a camera with an optional scrubbing animation. Baked copies add a window from startTime
 * lasting duration. SetGlobalTime converts cutscene time to window time and, inside the window
 * after startOffset, scrubs the animation and enables the camera. It never disables it.
 */
using UnityEngine;

[System.Serializable]
public class CutsceneCamera
{ 
    public string name;
    public Camera associatedCamera;
    public ScrubbingAnimation animation;
    public float startOffset;

    public float startTime;
    public float duration;

    public CutsceneCamera()
    {

    }

    public CutsceneCamera(CutsceneCamera blueprint, float startTime, float duration)
    {
        associatedCamera = blueprint.associatedCamera;
        // Names the copy by its start time, for example 5 gives "005.00 - " plus the blueprint's
        // name.
        name = startTime.ToString("000.00") + " - " + blueprint.name;
        animation = blueprint.animation;
        startOffset = blueprint.startOffset;

        this.startTime = startTime;
        this.duration = duration;
    }

    public void SetGlobalTime(float globalTime)
    {
        float time = globalTime - startTime;
        if (time >= startOffset && time < duration)
        {
            if (animation != null)
                animation.SetTime(time - startOffset);

            associatedCamera.enabled = true;           
        }
    }
}
