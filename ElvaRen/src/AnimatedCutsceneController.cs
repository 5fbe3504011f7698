/*
 * Plays a cutscene by scrubbing animations, cameras and subtitles against one clock, while the
 * game's time scale is held at zero. PlayCutscene adds the zero time scale override, computes
 * totalDuration and each animation's endTime, and listens for any input to open the skip button.
 * Each Update advances animationPlayTime and calls SetAnimationTime, which places the animations
 * back to back, enables the cameras whose baked windows cover the time and picks the subtitle. At
 * totalDuration it sends Ended and resets the animations. Once the clock passes totalDuration plus
 * removePauseTimeOffset, ResumeTime removes the override. SetAnimationTime drives bakedCameras,
 * which BakeCameraTimingFromCurve fills.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ElvaRen.Messages.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.CutsceneMessages;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;

public class AnimatedCutsceneController : MonoBehaviour
{
    public AnimationCurve activeCameraCurve;
    public CutsceneCamera[] cameras;
    /// <summary>
    /// Per-window copies of the entries in cameras, one per key of activeCameraCurve.
    /// </summary>
    public CutsceneCamera[] bakedCameras; // computed at runtime to control cameras
    public int activeCamera;
    public CutsceneAnimation[] animations;

    private bool isPlaying;
    private bool waitingForResume;
    public float animationPlayTime;
    public float totalDuration; // in seconds

    public FabricAudioEventTrigger fastForwardStarted;
    public FabricAudioEventTrigger fastForwardEnded;
    public FabricAudioEventTrigger skipEvent;

    public float fastForwardSpeed = 10f;

    /// <summary>
    /// Extra seconds after totalDuration before gameplay time resumes; the skip button also closes
    /// then.
    /// </summary>
    public float removePauseTimeOffset;
    private bool removedStopTimeMod;

    public CutsceneSubtitle[] Subtitles;
    public UILabel SubtitlesLable;
    public AnimatedPanel SkipButton;

    void Awake()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].associatedCamera.enabled = false;
        }
    }

    void Start()
    {
        MessageSystem.Send(new CutsceneMessages.Loaded(this));
    }

    void Update()
    {
        UpdateCutscene();
    }

    void UpdateCutscene()
    {
        if (!isPlaying && !waitingForResume)
            return;

        // Ending and resuming time are separate steps: the cutscene ends at totalDuration, but
        // gameplay resumes only once the clock reaches totalDuration plus removePauseTimeOffset.
        if (isPlaying && animationPlayTime >= totalDuration)
        {
            MessageSystem.Send(new CutsceneMessages.Ended(this));
            isPlaying = false;
            // If the resume threshold was already passed while playing, for example with a
            // negative removePauseTimeOffset, time is already resumed and there is nothing to wait
            // for.
            waitingForResume = !removedStopTimeMod;
            for (int i = 0; i < animations.Length; i++)
            {
                animations[i].Reset();
            }
        }

        if (!removedStopTimeMod && animationPlayTime >= totalDuration + removePauseTimeOffset)
        {
            ResumeTime();
            SkipButton.Close();
        }

        // Once ended, the clock keeps advancing only until time has resumed.
        if (!isPlaying && !waitingForResume)
            return;

        // The clock cannot use scaled time, since PlayCutscene overrides the time scale to zero.
        animationPlayTime += TimeUtils.deltaTimeIgnoreTimescalePauseOnTimeStop;

        if (isPlaying)
            SetAnimationTime(animationPlayTime);
    }

    void ResumeTime()
    {
        MessageSystem.Send(new CutsceneMessages.TimeResumed());
        TimeUtils.RemoveTimeScaleMod("CutscenePlaying");
        MessageSystem.UnRegister<AnyInput>(OnAnyInput);
        removedStopTimeMod = true;
        waitingForResume = false;
    }

    void OnDestroy()
    {
        // Destroyed on Ended before time has resumed (CampaignFlow does so): resume now, or the
        // zero time scale stays.
        if (waitingForResume)
            ResumeTime();
    }

    /// <summary>
    /// Finds the animation whose window contains the clock, using the cumulative endTime values set
    /// by UpdateTotalDuration. Example: durations 2 and 3 with offsets 0 and 1 give end times 2 and
    /// 6. At time 3, the first entry fails 3 &lt; 2, the running start becomes 2, and the second
    /// entry matches. It returns null past the last end time or when there are no animations.
    /// </summary>
    CutsceneAnimation GetCurrentAnimation()
    {
        float animationTimes = 0f;
        for (int i = 0; i < animations.Length; i++)
        {
            if (animationPlayTime >= animationTimes && animationPlayTime < animations[i].endTime)
                return animations[i];

            animationTimes += animations[i].animation.Duration + animations[i].startOffset;
        }

        return null;
    }

    public void SkipToEnd()
    {

        // Jumping to the resume threshold lets the next Update release the time scale mod and
        // close the button.
        if (animationPlayTime < totalDuration + removePauseTimeOffset)
        {
            // isPlaying is still true, so the next Update also sends Ended and resets the
            // animations before resuming time.
            animationPlayTime = totalDuration + removePauseTimeOffset;
            SetAnimationTime(animationPlayTime);
        }

        skipEvent.PostEvent();
        MessageSystem.UnRegister<AnyInput>(OnAnyInput);
        MessageSystem.Send(new IntroSkip());
        SkipButton.CloseImmidiate();
    }

    void OnAnyInput(AnyInput message)
    {
        SkipButton.Open();
    }

    /// <summary>
    /// Builds one timed camera per curve key. The key's value is rounded and clamped to a valid
    /// index of cameras. Its window runs until the next key, and the last window runs forever.
    /// Example: keys (0, 0.4) and (5, 1.6) with two cameras give camera 0 for 0 to 5 seconds, then
    /// camera 1 (2 clamped to 1) from 5 onward.
    /// </summary>
    public void BakeCameraTimingFromCurve()
    {
        List<CutsceneCamera> result = new List<CutsceneCamera>();
        for (int i = 0; i < activeCameraCurve.keys.Length; i++)
        {
            CutsceneCamera blueprint = cameras[Mathf.Clamp(Mathf.RoundToInt(activeCameraCurve.keys[i].value), 0, cameras.Length - 1)];

            float startTime = activeCameraCurve.keys[i].time;
            float duration = float.PositiveInfinity;
            if (i + 1 < activeCameraCurve.keys.Length)
            {
                duration = activeCameraCurve.keys[i + 1].time - startTime;
            }

            CutsceneCamera cam = new CutsceneCamera(blueprint, startTime, duration);

            result.Add(cam);
        }

        bakedCameras = result.ToArray();
    }

    public void SetAnimationTime(float globalTime)
    {
        activeCamera = Mathf.RoundToInt(activeCameraCurve.Evaluate(globalTime));
        // Every camera is switched off first. Only baked entries whose window covers globalTime
        // turn one back on, so with no covering entry no cutscene camera stays enabled.
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].associatedCamera.enabled = false;
        }

        for (int i = 0; i < bakedCameras.Length; i++)
        {
            bakedCameras[i].SetGlobalTime(globalTime);
        }

        float animationTimes = 0f;
        for (int i = 0; i < animations.Length; i++)
        {
            // Each animation gets the time relative to the sum of all earlier durations and
            // offsets. Example: with durations 2 and 3 and offsets 0 and 1, time 4 gives the first
            // animation 4 and the second 2, which it plays at 1 after its own offset.
            float time = Mathf.Clamp(globalTime - animationTimes, float.MinValue, float.MaxValue);
            animations[i].SetTime(time);

            animationTimes += animations[i].animation.Duration + animations[i].startOffset;
        }

        // The label is cleared when no subtitle covers the time. When subtitles overlap, the first
        // one in array order wins.
        SubtitlesLable.text = string.Empty;
        for (int i = 0; i < Subtitles.Length; i++)
        {
            if (globalTime >= Subtitles[i].StartTime && globalTime < Subtitles[i].EndTime)
            {
                SubtitlesLable.text = Subtitles[i].Subtitle.Text;
                break;
            }
        }
    }

    /// <summary>
    /// Holds time stopped until the loading screen's TransitionOut message arrives, then starts the
    /// cutscene. The stop and the listener are removed before PlayCutscene adds its own override.
    /// </summary>
    public void PlayCutsceneLoadingTransitionOut()
    {
        TimeUtils.AddStopTime("CutsceneWaitingForLoadingTransitionOut");
        MessageSystem.Register<TransitionOut>(OnLoadingTransitionOutPlayCutscene, gameObject);
    }

    void OnLoadingTransitionOutPlayCutscene(TransitionOut message)
    {
        TimeUtils.RemoveStopTime("CutsceneWaitingForLoadingTransitionOut");
        MessageSystem.UnRegister<TransitionOut>(OnLoadingTransitionOutPlayCutscene);
        PlayCutscene();
    }

    /// <summary>
    /// Rewinds to time zero and poses everything there, without touching the time scale override or
    /// input registration.
    /// </summary>
    public void Reset()
    {
        removedStopTimeMod = false;
        waitingForResume = false;
        animationPlayTime = 0f;
        isPlaying = false;
        SetAnimationTime(0f);
    }

    public void PlayCutscene()
    {
        TimeUtils.AddTimeScaleMod("CutscenePlaying", 0f, TimeScaleMod.ApplyMode.Override);
        UpdateTotalDuration();

        removedStopTimeMod = false;
        waitingForResume = false;

        animationPlayTime = 0f;
        isPlaying = true;

        gameObject.SetActive(true);
        SkipButton.CloseImmidiate();
        MessageSystem.Register<AnyInput>(OnAnyInput, gameObject);

        MessageSystem.Send(new IntroShown());
    }

    /// <summary>
    /// Accumulates duration plus startOffset per animation, so each endTime is the cumulative end
    /// on the cutscene timeline. It skips null entries.
    /// </summary>
    public void UpdateTotalDuration()
    {
        float animationTimes = 0f;
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i] == null)
                continue;

            animationTimes += animations[i].animation.Duration + animations[i].startOffset;
            animations[i].endTime = animationTimes;
        }

        totalDuration = animationTimes;
    }
}
