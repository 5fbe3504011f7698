/*
 * Keeps the game's time scale as the combination of named time-scale modifiers and named time
 * stoppers, and also tracks frame rate and unscaled elapsed time. Callers register modifiers
 * through the static Add, Modify and Remove methods and stoppers through AddStopTime and
 * RemoveStopTime, and these all act on the one Instance and its parallel mods and modNames lists.
 * Each LateUpdate advances every modifier's real-time clock, drops expired modifiers and folds the
 * rest into one scale. SetTimeScaleWithFixedFramerate writes that scale to Time.timeScale and
 * scales Time.fixedDeltaTime with it. While any stopper exists, the mod pass sets the scale to 0
 * whatever the modifiers say. The static Invoke methods resolve the instance and arguments from a
 * handle and a pointer to argument slots, call the matching member, and return -1 or a handle to
 * the result.
 */
using System.Collections.Generic;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;
using System.Collections;
using UnityEngine;

public class TimeUtils : MonoSingleton<TimeUtils>
{
    /// <summary>
    /// Static, and recomputed each Update as the reciprocal of the mean of the last ten frame
    /// times, so it reads 0 until the first Update runs.
    /// </summary>
    public static float fps = 0; // Current frame rate
    /// <summary>
    /// Scaled seconds since the last level load, summed from Time.deltaTime in LateUpdate and
    /// zeroed by OnLevelWasLoaded.
    /// </summary>
    private float _timeSinceLevelLoad;
    /// <summary>
    /// Unscaled seconds since the last level load, summed in Update from the clamped
    /// deltaTimeIgnoreTimescale, so one long hitch adds at most Time.maximumDeltaTime.
    /// </summary>
    private float _realTimeSinceLevelLoad;
    
    /// <summary>
    /// The fixed time step at time scale 1, where -1 means it has not been captured yet. Initialize
    /// divides the current fixedDeltaTime by the current timeScale, so 0.02 captured at scale 0.5
    /// stores 0.04, and setting scale 0.5 later gives back 0.02.
    /// </summary>
    private float _initialFixedDeltaTime = -1;

    /// <summary>
    /// Per-frame cache for realDeltaTime, holding the frame and realtime of the last computation
    /// and its result; it is static, so every read within one frame returns the same value.
    /// </summary>
    private static int lastFrameCalled;
    private static float lastTimeSinceStartup;
    private static float currentDeltaTime;

    /// <summary>
    /// Parallel lists: modNames[i] is always the name of mods[i], and every add, remove and clear
    /// in this class changes both at the same index. mods holds structs, so an entry must be copied
    /// out, changed and written back.
    /// </summary>
    private List<TimeScaleMod> mods = new List<TimeScaleMod>();
    private List<string> modNames = new List<string>();
    /// <summary>
    /// Names of active time stoppers. A name may appear more than once, and time counts as stopped
    /// while this list is not empty.
    /// </summary>
    private List<string> timeStoppers = new List<string>();
    /// <summary>
    /// Rolling window of up to ten realDeltaTime samples, used to compute fps.
    /// </summary>
    private List<float> frameTimes = new List<float>();

    public TimeUtils()
    {
    }

    #region setup and cleanup

    /// <summary>
    /// Runs the base singleton Awake first, then passes the GameObject to OrganizeSceneHierachy and
    /// captures the baseline fixed step through Initialize.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);

