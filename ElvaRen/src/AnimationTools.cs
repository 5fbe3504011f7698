/*
 * At start, sets the default clip's start time (random or a fixed offset) and speed, and does
 * nothing if the object has no Animation.
 */
using System;
using UnityEngine;


public class AnimationTools : MonoBehaviour
{
    #region Public fields

    public bool startAnimationAtRandomFrame = false;
    public bool startAnimationWithOffset = false;
    public float animationOffsetInSecs = 0f;
    public float animationSpeed = 1f;

    #endregion

    void Start()
    {
        Animation anim = gameObject.animation;
        if (anim == null)
        {
            return;
        }
        AnimationState state = anim[anim.clip.name];
        if(startAnimationAtRandomFrame)
        {
            state.time = UnityEngine.Random.Range(0f, state.length);
        }
        if (startAnimationWithOffset)
        {
            // Checked after the random start, so a fixed offset wins when both flags are set.
            state.time = animationOffsetInSecs;
        }
        state.speed = animationSpeed;
    }
}
