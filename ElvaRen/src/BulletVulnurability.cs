/*
 * Makes a bullet destructible. A TakeDamage message carrying EnemyDamageData makes its BaseBullet
 * explode. Start caches the BaseBullet that RequireComponent guarantees to be present.
 */
using UnityEngine;
using WinRTBridge;

[RequireComponent(typeof(BaseBullet))]
public class BulletVulnurability : MonoBehaviour, UnityEngine.IUnitySerializable
{
    private BaseBullet baseBullet;

    public BulletVulnurability() {}

    private void Start()
    {
        baseBullet = GetComponent<BaseBullet>();
    }

    /// <summary>
    /// Receives the "TakeDamage" message that BaseDamager sends. Any hit counts, because the damage
    /// values themselves are ignored.
    /// </summary>
    void TakeDamage(EnemyDamageData damageData)
    {
        baseBullet.Explode();
    }
	
	public override void Unity_Serialize() {
	}
	
	public override void Unity_Deserialize() {
	}
	
	public override void Unity_RemapPPtrs() {
	}
	
	protected internal BulletVulnurability(System.UIntPtr dummy) : base(dummy) {}
	
	public unsafe static long InvokeStart(long instance, long* args) {
		((BulletVulnurability)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1L;
	}
	
	public unsafe static long InvokeTakeDamage(long instance, long* args) {
		((BulletVulnurability)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).TakeDamage((EnemyDamageData)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}
	
	public unsafe static long InvokeUnityDeserialize(long instance, long* args) {
		((BulletVulnurability)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs(long instance, long* args) {
		((BulletVulnurability)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}
	
	public unsafe static long InvokeUnitySerialize(long instance, long* args) {
		((BulletVulnurability)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
}
