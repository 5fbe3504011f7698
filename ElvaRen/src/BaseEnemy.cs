/*
 * Tracks every enabled enemy in one shared static list and turns the eye container on the same
 * GameObject into hit sounds, death handling and bomb explosions. Awake caches the
 * EnemyEyeContainer, and the eye count, invincibility and explosion calls all go through it, so
 * those calls need Awake to have run first. An eye loss plays a damage sound unless the enemy is
 * already dead. When the container dies, the last damage type is mapped to a death reason and
 * passed to Die, which marks the enemy dead before announcing it. The remaining members write,
 * read and remap the serialized fields, and expose methods to callers that pass GC handles.
 */
using System;
using System.Collections.Generic;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;
using UnityEngine;
using ElvaRen.Framework;
using UnityEngine.Serialization;
using WinRTBridge;

public class BaseEnemy : MonoBehaviour, IBombTarget, IUnitySerializable
{
    /// <summary>
    /// Shared by all BaseEnemy instances, including subclasses; 50 is only the initial capacity,
    /// and the list grows past it.
    /// </summary>
    private static readonly List<BaseEnemy> activeEnemies = new List<BaseEnemy>(50);
    private EnemyEyeContainer eyeContainer;
    public FabricAudioEventTrigger takeDamageSoundEvent;
    public FabricAudioEventTrigger deathSoundEvent;
    public EnemyType connectedType;
    private bool _isDead;
    private EnemyDeathReason deathReason;

    public BaseEnemy()
    {
    }

    /// <summary>
    /// Reachable only through an IBombTarget reference; it returns the eye count that
    /// ExplodeAllEyes read before any damage was applied.
    /// </summary>
    int IBombTarget.Explode()
    {
        return ExplodeAllEyes();
    }

    /// <summary>
    /// Returns the shared static list itself, not a copy, so callers see later additions and
    /// removals.
    /// </summary>
    public static List<BaseEnemy> ActiveEnemies
    {
        get
        {
            return activeEnemies;
        }
    }

    public static int ActiveCreatureCount
    {
        get
        {
            return activeEnemies.Count;
        }
    }

    /// <summary>
    /// When no EnemyType is assigned, this logs an error and falls back to the GameObject name.
    /// </summary>
    public string enemyKey
    {
        get
        {
            if (connectedType == null)
            {
                Debug.LogError("Enemy prefab " + name + " does not have a connected EnemyType. THIS IS VERY BAD!!!!");
                return name;
            }
            else
            {
                return connectedType.enemyKey;
            }
        }
    }

    public bool IsDead
    {
        get
        {
            return _isDead;
        }
    }

    public EnemyDeathReason DeathReason
    {
        get
        {
            return deathReason;
        }
        private set
        {
            deathReason = value;
        }
    }

    /// <summary>
    /// GetComponent looks only on this GameObject; without an EnemyEyeContainer there, eyeContainer
    /// stays null and SetInvincible, GetEyeCount and the explode methods dereference null.
    /// </summary>
    private void Awake()
    {
        eyeContainer = GetComponent<EnemyEyeContainer>();
    }

    protected virtual void OnEyeContainerEyeLoss(EnemyEyeContainer container)
    {
        // Once the enemy is dead, further eye losses play no damage sound.
        if (_isDead)
        {
            return;
        }
        takeDamageSoundEvent.PostEvent(gameObject);
    }

    private void OnEnable()
    {
        activeEnemies.Add(this);
    }

    private void OnDisable()
    {
        activeEnemies.RemoveSwapLast(this);
    }

    protected void OnEyeContainerDeath(EnemyEyeContainer container)
    {
        // Only PowerBomb and EyeRip damage map to a specific reason, and any other last damage
        // type gives notSpecified; this handler never produces autoClaw or shieldSpikes.
        EnemyDeathReason deathReason = EnemyDeathReason.notSpecified;
        if (container.LastDamageData.damageType == EnemyDamageData.DamageType.PowerBomb)
        {
            deathReason = EnemyDeathReason.powerBomb;
        }
        else if (container.LastDamageData.damageType == EnemyDamageData.DamageType.EyeRip)
        {
            deathReason = EnemyDeathReason.allEyesRipped;
        }
        Die(deathReason);
    }

