/*
 * Delivers damage by sending a "TakeDamage" message with a payload to target GameObjects. Damage
 * and DamageFromTo hit a single target. ExplosionDamage hits every collider in a sphere and points
 * each payload's Normal away from the blast centre. AverageContact derives a Normal from collision
 * contact points. Two static fields are shared by every call. They ensure that an object is hit at
 * most once per outermost explosion, even when further ExplosionDamage calls run while one is in
 * progress.
 */
using UnityEngine;
using System.Collections.Generic;
using WinRTBridge;

public class BaseDamager : MonoBehaviour, UnityEngine.IUnitySerializable
{

    public BaseDamager() {}

    /// <summary>
    /// The dealer passed on is this component's own GameObject.
    /// </summary>
    protected void Damage<T>(GameObject target, T damageData) where T : IDamageData
    {
        DamageFromTo<T>(gameObject, target, damageData);
    }

    /// <summary>
    /// Objects already hit during the current outermost explosion. The list is emptied only when
    /// the call that started the explosion finishes.
    /// </summary>
    static List<GameObject> explodedDuringThisExplosion = new List<GameObject>();
    static bool explosionInProgress = false;

    public static void ExplosionDamage<T>(GameObject dealer, T damageData, Vector3 position, float radius, LayerMask layerMask)
        where T : IDamageData
    {
        //Start of an explosion
        bool finishedExplosion = (explosionInProgress == false);
        explosionInProgress = true;

        Collider[] colliders = Physics.OverlapSphere(position, radius, layerMask);
        for (int i = 0; i < colliders.Length; i++)
        {
            // The dealer is never damaged by its own blast.
            if (colliders[i].gameObject == dealer.gameObject) continue;
            if (explodedDuringThisExplosion.Contains(colliders[i].gameObject)) continue;
            explodedDuringThisExplosion.Add(colliders[i].gameObject);

            // For a struct T, this copy gives each target its own Normal. For a class T, every
            // target gets the same object, and its Normal is overwritten on each pass.
            T explosionDamageData = damageData;

            explosionDamageData.Normal = (colliders[i].transform.position - position).normalized;

            DamageFromTo<T>(dealer, colliders[i].gameObject, explosionDamageData);
        }

        //Stop the explosion
        if (finishedExplosion)
        {
            explosionInProgress = false;
            explodedDuringThisExplosion.Clear();
        }
    }

    public static void DamageFromTo<T>(GameObject dealer, GameObject target, T damageData)
        where T : IDamageData
    {
        // Unity's bool conversion is false for null or destroyed objects, so such targets are
        // skipped.
        if (target)
        {
            // DontRequireReceiver means targets without a TakeDamage method are ignored silently.
            // The dealer itself is not passed along in the message.
            target.SendMessage("TakeDamage", damageData, SendMessageOptions.DontRequireReceiver);
        }
    }

    //Takes the info of the collision and returns the average normal of collision
    //for ex. Ship crashes to the ground, where the ground has a slope of 10%:
    //the normal that should be used should be as much as the slope
    public static void AverageContact<T>(ContactPoint[] contacts, ref T damageData) where T : IDamageData
    {
        // For example, contact normals (0,1,0) and (1,0,0) sum to (1,1,0) and normalize to about
        // (0.71,0.71,0). An empty array leaves the Normal at zero. Passing by ref keeps the change
        // when T is a struct.
        damageData.Normal = Vector3.zero;

        for (int i = 0; i < contacts.Length; i++)
        {
            damageData.Normal += contacts[i].normal;
        }
        damageData.Normal = damageData.Normal.normalized;
    }

    public override void Unity_Serialize() {
	}
	
	public override void Unity_Deserialize() {
	}
	
	public override void Unity_RemapPPtrs() {
	}
	
	protected internal BaseDamager(System.UIntPtr dummy) : base(dummy) {}
	
	public unsafe static long InvokeUnityDeserialize(long instance, long* args) {
		((BaseDamager)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs(long instance, long* args) {
		((BaseDamager)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}
	
	public unsafe static long InvokeUnitySerialize(long instance, long* args) {
		((BaseDamager)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
}
