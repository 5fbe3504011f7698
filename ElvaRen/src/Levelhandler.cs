/*
 * Keeps one LevelHandler per level in a static field and runs a frame-counted preload sequence.
 * Start adds a "LevelPreloading" stop-time entry. The third Update removes that entry and
 * registers for BeforeLemmySpawned, and the fourth sends LevelPreloadDone. From the third Update
 * on, each frame runs PositionOnPathUpdater, which checks every DeactivateOnPathDistance against a
 * window around Lemmy's path position. Before each Lemmy spawn, the handler resets conditions,
 * actions and time scale modifiers.
 */
using System;
using System.Linq;


using UnityEngine;
using Object = UnityEngine.Object;


using ElvaRen.Framework;

using ElvaRen.Tentacles2Touch;


using ElvaRen.Messages;
using ElvaRen.Messages.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;


/// <summary>
/// Designed to be created when first loading the level. To be used for handling the things to have in memory after first load.
/// </summary>
public class LevelHandler : MonoBehaviour
{
    static LevelHandler _instance;


    public static bool IsLoaded { get { return _instance != null; } } 
    public static LevelHandler Instance
    {
        get
        {
            // The Unity bool conversion also treats a destroyed instance as missing.
            if (!_instance)
            {
                Debug.LogError("Trying to acces LevelHandler before awake, or outside level");
                return null;
            }
            return _instance;
        }
    }


    float startTime;

    public int InLevelFrameCount { get; private set; }
    /// <summary>
    /// The counter is incremented at the top of Update, so this stays true through the third Update
    /// and is already false during the fourth, when LevelPreloadDone is sent.
    /// </summary>
    public bool isPreloading { get { return InLevelFrameCount < 4; } }

    float lastFrameTime;

    void Awake()
    {
        // This runs before the duplicate check, so a duplicate handler still creates core
        // components before it destroys itself.
        Core.CreateCoreComponents(true);

        if (_instance)
        {
            Debug.LogError("Two instances of LevelHandler in level. THIS IS VERY BAD!!! Destroying this one now.");
            Destroy(gameObject);
            return;
        }

        startTime = Time.realtimeSinceStartup;
        _instance = this;

    }
    void OnDestroy()
    {
        // A duplicate being destroyed leaves the existing instance in place.
        if (_instance == this)
            _instance = null;
    }


    readonly PositionOnPathUpdater activateObjectsUpdater = new PositionOnPathUpdater();


    void Start()
    {
        TimeUtils.FlushTimeScaleMods();
        TimeUtils.AddStopTime("LevelPreloading");
    }


    void Update()
    {
        InLevelFrameCount++;


        if (InLevelFrameCount == 1)
        {
            lastFrameTime = Time.realtimeSinceStartup;
        }
        else if (InLevelFrameCount == 2)
        {
            lastFrameTime = Time.realtimeSinceStartup;
        }
        else if (InLevelFrameCount == 3)
        {
            lastFrameTime = Time.realtimeSinceStartup;

            TimeUtils.RemoveStopTime("LevelPreloading");

            // Registration waits until preload ends, so spawns during the first two frames do not
            // trigger the reset.
            MessageSystem.Register<BeforeLemmySpawned>(BeforeLemmySpawned, gameObject);

            // Update positionOnMainPath
            activateObjectsUpdater.Update();
        }
        else if (InLevelFrameCount == 4)
        {
            // Update positionOnMainPath
            activateObjectsUpdater.Update();


            MessageSystem.Send<LevelMessages.LevelPreloadDone>();
        }
        else
        {
            // Update positionOnMainPath
            activateObjectsUpdater.Update();
        }
    }


    void BeforeLemmySpawned(BeforeLemmySpawned message)
    {
        MessageSystem.Send<ActionConditionMessages.ResetAllConditions>();

        BaseAction.ResetOnRespawnAllActions();

        TimeUtils.FlushTimeScaleMods();
    }


    [Serializable]
    public class PositionOnPathUpdater
    {
        /// <summary>
        /// The window runs from 100 behind Lemmy to 200 ahead of it. With Lemmy at 500, objects are
        /// checked against [400, 700].
        /// </summary>
        const float _activeObjectPathIntervalMin = -100;
        const float _activeObjectPathIntervalMax = 200;


        public void Update()
        {
            // With no Lemmy, every object keeps its current state.
            if (Lemmy.Instance == null) return;
            PositionOnMainPath lemmyPositionOnMainPath = Lemmy.Instance.positionOnMainPath;

            float pathIntervalMin = lemmyPositionOnMainPath.pathPosition + _activeObjectPathIntervalMin;
            float pathIntervalMax = lemmyPositionOnMainPath.pathPosition + _activeObjectPathIntervalMax;


            // Note - You have to iterate backword as the destroyed objects will remove themself from this list.
            var allObjects = DeactivateOnPathDistance.allObjects;
            for (int i = allObjects.Count-1; i >= 0; i--)
            {
                allObjects[i].CheckPathInterval(pathIntervalMin, pathIntervalMax);
            }
        }
    }
}
