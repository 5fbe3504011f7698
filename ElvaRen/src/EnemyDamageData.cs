/*
 * Carries one hit's damage type and amount plus optional hit normal, position, dealer and taker,
 * as a value type implementing IDamageData.
 */
using UnityEngine;

public struct EnemyDamageData : IDamageData
{
    public enum DamageType
    {
        NonSpecific,
        PowerBomb,
        PowerShield,
        EyeRip
    }
    private Vector3 m_normal;
    private Vector3 m_position;
    private GameObject m_damageDealer;
    private GameObject m_damageTaker;
    public DamageType damageType;
    public int damageAmount;

    /// <summary>
    /// Defaults the remaining fields to a forward normal, zero position and no dealer or taker; set
    /// them through the properties afterwards.
    /// </summary>
    public EnemyDamageData(DamageType _damageType, int _damageAmount)
    {
        this.damageType = _damageType;
        this.damageAmount = _damageAmount;
        this.m_normal = UnityEngine.Vector3.forward;
        this.m_position = UnityEngine.Vector3.zero;
        this.m_damageDealer = null;
        this.m_damageTaker = null;
    }

    /// <summary>
    /// Being a struct, setting these properties on a copy leaves the original unchanged.
    /// </summary>
    public UnityEngine.Vector3 Normal
    {
        get
        {
            return m_normal;
        }
        set
        {
            m_normal = value;
        }
    }

    public UnityEngine.Vector3 Position
    {
        get
        {
            return m_position;
        }
        set
        {
            m_position = value;
        }
    }

    public UnityEngine.GameObject DamageDealer
    {
        get
        {
            return m_damageDealer;
        }
        set
        {
            m_damageDealer = value;
        }
    }

    public UnityEngine.GameObject DamageTaker
    {
        get
        {
            return m_damageTaker;
        }
        set
        {
            m_damageTaker = value;
        }
    }
}
