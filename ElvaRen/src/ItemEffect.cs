using System;
using ElvaRen.Framework.Localization;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// One modifier an item brings. The effect settings (EffectSetting subclasses) fold every active
/// effect of their kind into their running values; the subclasses hold the numbers.
/// </summary>
[Serializable]
public class ItemEffect : ScriptableObject, IUnitySerializable
{
	[SerializeField]
	protected LocalizedString _description;

	public ItemEffect()
	{
	}

	/// <summary>
	/// The localized description; an effect without one has none.
	/// </summary>
	public string Description
	{
		get { return _description == null ? string.Empty : _description.Text; }
	}

	/// <summary>
	/// True when the effect cannot be had yet, which blocks buying an item that carries it.
	/// </summary>
	public virtual bool IsRestricted()
	{
		return false;
	}

	/// <summary>
	/// The effect's headline number, as text.
	/// </summary>
	public virtual string GetDefaultEffectValue()
	{
		return string.Empty;
	}

	public override void Unity_Serialize()
	{
		if (_description == null)
		{
			_description = new LocalizedString();
		}
		_description.Unity_Serialize();
	}

	public override void Unity_Deserialize()
	{
		if (_description == null)
		{
			_description = new LocalizedString();
		}
		_description.Unity_Deserialize();
	}

	public override void Unity_RemapPPtrs()
	{
		if (_description != null)
		{
			_description.Unity_RemapPPtrs();
		}
	}

	protected internal ItemEffect(UIntPtr dummy) : base(dummy)
	{
	}
}
