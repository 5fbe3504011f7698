/*
 * Gathers the child EnemyEyes at Awake, subscribes to each one's loss event and forwards the
 * parent state machine's changes to them. Each lost eye is removed and its damage recorded. Losing
 * the last one triggers death, and both are reported upward. Invincibility reaches the eyes by
 * broadcast.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyEyeContainer : MonoBehaviour
{
	readonly List<EnemyEye> eyes = new List<EnemyEye>( 0 );
	bool isInvincible = false;

	EnemyDamageData? lastDamageData = null;

	public bool isDead
	{
		get
		{
			return eyes.Count == 0;
		}
	}
	
	public List<EnemyEye> Eyes
	{
		get
		{
			return eyes;
		}
	}

	public EnemyDamageData LastDamageData
	{
		get
		{
			// Before any damage is recorded, callers get a non-specific, zero-amount value.
			if (lastDamageData==null)
				return new EnemyDamageData(EnemyDamageData.DamageType.NonSpecific, 0);

			return (EnemyDamageData) lastDamageData;
		}
	}

	void Awake()
	{
		EnemyEye[] theEyes = GetComponentsInChildren<EnemyEye>();
		eyes.Capacity = theEyes.Length;
		eyes.AddRange(theEyes);

		foreach (var eye in theEyes)
		{
			eye.OnLooseEye += OnLooseEye;
		}

		GetComponentInParent<FSMMonoBehaviour>().onChangeState += OnOwnerStateChange;
	}

	void OnOwnerStateChange(FSMState newState)
	{
		for (int i = 0; i < eyes.Count; i++)
		{
			eyes[i].OnOwnerStateChange(newState);
		}
	}

	public void SetInvincible(bool isInvincible)
	{
		if (this.isInvincible == isInvincible)
			return;

		this.isInvincible = isInvincible;
		gameObject.BroadcastMessage("OnSetInvincible", isInvincible, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Explodes the first eye not already exploding and spends one point of the caller's damage,
	/// returning false when none is left. The stored copy keeps the amount from before the
	/// decrement.
	/// </summary>
	public bool ExplodeOneEye(ref EnemyDamageData damageData)
	{
		lastDamageData = damageData;

		for (int i = 0; i < eyes.Count; i++)
		{
			if (!eyes[i].isExploding)
			{
				damageData.damageAmount--;
				eyes[i].ExplodeEye();
				return true;
			}
		}

		return false;
	}

	void OnLooseEye(EnemyEye enemyEye, EnemyDamageData enemyDamageData)
	{
		eyes.Remove(enemyEye);
		lastDamageData = enemyDamageData;
		// Die runs before the loss message, so on the last eye the death goes upward first.
		if (eyes.Count == 0)
		{
			Die();
		}

		SendMessageUpwards("OnEyeContainerEyeLoss", this);
	}

	protected virtual void Die()
	{
		eyes.Clear();
		SendMessageUpwards("OnEyeContainerDeath", this);
	}

	public void SetExtraPriority(float extraPriority)
	{
		for (int i = 0; i < eyes.Count; i++)
		{
			InputTarget eyeInputTarget = eyes[i].GetComponent<InputTarget>();
			if (eyeInputTarget != null)
			{
				eyeInputTarget.extraPriority = extraPriority;
			}
		}
	}
}
