/*
 * Destroys a GameObject once every particle system under it has finished. Update advances a
 * lifetime and stops emission when cutEmissionTime is reached or when an attached StickToTransform
 * loses its target. From then on it checks each frame whether any cached child system is still
 * alive. Static helpers add or reuse the component on an object, optionally stopping emission at
 * once or sticking it to a transform.
 */
using System;
using UnityEngine;

public class ParticleSystemDestroyer : MonoBehaviour, UnityEngine.IUnitySerializable {
	
	
	public StickToTransform stickToTransform;
	
	/// <summary>
	/// Set by Update; while true, each frame ends with the alive check.
	/// </summary>
	private bool isWaitingToDestroy;
	private ParticleSystem[] particleSystems;
	private float lifeTime;
	
	/// <summary>
	/// Seconds after Start or OnSpawn at which emission stops. The default -1 is already passed on
	/// the first Update, so emission stops on the first frame; a value of 2 waits until lifeTime
	/// reaches 2 seconds.
	/// </summary>
	public float cutEmissionTime = -1;
	
	public ParticleSystemDestroyer () {
	}
	
	void Start () {
		this.lifeTime = 0;
		// Caches the child systems; CheckForDestroy relies on this array, and Unity runs Start
		// before the first Update.
		this.particleSystems = this.GetComponentsInChildren<ParticleSystem> ();
	}
	
	void OnSpawn () {
		this.lifeTime = 0;
	}
	
	void Update () {
		this.lifeTime += Time.deltaTime;
		// Once reached, CutEmission runs again on every later frame, stopping systems that are
		// already stopped.
		if (this.lifeTime >= this.cutEmissionTime) {
			this.CutEmission ();
			this.isWaitingToDestroy = true;
		}
		
		if (this.stickToTransform != null) {
			// Unity's bool conversion on stickTo is false when the target is unset or destroyed.
			// The StickToTransform component is then destroyed, and from the next frame its
			// reference compares equal to null, so the else branch keeps waiting.
			if (!this.stickToTransform.stickTo) {
				this.CutEmission ();
				MonoBehaviour.Destroy (this.stickToTransform);
				this.isWaitingToDestroy = true;
			} // else, do nothing, wait
		} else {
			// With no StickToTransform holding the object, the alive check starts at once.
			this.isWaitingToDestroy = true;
		}
		
		if (this.isWaitingToDestroy) {
			this.CheckForDestroy ();
		}
	}
	
	void CheckForDestroy () {
		var hasAliveParticles = false;
		// IsAlive(true) also counts children of each system; with no systems at all the loop finds
		// nothing alive and the object is destroyed straight away.
		for (var i = 0; i < this.particleSystems.Length; i++) {
			if (this.particleSystems[i].IsAlive(true)) {
				hasAliveParticles = true;
			}
		}

		if (!hasAliveParticles ) {
			MonoBehaviour.Destroy(this.gameObject);
		}
	}
	
	public void CutEmission () {
		// Fetched here when CutEmission runs before Start, as in DestroyWhenDoneAndCutEmission
		// right after AddComponent.
		if (this.particleSystems == null) {
			this.particleSystems = this.GetComponentsInChildren<ParticleSystem> ();
		}
		for (var i = 0; i < this.particleSystems.Length; i++) {
			this.particleSystems[i].Stop (true);
		}
	}
	
	public static void DestroyWhenDone (GameObject gameObject) {
		
		gameObject.AddComponent<ParticleSystemDestroyer>();
	}
	
	public static void DestroyWhenDoneAndCutEmission (GameObject gameObject) {
		var destroyer = gameObject.AddComponent<ParticleSystemDestroyer>();
		destroyer.CutEmission ();
	}
	
	public static void StickToTransformAndCutWhenDestroyed (GameObject gameObject, Transform stickTo) {
		// Reuses an existing destroyer so that calling this twice does not add a second one.
		var destroyer = gameObject.GetComponent<ParticleSystemDestroyer>(); 
		if (destroyer == null) {
			destroyer = gameObject.AddComponent<ParticleSystemDestroyer>();
		}
		
		destroyer.stickToTransform = StickToTransform.StickTo (gameObject, stickTo);
	}
	
    public override void Unity_Serialize() {
        // Writes the StickToTransform reference, then the cut time. Unity_Deserialize reads them
        // in the same order, and Unity_RemapPPtrs swaps the reference for the remapper's
        // replacement.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.stickToTransform);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.cutEmissionTime);
    }

    public override void Unity_Deserialize() {
        this.stickToTransform = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as StickToTransform;
        this.cutEmissionTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
    }

    public override void Unity_RemapPPtrs() {
        if (this.stickToTransform != null) {
            this.stickToTransform = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.stickToTransform) as StickToTransform;
        }
    }

    protected internal ParticleSystemDestroyer(UIntPtr dummy) : base(dummy) {
    }
    public static float GetCutEmissionTime(object instance) {
        return ((ParticleSystemDestroyer)instance).cutEmissionTime;
    }

    public static void SetCutEmissionTime(object instance, float value) {
        ((ParticleSystemDestroyer)instance).cutEmissionTime = value;
    }

    public static unsafe long CheckForDestroyInterop(long instance, long* args) {
        ((ParticleSystemDestroyer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CheckForDestroy();
        return -1;
    }

    public static unsafe long CutEmissionInterop(long instance, long* args) {
        ((ParticleSystemDestroyer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CutEmission();
        return -1;
    }

    public static unsafe long DestroyWhenDoneInterop(long instance, long* args) {
        DestroyWhenDone(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1;
    }

    public static unsafe long DestroyWhenDoneAndCutEmissionInterop(long instance, long* args) {
        DestroyWhenDoneAndCutEmission(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1;
    }

    public static unsafe long OnSpawnInterop(long instance, long* args) {
        ((ParticleSystemDestroyer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnSpawn();
        return -1L;
    }

    public static unsafe long StartInterop(long instance, long* args) {
        ((ParticleSystemDestroyer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long StickToTransformAndCutWhenDestroyedInterop(long instance, long* args) {
        StickToTransformAndCutWhenDestroyed(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))), ((global::UnityEngine.Transform)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+1))));
        return -1;
    }

    public static unsafe long DeserializeInterop(long instance, long* args) {
        ((ParticleSystemDestroyer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long RemapPPtrsInterop(long instance, long* args) {
        ((ParticleSystemDestroyer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long SerializeInterop(long instance, long* args) {
        ((ParticleSystemDestroyer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    public static unsafe long UpdateInterop(long instance, long* args) {
        ((ParticleSystemDestroyer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
        return -1L;
    }

}