        Initialize();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Puts Time.fixedDeltaTime back to the captured scale-1 value if one was captured;
        // Time.timeScale is left as it is.
        if (_initialFixedDeltaTime != -1)
            Time.fixedDeltaTime = _initialFixedDeltaTime;
    }

    #endregion setup and cleanup

    #region public static methods

    /// <summary>
    /// Gets a value indicating whether this <see cref="TimeUtils"/> is time stopped.
    /// </summary>
    /// <value><c>true</c> if time stopped; otherwise, <c>false</c>.</value>
    public static bool IsTimeStopped
    {
        // Resolves through Instance, so reading it touches the singleton.
        get { return Instance.timeStoppers.Count > 0; }
    }

    #endregion public static methods

    #region private methods

    private void Initialize()
    {
        // Only the first call captures the value; once the -1 marker is replaced, later calls do
        // nothing.
        if (_initialFixedDeltaTime == -1)
            _initialFixedDeltaTime = Time.fixedDeltaTime / Time.timeScale;
    }
    
    private void Update()
    {
        // Reading realDeltaTime here also refreshes its static cache for the rest of this frame.
        var frameTime = realDeltaTime;
        frameTimes.Add(frameTime);
        // Keeps the window at ten samples by dropping the oldest one.
        if (frameTimes.Count > 10)
        {
            frameTimes.RemoveAt(0);
        }
        // For example, ten samples averaging 0.02 s give 50 fps.
        fps = 1 / MathUtils.Average(frameTimes);

        _realTimeSinceLevelLoad += deltaTimeIgnoreTimescale;

        // This only logs; nothing is clamped or corrected here.
        if ( Time.deltaTime > Time.maximumDeltaTime ) Debug.LogWarning( "Update.  Deltatime is larger than maximumDeltaTime. WEIRD!!" );
    }
    
    /// <summary>
    /// LateUpdate is called every frame, if the Behaviour is enabled.
    /// </summary>
    private void LateUpdate()
    {
        // Uses the scaled Time.deltaTime, so this total stops growing while the time scale is 0.
        _timeSinceLevelLoad += Time.deltaTime;

        // We need to set a mod on the first frame.
        if (Time.frameCount < 2)
        {
            // On frames 0 and 1 the mods are applied from a coroutine after the frame ends rather
            // than here; later frames apply them directly, after every Update has run.
            StartCoroutine(UpdateTimeScaleMods_Coroutine());
        }
        else
        {
            UpdateTimeScaleMods();
        }

        if ( Time.deltaTime > Time.maximumDeltaTime ) Debug.LogWarning( "LateUpdate.  Deltatime is larger than maximumDeltaTime. WEIRD!!" );
    }


    /// <summary>
    /// This function is called when the scene is loaded.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        // Resets both level-relative counters; the realDeltaTime cache and the fps window carry
        // over.
        _realTimeSinceLevelLoad = 0;
        _timeSinceLevelLoad = 0;
    }

    System.Collections.IEnumerator UpdateTimeScaleMods_Coroutine()
    {
        // Resumes after the current frame has finished rendering, then runs the same mod pass that
        // LateUpdate uses.
        yield return new WaitForEndOfFrame();
        UpdateTimeScaleMods();
    }

    private void UpdateTimeScaleMods()
    {
        // While any stopper exists, the scale is forced to 0 and the loop is skipped. Mod clocks,
        // fades and expiry times do not advance, and Time.fixedDeltaTime is left untouched.
        if (timeStoppers.Count > 0)
        {
            Time.timeScale = 0;
            return;
        }

        TimeScaleMod mod;
        // Accumulators for the three apply modes; overriddenScale stays -1 until an Override mod
        // is seen.
        float numAverage = 0;
        float averageScale = 0;
        float multipliedScale = 1;
        float overriddenScale = -1; // -1 means no override
        
        // Walks backwards so that RemoveAt does not shift entries not yet visited.
        for ( int i = mods.Count - 1; i >= 0; i-- ) {

            // Reimburse currentRealTime
            mod = mods[i];
            mod.currentRealTime += deltaTimeIgnoreTimescale;
            // Writes the advanced clock back; without this the change made to the copy is lost,
            // since mods holds structs.
            mods[i] = mod;

            // A realDuration of -1 never expires. For example, a mod with realDuration 2 is
            // removed on the first pass where its clock reaches 2 s, and it adds nothing to that
            // pass's scale.
            if ( mod.realDuration != -1 && mod.currentRealTime >= mod.realDuration )
            {
                modNames.RemoveAt( i );
                mods.RemoveAt( i );
            }
            else if ( mod.applyMode == TimeScaleMod.ApplyMode.Average )
            {
                // Average mods are summed here and divided by their count after the loop.
                averageScale += mod.GetTimeScale();
                numAverage++;
            }
            else if ( mods[i].applyMode == TimeScaleMod.ApplyMode.Multiply )
            {
                // Multiply mods combine as a product, so 0.5 and 0.5 give 0.25.
                multipliedScale *= mod.GetTimeScale();
            }
            else if ( mods[i].applyMode == TimeScaleMod.ApplyMode.Override ) 
            {
                // A second Override mod with a different current scale only triggers an error log
                // listing every Override mod; the loop still continues and keeps overwriting.
                if ( overriddenScale != -1 )
                {
                    float currentScale = mod.GetTimeScale();
                    if ( currentScale != overriddenScale ) {
                        // IMPORTANT!!
                        // THIS IS VERY VERY UNFORTUNATE!!
                        string modNames = string.Empty;
                        // Inside this block the local string hides the modNames field, so the list
                        // of mods is reached as this.mods.
                        for ( int j = 0; j < this.mods.Count; j++ ) {
                            if ( this.mods[j].applyMode == TimeScaleMod.ApplyMode.Override ) {
                                modNames += this.mods[j].name + "-" + this.mods[j].GetTimeScale() + ", ";
                            }
                        }
                        Debug.LogError( "TimeUtils has more than one Override enabled mod and they have DIFFERENT SCALES!!.\n" + modNames + "\nTHIS IS VERY VERY UNFORTUNATE!! FIX IT!!" );
                    }
                }

                // Each Override mod overwrites this value, so after the backward walk the value
                // kept belongs to the Override mod nearest the front of the list.
                overriddenScale = mod.GetTimeScale();
            }
        }

        // An Override scale wins outright; Average and Multiply mods are ignored for this pass.
        if ( overriddenScale != -1 )
        {
            SetTimeScaleWithFixedFramerate(overriddenScale);
            return;
        }
        
        // With no Average mods the average counts as 1. For example, Average mods at 0.5 and 1.0
        // and one Multiply mod at 0.8 give 0.75 times 0.8, which is 0.6; with no mods at all the
        // result is 1.
        if (numAverage != 0)
        {
            averageScale /= numAverage;
        }
        else
            averageScale = 1;
            
        SetTimeScaleWithFixedFramerate(averageScale * multipliedScale);
    }

    public static float timeSinceLevelLoad
    {
        // Scaled seconds since the last level load, advanced in LateUpdate.
        get { return Instance._timeSinceLevelLoad; }
    }

    public static float realTimeSinceLevelLoad
    {
        // Unscaled, clamped seconds since the last level load, advanced in Update.
        get { return Instance._realTimeSinceLevelLoad; }
    }

    public static float realDeltaTime
    {
        get
        {
            // This is because Time.deltaTime != Time.realtimeSinceStartup - lastTimeSinceStartup
            // if time scale is low the precision has to much impact. total crap but the best way I found.
            if(lastFrameCalled != Time.frameCount)
            {
                // Averages the real time elapsed since the last computation over the frames that
                // passed. If this is not read for 3 frames that took 0.06 s in total, it returns
                // 0.02. It is computed at most once per frame, and later reads in that frame
                // return the cached value.
                currentDeltaTime = (Time.realtimeSinceStartup - lastTimeSinceStartup)/(Time.frameCount - lastFrameCalled);
                lastFrameCalled = Time.frameCount;
                lastTimeSinceStartup = Time.realtimeSinceStartup;
            }
            return currentDeltaTime;
        } 
    }
    
    //This is used by Animation etc. and should keep going independent of timescale, but not if the time is really skewed (before first update)
    public static float deltaTimeIgnoreTimescale
    {
        // Clamped so that a long hitch does not make animations jump; a 0.5 s frame with
        // maximumDeltaTime 0.3333 yields 0.3333.
        get { return Mathf.Min(realDeltaTime, Time.maximumDeltaTime); }
    }

    public static float realDeltaTimePauseOnTimeStop 
    {
        get
        {
            // Unclamped real frame time, or 0 while any stopper is registered.
            if (Instance.timeStoppers.Count > 0)
                return 0;
            return realDeltaTime;
        }
    }

    //This can be used to pause things/effects when the timescale has been set to 0
    public static float deltaTimeIgnoreTimescalePauseOnTimeStop
    {
        get
        {
            // Uses the same clamp as deltaTimeIgnoreTimescale, but returns 0 while any stopper is
            // registered.
            if (Instance.timeStoppers.Count > 0)
                return 0;
            return Mathf.Min(realDeltaTime, Time.maximumDeltaTime);
        }
    }

    public static float cleanDeltaTime
    {
        get
        {
            // Recovers the unscaled frame time from Time.deltaTime by dividing out the scale, so
            // 0.01 at scale 0.5 gives 0.02. A scale of 0 returns 0 rather than dividing by zero.
            if (Time.timeScale == 0)
                return 0;
            return Time.deltaTime / Time.timeScale;
        }
    }

    /// <summary>
    /// Applies a scale and keeps the fixed step proportional to it, so the number of physics steps
    /// per real second stays the same.
    /// </summary>
    private static void SetTimeScaleWithFixedFramerate(float timeScale)
    {
        // NOTE: We don't want negative timescales!!!
        // 0 is valid! If we allow this it will mess us all up and cause dizzyness and nausea as timebending bugs arise!
        if (timeScale < 0)
        {
            Debug.LogError( "TimeUtils is trying to set a negative timeScale: " + timeScale + "  - THIS IS NOT ALLOWED!! Check the callstack and find the culprit" );
            // A negative scale is logged and rejected, leaving timeScale and fixedDeltaTime
            // unchanged.
            return;
        }

        // This alleviates some bad smoothing issues on low framerates!
        if (Instance._initialFixedDeltaTime * timeScale != 0)
            Time.fixedDeltaTime = Instance._initialFixedDeltaTime * timeScale;
        else
            Time.fixedDeltaTime = TimeScaleMod.kInfiniteTimeScale;

        // The scale is written after the fixed step.
        Time.timeScale = timeScale;
    }

    public static void AddStopTime(string name)
    {
        // Appends even if the name is already present; a single RemoveStopTime with that name
        // clears all of its copies.
        Instance.timeStoppers.Add(name);
        Time.timeScale = 0; //Since AddStopTime can be called in the middle of a frame (while timeScale has already been set this frame), we set it immediately to avoid any confusion.

        // TimeStopped is sent on every call, even when time was already stopped.
        MessageSystem.Send(new TimeMessages.TimeStopped());

        // If game wasn't already paused, send pause game stat (mental note: analytics)
        if (Instance.timeStoppers.Count == 1)
            MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.Analytics.PauseGame());
    }

    public static void RemoveStopTime(string name)
    {
        // Captures the stopped state before removal so that the messages fire only on the change
        // from stopped to running; an unknown name changes nothing.
        var was = IsTimeStopped;

        // Removes every entry with this name, walking backwards so that RemoveAt keeps earlier
        // indices valid.
        for (var i = Instance.timeStoppers.Count - 1; i >= 0; --i)
        {
            if (Instance.timeStoppers[i] == name)
            {
                Instance.timeStoppers.RemoveAt(i);
            }
        }

        if (was && Instance.timeStoppers.Count == 0)
        {
            // Reapplies the mods at once, so time resumes within this call instead of staying at 0
            // until the next LateUpdate.
            Instance.UpdateTimeScaleMods();

            MessageSystem.Send(new TimeMessages.TimeStarted());

            MessageSystem.Send(new UnpauseGame());
        }
    }

    public static void ModifyTimeScaleMod(TimeScaleMod mod)
    {
        // Searches from the end and updates only the first match found there.
        for (var i = Instance.mods.Count - 1; i >= 0; --i)
        {
            if (Instance.mods[i].name == mod.name)
            {
                // Copies the settings but keeps currentRealTime, so the mod keeps its place in the
                // list and its progress through any fade or duration.
                var m = Instance.mods[i];
                m.timeScale = mod.timeScale;
                m.applyMode = mod.applyMode;
                m.realDuration = mod.realDuration;
                m.fadeInRealDuration = mod.fadeInRealDuration;
                m.fadeOutRealDuration = mod.fadeOutRealDuration;
                Instance.mods[i] = m;

                return;
            }
        }

        // An unknown name is added as a new mod, and its clock starts from the value it carries.
        AddTimeScaleMod(mod);
    }

    public static void AddTimeScaleMod(string name, float timeScale, TimeScaleMod.ApplyMode applyMode)
    {
        // This overload never expires, since realDuration is -1, and has no fades.
        AddTimeScaleMod(new TimeScaleMod(name, timeScale, applyMode));
    }

    public static void AddTimeScaleMod(string name, float timeScale, TimeScaleMod.ApplyMode applyMode, float fadeInRealDuration)
    {
        // Fades in from 1 to timeScale over fadeInRealDuration seconds and never expires.
        AddTimeScaleMod(new TimeScaleMod(name, timeScale, applyMode, fadeInRealDuration));
    }

    public static void AddTimeScaleMod(string name, float timeScale, TimeScaleMod.ApplyMode applyMode, float realDuration, float fadeInRealDuration, float fadeOutRealDuration)
    {
        // realDuration is counted in real seconds from when the mod is added; the fade-out runs
        // over its final fadeOutRealDuration seconds.
        AddTimeScaleMod(new TimeScaleMod(name, timeScale, applyMode, realDuration, fadeInRealDuration, fadeOutRealDuration));
    }

    private static void AddTimeScaleMod(TimeScaleMod mod)
    {
        // modNames mirrors mods, so this lookup finds any existing mod with that name.
        if (Instance.modNames.Contains(mod.name)) {
            RemoveTimeScaleMod(mod.name); //If the mod already exist - delete it and re-add it. This will effectively cause it to be applied last in the update, so we kind of give it priority over the others, ignoring order.
        }


        // Both lists grow together, keeping names and mods at the same index. The new entry starts
        // from the clock value it carries, so a replaced mod's fade and duration restart.
        Instance.modNames.Add(mod.name);
        Instance.mods.Add(mod);
    }

    public static void RemoveTimeScaleMod(string name)
    {
        // Removes every mod with this name from both lists at once, with no fade; the scale
        // changes on the next mod pass.
        for (var i = Instance.mods.Count - 1; i >= 0; --i)
        {
            if (Instance.mods[i].name == name)
            {
                Instance.mods.RemoveAt(i);
                Instance.modNames.RemoveAt(i);
            }
        }
    }

    // Use this function to ensure a graceful fadeout of timescale mod instead
    public static void RemoveTimeScaleMod(string name, float fadeOutRealDuration)
    {
        // Instead of removing the mod now, this sets its expiry to its current clock plus the
        // fade-out, so GetTimeScale eases from timeScale toward 1 and the first pass after that
        // point removes it. For example, a clock of 3 and a fade of 1 give realDuration 4, and at
        // 3.5 the scale is halfway to 1. A fade of 0 removes the mod on the next pass.
        for (var i = Instance.mods.Count - 1; i >= 0; --i)
        {
            if (Instance.mods[i].name == name)
            {
                var m = Instance.mods[i];
                //Mark this for removal
                m.realDuration = m.currentRealTime + fadeOutRealDuration;
                m.fadeOutRealDuration = fadeOutRealDuration;
                Instance.mods[i] = m;
            }
        }
    }

    public static void FlushTimeScaleMods()
    {
        // Both lists are cleared together, then the scale is reapplied at once: it becomes 1 with
        // no stoppers and 0 otherwise.
        Instance.mods.Clear();
        Instance.modNames.Clear();
        Instance.UpdateTimeScaleMods();
    }

    public static void FlushTimeStoppers()
    {
        // Only TimeStarted is sent here, and only if time was stopped before the clear.
        var was = IsTimeStopped;

        Instance.timeStoppers.Clear();
        // Sets the scale to 1 first, then the mod pass replaces it with the combined mod scale
        // within the same call.
        Time.timeScale = 1;
        Instance.UpdateTimeScaleMods();

        if (was && Instance.timeStoppers.Count == 0)
        {
            MessageSystem.Send(new TimeMessages.TimeStarted());
        }
    }
    #endregion private methods

    #region Serializable

    /// <summary>
    /// TimeUtils keeps no serialized state; these hooks write, read and remap nothing.
    /// </summary>
    public override void Unity_Serialize()
    {
    }

    public override void Unity_Deserialize()
    {
    }

    public override void Unity_RemapPPtrs()
    {
    }

    #endregion Serializable
    protected internal TimeUtils(System.UIntPtr dummy) : base(dummy) { }
    /// <summary>
    /// The name arrives as a pointer to a UTF-16 string in the first argument slot.
    /// </summary>
    public static unsafe long InvokeAddStopTime(long instance, long* args) { AddStopTime(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((System.IntPtr*)args)));return -1; }
    /// <summary>
    /// Argument slots: slot 0 holds the name pointer, slot 1 a float read from the slot's bytes,
    /// and slot 2 the ApplyMode as an int.
    /// </summary>
    public static unsafe long InvokeAddTimeScaleModBasic(long instance, long* args) { AddTimeScaleMod(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((System.IntPtr*)(args+0))), *((float *)(args+1)), ((TimeScaleMod.ApplyMode )(*(int*)(args+2))));return -1; }
    public static unsafe long InvokeAddTimeScaleModWithFadeIn(long instance, long* args) { AddTimeScaleMod(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((System.IntPtr*)(args+0))), *((float *)(args+1)), ((TimeScaleMod.ApplyMode )(*(int*)(args+2))), *((float *)(args+3)));return -1; }
    /// <summary>
    /// Slots 3 to 5 hold realDuration, fadeInRealDuration and fadeOutRealDuration, in that order.
    /// </summary>
    public static unsafe long InvokeAddTimeScaleModWithFades(long instance, long* args) { AddTimeScaleMod(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((System.IntPtr*)(args+0))), *((float *)(args+1)), ((TimeScaleMod.ApplyMode )(*(int*)(args+2))), *((float *)(args+3)), *((float *)(args+4)), *((float *)(args+5)));return -1; }
    /// <summary>
    /// The mod arrives as a handle and is unboxed into a struct copy.
    /// </summary>
    public static unsafe long InvokeAddTimeScaleModFromHandle(long instance, long* args) { AddTimeScaleMod((TimeScaleMod)(WinRTBridge.GCHandledObjects.GCHandleToObject(*(args+0))));return -1; }
    public static unsafe long InvokeAwake(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Awake();return -1; }
    public static unsafe long InvokeFlushTimeScaleMods(long instance, long* args) { FlushTimeScaleMods();return -1; }
    public static unsafe long InvokeFlushTimeStoppers(long instance, long* args) { FlushTimeStoppers();return -1; }
    /// <summary>
    /// Property readers box the value and return it as a handle; methods without a result return
    /// -1.
    /// </summary>
    public static unsafe long InvokeGetCleanDeltaTime(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)cleanDeltaTime); }
    public static unsafe long InvokeGetDeltaTimeIgnoreTimescale(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)deltaTimeIgnoreTimescale); }
    public static unsafe long InvokeGetDeltaTimeIgnoreTimescalePauseOnTimeStop(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)deltaTimeIgnoreTimescalePauseOnTimeStop); }
    public static unsafe long InvokeGetIsTimeStopped(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)IsTimeStopped); }
    public static unsafe long InvokeGetRealDeltaTime(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)realDeltaTime); }
    public static unsafe long InvokeGetRealDeltaTimePauseOnTimeStop(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)realDeltaTimePauseOnTimeStop); }
    public static unsafe long InvokeGetRealTimeSinceLevelLoad(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)realTimeSinceLevelLoad); }
    public static unsafe long InvokeGetTimeSinceLevelLoad(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)timeSinceLevelLoad); }
    public static unsafe long InvokeInitialize(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Initialize();return -1; }
    public static unsafe long InvokeLateUpdate(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).LateUpdate();return -1; }
    public static unsafe long InvokeModifyTimeScaleMod(long instance, long* args) { ModifyTimeScaleMod((TimeScaleMod)(WinRTBridge.GCHandledObjects.GCHandleToObject(*(args+0))));return -1; }
    public static unsafe long InvokeOnDestroy(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnDestroy();return -1; }
    public static unsafe long InvokeOnLevelWasLoaded(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnLevelWasLoaded();return -1; }
    public static unsafe long InvokeRemoveStopTime(long instance, long* args) { RemoveStopTime(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((System.IntPtr*)args)));return -1; }
    public static unsafe long InvokeRemoveTimeScaleMod(long instance, long* args) { RemoveTimeScaleMod(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((System.IntPtr*)args)));return -1; }
    public static unsafe long InvokeRemoveTimeScaleModWithFadeOut(long instance, long* args) { RemoveTimeScaleMod(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((System.IntPtr*)(args+0))), *((float *)(args+1)));return -1; }
    /// <summary>
    /// The single float argument is read directly from the first slot.
    /// </summary>
    public static unsafe long InvokeSetTimeScaleWithFixedFramerate(long instance, long* args) { SetTimeScaleWithFixedFramerate(*((float *)args));return -1; }
    public static unsafe long InvokeUnityDeserialize(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();return -1; }
    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();return -1; }
    public static unsafe long InvokeUnitySerialize(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();return -1; }
    public static unsafe long InvokeUpdate(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Update();return -1; }
    public static unsafe long InvokeUpdateTimeScaleMods(long instance, long* args) { ((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UpdateTimeScaleMods();return -1; }
    /// <summary>
    /// Returns the coroutine's enumerator as a handle; calling this does not start the coroutine.
    /// </summary>
    public static unsafe long InvokeUpdateTimeScaleModsCoroutine(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)((TimeUtils)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UpdateTimeScaleMods_Coroutine()); }
}
/// <summary>
/// A single named modifier stored by value. Lists and callers hold copies, so a change must be
/// written back to take effect.
/// </summary>
[System.Serializable]
public struct TimeScaleMod : IUnitySerializable
{
    /// <summary>
    /// Used by SetTimeScaleWithFixedFramerate as the fixed step when the scaled step would be 0.
    /// </summary>
    public const float kInfiniteTimeScale = float.PositiveInfinity;

