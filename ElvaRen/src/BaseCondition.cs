using System;
using UnityEngine;
using System.Collections.Generic;
using ElvaRen.Framework;
using UnityEngine.Serialization;
using static ElvaRen.Messages.ActionConditionMessages;

/// <summary>
/// The base condition that the engine uses to set action 
/// True - when the condition is true or False - when the condition is not true
/// - Conditions must inherrit from BaseCondition
/// - Conditions must also implement Unity_Serialize, Unity_Deserialize, and Unity_RemapPPtrs
/// - These methods will contain serialization and deserialization of parameters in the actions
/// 
/// Inside <see cref="BaseCondition.UpdateCondition"/> in the condition, check for the relevant condition (is player near etc.)
/// and set the status with <see cref="BaseCondition.SetConditionStatus"/>.
/// </summary>
public abstract class BaseCondition : BatchedBehavior<BaseConditionBatcher, BaseCondition>
{
    public BaseCondition()
    {
    }

    protected internal BaseCondition(System.UIntPtr dummy) : base(dummy)
    {
    }

	/// <summary>
	/// Delegate to receive an event when condition changes to True
	/// </summary>
	/// <param name="condition">This condition</param>
	public delegate void OnConditionChangedTrue(BaseCondition condition);
	public OnConditionChangedTrue onConditionChangedTrue { get; set; }
	/// <summary>
	/// Delegate to receive an event when condition changes to False
	/// </summary>
	/// <param name="condition"></param>
	public delegate void OnConditionChangedFalse(BaseCondition condition);
	public OnConditionChangedFalse onConditionChangedFalse { get; set; }
 
	/// <summary>
	/// The status of the condition
	/// </summary>
    bool _conditionStatus = false;
	public bool conditionStatus
	{
		get
		{
			return _conditionStatus;
		}
		private set
		{
			_conditionStatus = value;
		}
	}
	
	/// <summary>
	/// The condition is reset after it has been 
	/// true for more than X seconds (-1 disables this)
	/// </summary>
	public float resetOnLateUpdateAfter = -1;
    /// <summary>
    /// Seconds spent true since the last false-to-true change, and -1 while false. DoReset leaves
    /// this value untouched.
    /// </summary>
    float timeSinceConditionSetTrue = -1;

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

	}

    protected virtual void Start()
    {
        // Registration happens in Start, so a subclass that overrides Start must call base.Start
        // or it won't receive ResetAllConditions.
        MessageSystem.Register<ResetAllConditions>(ResetAllConditions, gameObject);
	}

    public void BatchUpdate(float deltaTime)
    {
        if (conditionStatus)
        {
            // This is added before UpdateCondition runs, so the count stays at 0 for the frame in
            // which the condition turns true.
            timeSinceConditionSetTrue += deltaTime;
        }
        UpdateCondition(deltaTime);
    }

	/// <summary>
	/// Method where you should put what happens in the condition
	/// </summary>
	/// <param name="deltaTime"></param>
	protected virtual void UpdateCondition(float deltaTime)
	{
	}

	/// <summary>
	/// Resets the condition when it has been true longer than <see cref="resetOnLateUpdateAfter"/>.
	/// </summary>
    public void BatchLateUpdate()
    {
        // Only exactly -1 turns the reset off. For example, with a value of 2 and 0.5-second
        // frames, the count reaches 2.5 on the fifth frame after turning true, and the condition
        // is cleared in that LateUpdate because the test is strictly greater.
        if (resetOnLateUpdateAfter != -1)
        {
            if (timeSinceConditionSetTrue > resetOnLateUpdateAfter)
            {
                DoReset();
            }
        }
    }

    protected void SetConditionStatus(bool _status)
    {
        if (_status != conditionStatus)
        {
            // This hook runs before the delegates and before conditionStatus changes, so inside it
            // conditionStatus still holds the old value.
            DoOnChangeConditionStatus(_status);
        }
        if (conditionStatus == false && _status == true)
        { // Negative to Positive
            if (onConditionChangedTrue != null)
            {
                onConditionChangedTrue(this);
            }
            timeSinceConditionSetTrue = 0.0f;
        }
        if (conditionStatus == true && _status == false)
        { // Positive to Negative
            if (onConditionChangedFalse != null)
            {
                onConditionChangedFalse(this);
            }
            timeSinceConditionSetTrue = -1;
        }
        conditionStatus = _status;
	}
	/// <summary>
	/// Called when the status has changed
	/// </summary>
	/// <param name="newStatus"></param>
	protected virtual void DoOnChangeConditionStatus(bool newStatus)
	{
	}

    private void ResetAllConditions(ResetAllConditions message)
    {
        Reset();
    }

    public void Reset()
    {
        DoReset();
    }

	void OnSectionReset()
	{
		DoReset();
	}

	protected void DoReset()
	{
		// A reset calls DoOnChangeConditionStatus(false) only when the status was true, and it
		// never calls onConditionChangedFalse.
		if (conditionStatus)
		{
			DoOnChangeConditionStatus(false);
		}
		conditionStatus = false;
	}

	protected virtual void OnDrawGizmos()
	{
		if (conditionStatus)
		{
			Gizmos.DrawIcon(transform.position, "icon_checkmark_checked");
		}
		else
		{
			Gizmos.DrawIcon(transform.position, "icon_checkmark_unchecked");
		}
	}

    /// <summary>
    /// Checks whether the conditions are met using the given logic
    /// </summary>
    /// <param name="conditions"></param>
    public static bool CheckConditions(List<BaseCondition> conditions, global::BaseAction.ActivatorBool logic)
    {
        if (logic == global::BaseAction.ActivatorBool.AND)
        {
            bool allTrue = true;
			// An empty list fails And. Null entries are skipped, so they never make And fail.
			if (conditions.Count == 0)
				allTrue = false;
            for (int i = 0; i < conditions.Count; i++)
            {
                if (conditions[i] != null)
                {
                    if (conditions[i].conditionStatus == false)
                    {
                        allTrue = false;
                        break;
                    }
                }
            }
            if (allTrue)
            {
                return true;
            }
        }
        else
        {
            // Any logic other than And is treated as Or. An empty list, or one with only null
            // entries, returns false.
            for (int i = 0; i < conditions.Count; i++)
            {
                if (conditions[i] != null)
                {
                    if (conditions[i].conditionStatus == true)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

	#region IUnitySerializable implementation
	public override void Unity_Serialize()
	{
		// Subclasses write this value first themselves instead of calling the base. Read order
		// must match write order.
		SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
	}

	public override void Unity_Deserialize()
	{
		resetOnLateUpdateAfter = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
	}
	#endregion
}
