/*
 * Represents one clip on the cutscene timeline. SetTime takes time relative to this clip's window.
 * It posts the start and end audio events once each, when the time crosses startOffset and
 * startOffset plus the clip duration, comparing against the previous call's time. From startOffset
 * on, it scrubs the animation.
 */
using System;
using UnityEngine;

[Serializable]
public class CutsceneAnimation {
    public string name;
    public ScrubbingAnimation animation;

    public float startOffset;

    float AnimationEndTime
    {
        get
        {
            return animation.Duration;
        }
    }

    [HideInInspector]
    public float endTime;

    public FabricAudioEventTrigger clipStartAudioEvent;
    public FabricAudioEventTrigger clipEndAudioEvent;

    /// <summary>
    /// Starts at -1 so a first call at time 0 with a startOffset of 0 still counts as crossing the
    /// start.
    /// </summary>
    private float lastSetTime = -1f;

    public void Reset()
    {
        SetTime(0f);
        // Set after SetTime so the next play fires the start event again.
        lastSetTime = -1f;
    }

    public void SetTime(float time)
    {
        if (lastSetTime < startOffset && time >= startOffset)
        {
            clipStartAudioEvent.PostEvent();
        }

        // The end threshold is the clip duration shifted by startOffset, in this clip's window
        // time.
        if (lastSetTime < startOffset + animation.Duration && time >= startOffset + animation.Duration)
        {   
            clipEndAudioEvent.PostEvent();
        }

        if (time >= startOffset)
            animation.SetTime(time - startOffset);

        lastSetTime = time;
    }
}