    public void Die(EnemyDeathReason deathReason)
    {
        // The flag and reason are set before the sound and both messages, so every receiver of
        // OnEnemyDeath or EnemyDeath already sees IsDead true and the final DeathReason.
        _isDead = true;
        DeathReason = deathReason;
        deathSoundEvent.PostEvent(gameObject);
        // DontRequireReceiver keeps Unity from reporting an error when no component on this
        // GameObject handles OnEnemyDeath.
        gameObject.SendMessage("OnEnemyDeath", this, SendMessageOptions.DontRequireReceiver);
        MessageSystem.Send(new EnemyDeath(this), null);
    }

    public void SetInvincible(bool invincible)
    {
        eyeContainer.SetInvincible(invincible);
    }

    public int ExplodeAllEyes()
    {
        // Example: with 3 eyes, the damage is PowerBomb with amount 3 and the method returns 3;
        // the count is read before ExplodeEyes changes anything.
        int eyeCount = GetEyeCount();
        EnemyDamageData damageData = new EnemyDamageData(EnemyDamageData.DamageType.PowerBomb, eyeCount);
        ExplodeEyes(damageData);
        return eyeCount;
    }

    public void ExplodeEyes(EnemyDamageData damageData)
    {
        // Runs at most one pass per eye, rereading Count each time, and stops early once the
        // remaining damage is 0 or ExplodeOneEye returns false. Passing by ref lets ExplodeOneEye
        // change the damage that the next pass checks, and damage of 0 at the start explodes
        // nothing.
        for (int eyeIndex = 0; eyeIndex < eyeContainer.Eyes.Count; eyeIndex++)
        {
            if (damageData.damageAmount == 0)
            {
                return;
            }

            bool failedToExplodeFurther = !eyeContainer.ExplodeOneEye(ref damageData);
            if (failedToExplodeFurther)
            {
                return;
            }
        }
    }

    public int GetEyeCount()
    {
        return eyeContainer.Eyes.Count;
    }

    /// <summary>
    /// Null audio triggers are replaced with empty ones before writing, so the nested write always
    /// has an object; the write order here must match Unity_Deserialize.
    /// </summary>
    public override void Unity_Serialize()
    {
        if (takeDamageSoundEvent == null)
        {
            takeDamageSoundEvent = new FabricAudioEventTrigger(null);
        }
        takeDamageSoundEvent.Unity_Serialize();
        if (deathSoundEvent == null)
        {
            deathSoundEvent = new FabricAudioEventTrigger(null);
        }
        deathSoundEvent.Unity_Serialize();
        SerializedStateWriter.Instance.WriteUnityEngineObject(connectedType);
    }

    /// <summary>
    /// Reads in the order the serializer wrote: damage sound, death sound, then the EnemyType
    /// reference.
    /// </summary>
    public override void Unity_Deserialize()
    {
        if (takeDamageSoundEvent == null)
        {
            takeDamageSoundEvent = new FabricAudioEventTrigger(null);
        }
        takeDamageSoundEvent.Unity_Deserialize();
        if (deathSoundEvent == null)
        {
            deathSoundEvent = new FabricAudioEventTrigger(null);
        }
        deathSoundEvent.Unity_Deserialize();
        connectedType = SerializedStateReader.Instance.ReadUnityEngineObject() as EnemyType;
    }

    public override void Unity_RemapPPtrs()
    {
        if (takeDamageSoundEvent != null)
        {
            takeDamageSoundEvent.Unity_RemapPPtrs();
        }
        if (deathSoundEvent != null)
        {
            deathSoundEvent.Unity_RemapPPtrs();
        }
        // Casting to object makes this a plain reference check that skips UnityEngine.Object's
        // overloaded ==, so a reference to a destroyed object is still remapped.
        if ((object)connectedType != null)
        {
            connectedType = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(connectedType) as EnemyType;
        }
    }

