/*
 * Drives tentacle shots while the character waits in the pit stop, using the state machine
 * inherited from FSMMonoBehaviour. Start builds an idle state and a self-repeating backAndForth
 * state, and subscribes to three messages. The pit-stop menu fully opening enters backAndForth,
 * and either exit message drops the machine to no state. While backAndForth runs, its update sends
 * a ShootTentaclesAtTransforms message for each entry in backAndForthPositions whose Time falls in
 * the current frame's span. Its enter and exit callbacks switch InPitstopForceField off and back
 * on. The serialization methods carry the inherited timing flags, both entry arrays and the
 * force-field reference in one fixed order.
 */
using System;
using UnityEngine;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using UnityEngine.Serialization;
using WinRTBridge;

public class LemmyMovementInPitstop : FSMMonoBehaviour, IUnitySerializable
{
    /// <summary>
    /// Timed shot entries for the backAndForth state, each Time measured against that state's
    /// stateTime.
    /// </summary>
    public LemmyTentacleMovementEntry[] backAndForthPositions;
    public LemmyTentacleMovementEntry[] defaultPositions;

    public GameObject InPitstopForceField;

    /// <summary>
    /// Kept so the message handler can enter this state and so the state can name itself as its
    /// successor.
    /// </summary>
    private FSMState backAndForth;

    public LemmyMovementInPitstop()
    {
    }

    protected internal LemmyMovementInPitstop(UIntPtr dummy) : base(dummy)
    {
    }

    private void Start()
    {
        // State with no update callback. Its returned handle is not kept.
        AddStateToList("idleInPitstop", null);
        backAndForth = AddStateToList("backAndForth", BackAndForthUpdate, BackAndForthEnter, BackAndForthExit);
        // nextState points at the state itself, so what follows a pass of duration 10 is another
        // pass. The shot pattern repeats until a message changes state.
        backAndForth.stateDuration = 10;
        backAndForth.nextState = backAndForth;

        // Registration happens in Start, so messages sent before Start runs are not handled by
        // this object.
        MessageSystem.Register<OnPitStopMenuFullyOpened>(OnPitStopMenuFullyOpened, gameObject);
        MessageSystem.Register<ExitFirstPitStop>(ExitFirstPitStop, gameObject);
        MessageSystem.Register<ExitPitStop>(ExitPitStop, gameObject);
    }

    private void OnPitStopMenuFullyOpened(OnPitStopMenuFullyOpened message)
    {
        ChangeState(backAndForth);
    }

    private void ExitFirstPitStop(ExitFirstPitStop message)
    {
        // Both exit messages end the machine with no active state, stopping the backAndForth
        // shots.
        ChangeToNoState();
    }

    private void ExitPitStop(ExitPitStop message)
    {
        ChangeToNoState();
    }

    private void BackAndForthEnter()
    {
        // Enter and exit are registered as a pair on backAndForth, so the force field is off only
        // while that state is the active one.
        InPitstopForceField.SetActive(false);
    }

    private void BackAndForthUpdate(float deltaTime)
    {
        // Shot times in the span [stateTime - deltaTime, stateTime) fire this frame. For example,
        // stateTime 2.05 and deltaTime 0.1 give 1.95, so an entry at 2.0 fires now and one at 2.05
        // waits for the next frame. When successive spans abut, each entry fires once per pass,
        // and entries with equal Time fire together.
        float tempStatteTime = stateTime-deltaTime;

        for (int i = 0; i < backAndForthPositions.Length; i++)
        {
            if (tempStatteTime <= backAndForthPositions[i].Time && stateTime > backAndForthPositions[i].Time)
            {
                ShootTentacle(backAndForthPositions[i]);
            }
        }
    }

    private void BackAndForthExit()
    {
        InPitstopForceField.SetActive(true);
    }

    private void ShootTentacle(LemmyTentacleMovementEntry entry)
    {
        // One message per entry carries all of that entry's Positions.
        MessageSystem.Send(new ShootTentaclesAtTransforms(entry.Positions));
    }

