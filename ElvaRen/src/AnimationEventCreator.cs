/*
 * Adds AnimationEvents to clips at run time: Start turns each non-null entry into an event on the
 * clip named clipName of the attached Animation, and the static helpers build an event from a
 * name, a typed value and a time or frame.
 */
using System;
using UnityEngine;

/// <summary>
/// Add animation events to the animation clip in run-time
/// </summary>
[RequireComponent( typeof(Animation) )]
public class AnimationEventCreator : MonoBehaviour
{
    public string clipName;
    public AnimationEventEntry[] animationEvents;

    void Start()
    {
        for (int i = 0; i < animationEvents.Length; i++)
        {
            if (animationEvents[i] != null)
                AddAnimationEvent(animationEvents[i]);
        }
    }

    AnimationEvent AddAnimationEvent(AnimationEventEntry eventEntry)
    {
        // The clip is looked up by clipName on each call, so every entry goes to the same clip.
        AnimationClip clip = animation.GetClip(clipName);
        return AddAnimationEvent(eventEntry.eventName, eventEntry.eventStringParameter, clip, eventEntry.time, SendMessageOptions.RequireReceiver);
    }

    public static AnimationEvent AddAnimationEventOnFrame(string eventName, object valueObject, AnimationClip clip, int frame, SendMessageOptions sendMessageOptions)
    {
        // An int divided by a float gives float division, so frame 30 at 60 fps becomes 0.5
        // seconds.
        float time = frame / clip.frameRate;
        return AddAnimationEvent(eventName, valueObject, clip, time, sendMessageOptions);
    }

    public static AnimationEvent AddAnimationEvent(string eventName, object valueObject, AnimationClip clip, float time, SendMessageOptions sendMessageOptions)
    {
        AnimationEvent ev = new AnimationEvent();
        ev.functionName = eventName;
        ev.time = time;

        // Only the first matching type sets a parameter; a null or any other type leaves all
        // parameters at their defaults.
        if (valueObject is string)
            ev.stringParameter = (string)valueObject;
        else if (valueObject is float)
            ev.floatParameter = (float)valueObject;
        else if (valueObject is int)
            ev.intParameter = (int)valueObject;
        else if (valueObject is UnityEngine.Object)
            ev.objectReferenceParameter = (UnityEngine.Object)valueObject;

        ev.messageOptions = sendMessageOptions;

        clip.AddEvent(ev);
        return ev;
    }

}
