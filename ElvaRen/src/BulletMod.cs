/*
 * Base for components that change a BaseBullet's flight from the same GameObject. Start looks up
 * the BaseBullet. The protected properties then forward reads and writes of lifetime,
 * lifetimeCounter, velocity and isFlying directly to it, so subclasses steer the bullet without
 * keeping their own state. A subclass that overrides Start must call base.Start before it uses the
 * properties.
 */
using UnityEngine;
using WinRTBridge;

/// <summary>
/// Guarantees that the GetComponent call in Start finds a BaseBullet.
/// </summary>
[RequireComponent(typeof(BaseBullet))]
public class BulletMod : MonoBehaviour, UnityEngine.IUnitySerializable
{
    /// <summary>
    /// Null until Start runs. Any property access before then throws a NullReferenceException.
    /// </summary>
    BaseBullet bullet;

    public BulletMod() {}

    /// <summary>
    /// These properties store nothing locally. Every read and write goes straight to the bullet.
    /// </summary>
    protected float lifetime { get { return bullet.lifetime; } set { bullet.lifetime = value; } }
    protected float lifetimeCounter { get { return bullet.lifetimeCounter; } set { bullet.lifetimeCounter = value; } }
    protected Vector3 velocity { get { return bullet.velocity; } set { bullet.velocity = value; } }
    protected bool isFlying { get { return bullet.isFlying; } set { bullet.isFlying = value; } }

    /// <summary>
    /// Virtual so that subclasses can extend startup, as long as they still call this base version.
    /// </summary>
    protected virtual void Start()
    {
        bullet = GetComponent<BaseBullet>();
    }
	
	/// <summary>
	/// There is nothing to serialize, because the only field is private and set at runtime.
	/// </summary>
	public override void Unity_Serialize() {
	}
	
	public override void Unity_Deserialize() {
	}
	
	public override void Unity_RemapPPtrs() {
	}
	
	protected internal BulletMod(System.UIntPtr dummy) : base(dummy) {}
	
	public unsafe static long InvokeGetIsFlying(long instance, long* args) {
		// The getter helpers box the property value and return a handle to it.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).isFlying);
	}
	
	public unsafe static long InvokeGetLifetime(long instance, long* args) {
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).lifetime);
	}
	
	public unsafe static long InvokeGetLifetimeCounter(long instance, long* args) {
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).lifetimeCounter);
	}
	
	public unsafe static long InvokeGetVelocity(long instance, long* args) {
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).velocity);
	}
	
	public unsafe static long InvokeSetIsFlying(long instance, long* args) {
		((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).isFlying = *(bool*)args;
		return -1L;
	}
	
	public unsafe static long InvokeSetLifetime(long instance, long* args) {
		((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).lifetime = *(float*)args;
		return -1L;
	}
	
	public unsafe static long InvokeSetLifetimeCounter(long instance, long* args) {
		((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).lifetimeCounter = *(float*)args;
		return -1L;
	}
	
	public unsafe static long InvokeSetVelocity(long instance, long* args) {
		((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).velocity = (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
		return -1L;
	}
	
	public unsafe static long InvokeStart(long instance, long* args) {
		((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1L;
	}
	
	public unsafe static long InvokeUnityDeserialize(long instance, long* args) {
		((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs(long instance, long* args) {
		((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}
	
	public unsafe static long InvokeUnitySerialize(long instance, long* args) {
		((BulletMod)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
}