    public override void Unity_Serialize()
    {
        // Inherited FSM flags come first, each followed by Align, matching the read order in
        // Unity_Deserialize.
        SerializedStateWriter.Instance.WriteBoolean(useRealDeltaTime);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(ignoreMaxDeltaTime);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(realDeltaTimePauseOnTimestop);
        SerializedStateWriter.Instance.Align();
        if (backAndForthPositions != null)
        {
            // A null entry is written as a fresh default entry (no positions, Time 0). This keeps
            // the count consistent with the data, and the slot reads back as that default, not
            // null.
            SerializedStateWriter.Instance.WriteInt32(backAndForthPositions.Length);
            for (int i = 0; i < backAndForthPositions.Length; i++)
            {
                (backAndForthPositions[i] != null ? backAndForthPositions[i] : new LemmyTentacleMovementEntry()).Unity_Serialize();
            }
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(0);
        }
        if (defaultPositions != null)
        {
            SerializedStateWriter.Instance.WriteInt32(defaultPositions.Length);
            for (int i = 0; i < defaultPositions.Length; i++)
            {
                (defaultPositions[i] != null ? defaultPositions[i] : new LemmyTentacleMovementEntry()).Unity_Serialize();
            }
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(0);
        }
        SerializedStateWriter.Instance.WriteUnityEngineObject(InPitstopForceField);
    }

    public override void Unity_Deserialize()
    {
        useRealDeltaTime = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        ignoreMaxDeltaTime = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        realDeltaTimePauseOnTimestop = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        // Every slot gets a new entry before it reads itself, so deserialized arrays never hold
        // null entries.
        backAndForthPositions = new LemmyTentacleMovementEntry[SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < backAndForthPositions.Length; i++)
        {
            backAndForthPositions[i] = new LemmyTentacleMovementEntry();
            backAndForthPositions[i].Unity_Deserialize();
        }
        defaultPositions = new LemmyTentacleMovementEntry[SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < defaultPositions.Length; i++)
        {
            defaultPositions[i] = new LemmyTentacleMovementEntry();
            defaultPositions[i].Unity_Deserialize();
        }
        InPitstopForceField = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
    }

    public override void Unity_RemapPPtrs()
    {
        // Entries are not Unity objects, so each remaps its own Transforms. Only the GameObject
        // field goes through PPtrRemapper here.
        if (backAndForthPositions != null)
        {
            for (int i = 0; i < backAndForthPositions.Length; i++)
            {
                if (backAndForthPositions[i] != null)
                {
                    backAndForthPositions[i].Unity_RemapPPtrs();
                }
            }
        }
        if (defaultPositions != null)
        {
            for (int i = 0; i < defaultPositions.Length; i++)
            {
                if (defaultPositions[i] != null)
                {
                    defaultPositions[i].Unity_RemapPPtrs();
                }
            }
        }
        // Raw reference check, bypassing UnityEngine.Object's overloaded equality.
        if ((object)InPitstopForceField != null)
        {
            InPitstopForceField = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(InPitstopForceField) as GameObject;
        }
    }

    public static unsafe long InvokeBackAndForthEnter(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).BackAndForthEnter();
        return -1L;
    }

    public static unsafe long InvokeBackAndForthExit(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).BackAndForthExit();
        return -1L;
    }

    /// <summary>
    /// The single float argument is read straight from the args buffer as deltaTime.
    /// </summary>
    public static unsafe long InvokeBackAndForthUpdate(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).BackAndForthUpdate(*(float*)args);
        return -1L;
    }

    /// <summary>
    /// args points at a handle to the message, which is resolved to its object the same way as
    /// instance.
    /// </summary>
    public static unsafe long InvokeExitFirstPitStop(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).ExitFirstPitStop((ExitFirstPitStop)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeExitPitStop(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).ExitPitStop((ExitPitStop)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeOnPitStopMenuFullyOpened(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).OnPitStopMenuFullyOpened((OnPitStopMenuFullyOpened)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeShootTentacle(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).ShootTentacle((LemmyTentacleMovementEntry)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((LemmyMovementInPitstop)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
