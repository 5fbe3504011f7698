/*
 * Fires an action once its conditions hold, either one time or repeating, and keeps a shared
 * registry so activated actions can be reset together. The batcher calls BatchUpdate each frame,
 * which advances any pending delay, handles timed reactivation and then runs CheckConditions.
 * CheckConditions either activates at once or starts the delay countdown. Activate runs
 * DoOnActivate and onActivate and adds the action to the static registry; Reset undoes this
 * through DoOnReset and removes it again.
 */
using System;
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

/// <summary>
/// Base class for all actions in the game.
/// </summary>
public class BaseAction : BatchedBehavior<BaseActionBatcher, BaseAction> {

    public BaseAction() { }

    protected internal BaseAction(UIntPtr dummy) : base(dummy) { }
    public enum ActivatorBool {
        AND, OR
    }

	private bool _isActivated = false;
    protected bool isActivated {
        get {
            return _isActivated;
        }
        private set {
            _isActivated = value;
        }
    }
    public ActivatorBool logic = 0;
    public float activationDelay;

    /// <summary>
    /// Counts down from activationDelay while doingDelayedActivation is set; the action activates
    /// on the frame the count reaches zero or below.
    /// </summary>
    private float delayTimer;
    private bool doingDelayedActivation;
    /// <summary>
    /// The list of conditions that all must be/one must be true before activating.
    /// </summary>
    public List<BaseCondition> conditions = new List<BaseCondition>();

    /// <summary>
    /// How soon it is allowed to activate again. Set to below 0 to only allow it to activate once.
    /// </summary>
    public float reactivationTime = -1;

	/// <summary>
	/// Whether or not all components of type BaseConditions should be added as conditions at runtime, or just those in the list
	/// </summary>
	public bool addAllConditions = true;

    /// <summary>
    /// Seconds since the latest activation, compared with reactivationTime. Only values above zero
    /// are checked, so a reactivationTime of zero disables reactivation just as a negative one
    /// does.
    /// </summary>
    private float timeSinceLastActivation;
	
	/// <summary>
	/// Determines whether this action gets reset whenever the death happens. False if this represents something that shouldn't be reset, like a gate that has been opened.
	/// </summary>
	public bool resetOnRespawn = true;
	
	
	/// <summary>
	/// Shared by every BaseAction. An action is in it from Activate until Reset or the reactivation
	/// step removes it.
	/// </summary>
	private static readonly List<BaseAction> activatedActions = new List<BaseAction>();

    protected override void OnEnable() {
    
        base.OnEnable();
    }

    protected override void OnDisable() {
        base.OnDisable();
    }

    protected override void OnDestroy() {
        base.OnDestroy();
    }

    public Action onActivate { get; set; }

    protected virtual void Start() {
        // The components are appended after any listed ones, so a condition that is both listed
        // and on this object appears twice; this does not change the AND or OR result.
        if (addAllConditions) {
            conditions.AddRange(GetComponents<BaseCondition>());
        }
    }

    public void Activate() {

        // Calls made while the action is activated do nothing, so the hooks and callback run once
        // per activation.
        if (isActivated) {
            return;
        }

        timeSinceLastActivation = 0;
        isActivated = true;
        doingDelayedActivation = false;
        DoOnActivate();

        if (onActivate != null) {
            onActivate();
        }

        activatedActions.Add(this);
    }

    protected virtual void DoOnActivate() {

    }


    public void BatchUpdate(float deltaTime) {
        // Runs before CheckConditions, so a delay that ends this frame activates first and the
        // check then returns early because the action is activated.
        if (doingDelayedActivation) {
            delayTimer -= Time.deltaTime;
            if (delayTimer <= 0) {
                Activate();
            }
        }
        if (isActivated) {
            timeSinceLastActivation += Time.deltaTime;
            // Example: with reactivationTime 2, once more than 2 seconds pass the action is
            // deactivated and activated again. That zeroes the timer and re-adds it to the
            // registry, so DoOnActivate repeats about every 2 seconds without the conditions being
            // checked again.
            if (reactivationTime > 0 && timeSinceLastActivation > reactivationTime) {
                isActivated = false;
                activatedActions.Remove(this);
                Activate();
            }
        }

        CheckConditions();
        UpdateAction(deltaTime);
    }

    protected virtual void UpdateAction(float deltaTime) {

    }