    public string name;
    public float timeScale;
    public ApplyMode applyMode;
    /// <summary>
    /// -1 means the mod never expires; any other value is the clock reading in real seconds at
    /// which the mod pass drops it.
    /// </summary>
    public float realDuration;
    public float fadeInRealDuration;
    public float fadeOutRealDuration;
    /// <summary>
    /// Real seconds this mod has been active. Only the mod pass advances it, and it stays frozen
    /// while time is stopped.
    /// </summary>
    public float currentRealTime;

    /// <summary>
    /// Stored as an int when serialized and when passed through the Invoke methods, so reordering
    /// these values changes the meaning of stored data.
    /// </summary>
    public enum ApplyMode
    {
        Multiply,
        Average,
        Override
    }
    
    /// <summary>
    /// No expiry, no fades, and the clock starts at 0.
    /// </summary>
    public TimeScaleMod(string name, float timeScale, ApplyMode applyMode)
    {
        this.name = name;
        this.timeScale = timeScale;
        this.applyMode = applyMode;
        realDuration = -1;
        fadeInRealDuration = 0;
        fadeOutRealDuration = 0;
        currentRealTime = 0;
    }
    
    /// <summary>
    /// Fades in from 1 toward timeScale and has no expiry.
    /// </summary>
    public TimeScaleMod(string name, float timeScale, ApplyMode applyMode, float fadeInRealDuration)
    {
        this.name = name;
        this.timeScale = timeScale;
        this.applyMode = applyMode;
        this.fadeInRealDuration = fadeInRealDuration;
        realDuration = -1;
        fadeOutRealDuration = 0;
        currentRealTime = 0;
    }

