using System;
using UnityEngine;


[Serializable]
public class FabricAnimationEventEntry
{
    public AnimationClip clip;
    /// <summary>
    /// Fire point as a percentage of the clip, not seconds.
    /// </summary>
    [Range(0f, 100f)]
    public float eventTime;
    public FabricAudioEventTrigger audioEvent;

	[HideInInspector] public float lastPlayback;
	public float playbackInterval = .2f;
}