    /// <summary>
    /// Checks if conditions are met.
    /// </summary>
    void CheckConditions() {
        // Once a delay starts, conditions are not checked again, so the action activates when the
        // timer ends even if they have turned false.
        if (doingDelayedActivation)
        {
            return;
        }
        if (isActivated)
        {
            return;
        }
        if (logic == ActivatorBool.AND)
        {
            // Starts false on an empty list, so AND never fires with no conditions. Null entries
            // are skipped and count as satisfied, so a list holding only nulls does fire; under
            // OR, an empty or all-null list never fires.
            bool shouldActivate = conditions.Count>0;
            for (int i = 0; i < conditions.Count; i++)
            {
                if (conditions[i] != null && !conditions[i].conditionStatus ) {
                    shouldActivate = false;
                    break;
                }
            }
            if (shouldActivate)
            {
                if (activationDelay > 0)
                {
                    doingDelayedActivation = true;
                    delayTimer = activationDelay;
                } else Activate();
            }
        }
        else {
            bool shouldActivate = false;
            for (int i = 0; i < conditions.Count; i++)
            {
                if (conditions[i] != null && conditions[i].conditionStatus)
                {
                    shouldActivate = true;
                    break;
                }
            }


            if (shouldActivate)
            {
                if (activationDelay > 0)
                {
                    doingDelayedActivation = true;
                    delayTimer = activationDelay;
                }
                else Activate();
            }
        }
    }

    public static void ResetAllActions() {
        // Walks backwards because Reset removes the entry from this list during the loop.
        // Destroyed entries fail the Unity object test, are skipped and stay in the list.
        for (int i = activatedActions.Count - 1; i >= 0; i--) {
            if (activatedActions[i])
                activatedActions[i].Reset();
        }
    }

    public static void ResetOnRespawnAllActions() {
        for (int i = activatedActions.Count - 1; i >= 0; i--) {
            if (activatedActions[i].resetOnRespawn && activatedActions[i])
                activatedActions[i].Reset();
        }
    }

    void OnSectionReset() {
        Reset();
    }

    /// <summary>
    /// Resets the action to it's default state, with all values being set back.
    /// </summary>
    public void Reset() {
        // Only an activated action is reset. One still waiting out its activation delay is not
        // activated, so its countdown keeps running.
        if (isActivated) {
            // DoOnReset runs before the flags are cleared, so overrides still see isActivated as
            // true.
            DoOnReset();
            isActivated = false;
            delayTimer = 0;
            doingDelayedActivation = false;
            timeSinceLastActivation = 0;
            activatedActions.Remove(this);
        }
    }

    protected virtual void DoOnReset() {
        
    }

    protected virtual void OnDrawGizmos() {
        if (_isActivated) Gizmos.DrawIcon(transform.position, "icon_trigger_activated");
        else Gizmos.DrawIcon(transform.position, "icon_trigger");
        if (conditions != null) {
            for (int i = 0; i < conditions.Count; i++) {
                if (conditions[i] != null) {
                    if (conditions[i].conditionStatus)
                        Gizmos.color = Color.green;
                    else
                        Gizmos.color = Color.white;
                    if (conditions[i] is MonoBehaviour)
                        Gizmos.DrawLine(transform.position, ((MonoBehaviour)conditions[i]).transform.position);
                }
            }
        }
        if (doingDelayedActivation)
        {
            // The sphere grows from 0 to 3 as the delay runs out: with activationDelay 2 and
            // delayTimer 0.5, percentage is 0.25 and the radius is 2.25. This flag is only set
            // when activationDelay is above zero, so the division never sees zero.
            float percentage = delayTimer / activationDelay;
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(transform.position, 3 * (1 - percentage));
        }
        
    }

    /* Unity Serialization doesn't do inheritance well so I've had to implement it for subclasses as well */
    public override void Unity_Serialize()
    {
        // The layout is condition count and references, logic as an int, delay, reactivation time,
        // addAllConditions, padding, resetOnRespawn, padding. Subclasses repeat this block before
        // their own fields.
        if (conditions == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(conditions.Count);
            
            for (int i = 0; i < conditions.Count; i++)
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(conditions[i]);
            }
        }
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)logic);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(reactivationTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(addAllConditions);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.resetOnRespawn);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize()
    {
        int conditionCount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.conditions = new List<BaseCondition>(conditionCount);
        for (int i = 0; i < conditionCount; i++)
        {
            // The cast yields null for an object that is not a BaseCondition, and CheckConditions
            // then skips that entry.
            this.conditions.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
        }
        this.logic = (ActivatorBool)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.reactivationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.addAllConditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();  
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.resetOnRespawn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }

    public override void Unity_RemapPPtrs()
    {
        if (this.conditions != null)
        {
            for (int i = 0; i < this.conditions.Count; i++)
            {
                // Swaps each stored condition for the instance the remapper supplies in its place,
                // so the list points at the replacement objects.
                this.conditions[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.conditions[i]) as BaseCondition;
            }
        }
    }
}