    /// <summary>
    /// All timing values are in real seconds, and the clock starts at 0.
    /// </summary>
    public TimeScaleMod(string name, float timeScale, ApplyMode applyMode, float realDuration, float fadeInRealDuration, float fadeOutRealDuration)
    {
        this.name = name;
        this.timeScale = timeScale;
        this.applyMode = applyMode;
        this.realDuration = realDuration;
        this.fadeInRealDuration = fadeInRealDuration;
        this.fadeOutRealDuration = fadeOutRealDuration;
        currentRealTime = 0;
    }

    public float GetTimeScale()
    {
        // For example, timeScale 0.2, a fade-in of 2 and a clock of 0.5 give a lerp factor of 0.25
        // and a scale of 0.8. The fade-in wins over the fade-out whenever both apply.
        if (fadeInRealDuration != 0 && currentRealTime < fadeInRealDuration) // We are still fading in
        {
            float fadeInLerp = (currentRealTime / fadeInRealDuration);

            return Mathf.Lerp(1, timeScale, fadeInLerp);
        }
        else if ( fadeOutRealDuration != 0 && currentRealTime > realDuration - fadeOutRealDuration ) {
            // Mathf.Lerp clamps its factor to the range 0 to 1, so once the clock passes
            // realDuration the scale stays at 1.
            float fadeOutLerp = ( currentRealTime - ( realDuration - fadeOutRealDuration ) ) / fadeOutRealDuration;
            return Mathf.Lerp( timeScale, 1, fadeOutLerp );
        }
        return timeScale;
    }

    #region Serializable

    /// <summary>
    /// Chains to the default struct constructor, so every field is zero or null, including
    /// realDuration, which is 0 rather than -1.
    /// </summary>
    public TimeScaleMod(IUnitySerializable self) : this()
    {
    }

    public void Unity_Serialize()
    {
        // The field order here must match the read order in Unity_Deserialize.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString((System.String)this.name);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle((System.Single)this.timeScale);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((System.Int32)this.applyMode);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle((System.Single)this.realDuration);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle((System.Single)this.fadeInRealDuration);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle((System.Single)this.fadeOutRealDuration);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle((System.Single)this.currentRealTime);
    }

    public void Unity_Deserialize()
    {
        this.name = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadString()) as System.String;
        this.timeScale = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.applyMode = (ApplyMode)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.realDuration = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.fadeInRealDuration = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.fadeOutRealDuration = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.currentRealTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
    }

    /// <summary>
    /// The struct holds no object references, so there is nothing to remap.
    /// </summary>
    public void Unity_RemapPPtrs()
    {
    }

    #endregion Serializable
}