    protected internal BaseEnemy(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Each Invoke method below turns the instance handle back into this BaseEnemy and calls the
    /// matching member. It returns -1 for void members, or otherwise a GC handle to the boxed
    /// result.
    /// </summary>
    public static unsafe long InvokeAwake(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).Awake();
        return -1L;
    }

    /// <summary>
    /// The first argument slot is read as a 32-bit int and cast straight to EnemyDeathReason.
    /// </summary>
    public static unsafe long InvokeDie(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).Die((EnemyDeathReason)(*(int*)args));
        return -1L;
    }

    public static unsafe long InvokeExplodeAllEyes(long instance, long* args)
    {
        BaseEnemy enemy = (BaseEnemy)GCHandledObjects.GCHandleToObject(instance);
        return GCHandledObjects.ObjectToGCHandle(enemy.ExplodeAllEyes());
    }

    /// <summary>
    /// The first argument slot holds a GC handle to the EnemyDamageData.
    /// </summary>
    public static unsafe long InvokeExplodeEyes(long instance, long* args)
    {
        BaseEnemy enemy = (BaseEnemy)GCHandledObjects.GCHandleToObject(instance);
        enemy.ExplodeEyes((EnemyDamageData)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeGetActiveCreatureCount(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(ActiveCreatureCount);
    }

    public static unsafe long InvokeGetDeathReason(long instance, long* args)
    {
        BaseEnemy enemy = (BaseEnemy)GCHandledObjects.GCHandleToObject(instance);
        return GCHandledObjects.ObjectToGCHandle(enemy.DeathReason);
    }

    public static unsafe long InvokeGetEnemyKey(long instance, long* args)
    {
        BaseEnemy enemy = (BaseEnemy)GCHandledObjects.GCHandleToObject(instance);
        return GCHandledObjects.ObjectToGCHandle(enemy.enemyKey);
    }

    public static unsafe long InvokeGetIsDead(long instance, long* args)
    {
        BaseEnemy enemy = (BaseEnemy)GCHandledObjects.GCHandleToObject(instance);
        return GCHandledObjects.ObjectToGCHandle(enemy.IsDead);
    }

    public static unsafe long InvokeGetEyeCount(long instance, long* args)
    {
        BaseEnemy enemy = (BaseEnemy)GCHandledObjects.GCHandleToObject(instance);
        return GCHandledObjects.ObjectToGCHandle(enemy.GetEyeCount());
    }

    public static unsafe long InvokeOnDisable(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).OnDisable();
        return -1L;
    }

    public static unsafe long InvokeOnEnable(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).OnEnable();
        return -1L;
    }

    public static unsafe long InvokeOnEyeContainerDeath(long instance, long* args)
    {
        BaseEnemy enemy = (BaseEnemy)GCHandledObjects.GCHandleToObject(instance);
        enemy.OnEyeContainerDeath((EnemyEyeContainer)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeOnEyeContainerEyeLoss(long instance, long* args)
    {
        BaseEnemy enemy = (BaseEnemy)GCHandledObjects.GCHandleToObject(instance);
        enemy.OnEyeContainerEyeLoss((EnemyEyeContainer)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long WriteDeathReasonBridge(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).DeathReason = (EnemyDeathReason)(*(int*)args);
        return -1L;
    }

    /// <summary>
    /// Only the first byte of the argument is read; any nonzero value means invincible.
    /// </summary>
    public static unsafe long InvokeSetInvincible(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).SetInvincible(*(sbyte*)args != 0);
        return -1L;
    }

    public static unsafe long InvokeBaseUnityDeserialize(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeBaseUnityRemapPPtrs(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeBaseUnitySerialize(long instance, long* args)
    {
        ((BaseEnemy)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    /// <summary>
    /// Callers of InvokeDie and WriteDeathReasonBridge pass these values as raw ints, so reordering
    /// the members changes what each incoming number means.
    /// </summary>
    public enum EnemyDeathReason
    {
        notSpecified,
        allEyesRipped,
        powerBomb,
        autoClaw,
        shieldSpikes
    }
}
