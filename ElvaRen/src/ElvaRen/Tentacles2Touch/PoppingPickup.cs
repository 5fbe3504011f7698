/*
 * Runs a pickup that stays hidden until the player comes near, then pops up, spins and waits to be
 * grabbed or to expire. BatchUpdate, driven once per frame by the owner with a deltaTime, moves
 * the pickup through three states: waiting for Lemmy within PopUpRadius, popped (expiry count, pop
 * animation, spin and grab check), and flying to Lemmy once the base class sets isFlyingToLemmy.
 * PoppingPickupData supplies the radius, curves, particles and audio. Expiry and pickup both
 * destroy the gameObject. The spin keeps its phase in time and period and applies only the change
 * in angle each frame.
 */
using System;
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class PoppingPickup : BasePickup
	{
		/// <summary>
		/// Seconds the pickup lives after popping; -1 turns expiry off, and 0 expires it on the
		/// first popped frame.
		/// </summary>
		public float expirationTime = 5f;
		
		/// <summary>
		/// Seconds since popping, counted against expirationTime.
		/// </summary>
		private float lifeTime;
		/// <summary>
		/// Seconds since popping, counted against the pop curves' last key times.
		/// </summary>
		private float popTime;
		private bool isPopped;
		private bool isDonePopping;
	            [SerializeField]
 		protected PoppingPickupData poppingPickupData;
		/// <summary>
		/// Spin phase in seconds, kept within [0, period).
		/// </summary>
		private float time;
		/// <summary>
		/// Angle last applied by SetRotation, so the next call rotates only by the difference.
		/// </summary>
		private float rotationDegrees;
		/// <summary>
		/// Seconds per full spin; starts at 1 and is later taken from RotationPeriodCurve while
		/// expiry runs.
		/// </summary>
		private float period = 1f;
		
		protected override void Awake()
		{
			base.Awake();
			// The graphics stay hidden until PopUp, so the pickup is invisible while it waits for
			// Lemmy.
			this.gfx.SetActive(false);
		}
		
		private void PopUp()
		{
			// Restart picks a random spin phase within the current period before the popped state
			// begins.
			this.Restart();
			this.isPopped = true;
			this.isDonePopping = false;
			this.gfx.SetActive(true);
			if (this.poppingPickupData.PopParticles != null)
			{
				PoolManager.generalPool.Spawn(this.poppingPickupData.PopParticles, base.transform.position, base.transform.rotation);
			}
			this.poppingPickupData.PopAudioEvent.PostEvent();
		}
		
		protected void CheckPopDistance()
		{
			// Squared lengths avoid a square root; example: radius 3 compares against 9, so Lemmy
			// at offset (2, 0, 2), squared length 8, pops it.
			if ((Lemmy.Instance.transform.position - base.transform.position).sqrMagnitude <= this.poppingPickupData.PopUpRadius.Squared())
			{
				this.PopUp();
			}
		}
		
		public override void BatchUpdate(float deltaTime)
		{
			if (!this.isFlyingToLemmy)
			{
				if (!this.isPopped)
				{
					this.CheckPopDistance();
				}
				else
				{
					// The exact -1 check skips both the expiry count and the period update, so the
					// spin keeps its last period.
					if (this.expirationTime != -1)
					{
						this.lifeTime += deltaTime;
						if (this.lifeTime >= this.expirationTime)
						{
							this.Expire();
							return;
						}
						// Example: expirationTime 5 and lifeTime 2.5 give t = 0.5, so the spin
						// period is the curve's value at the midpoint.
						float t = this.lifeTime / this.expirationTime;
						this.period = this.poppingPickupData.RotationPeriodCurve.Evaluate(t);
					}
					if (!this.isDonePopping)
					{
						this.popTime += deltaTime;
						// The last key's time serves as the pop duration; after it the graphics
						// snap back to the origin and the pop is marked done.
						if (this.popTime < this.poppingPickupData.PopCurve[this.poppingPickupData.PopCurve.length - 1].time)
						{
							this.gfx.transform.localPosition = Vector3.up * this.poppingPickupData.PopCurve.Evaluate(this.popTime);
						}
						else
						{
							this.gfx.transform.localPosition = Vector3.zero;
							this.isDonePopping = true;
						}
						// Scale is driven only while the position pop runs, so after PopCurve ends
						// the scale stays wherever it was last set.
						if (this.popTime < this.poppingPickupData.PopScaleCurve[this.poppingPickupData.PopScaleCurve.length - 1].time)
						{
							this.gfx.transform.localScale = Vector3.one * this.poppingPickupData.PopScaleCurve.Evaluate(this.popTime);
						}
						else
						{
							this.gfx.transform.localScale = Vector3.one;
						}
					}
					this.BatchUpdateRotation(deltaTime);
					// The grab check runs only once popped, so a pickup can't be collected before
					// it appears.
					this.CheckGrabDistance();
				}
			}
			else
			{
				// Once flying, expiry, spin and pop animation stop and only the base class's
				// flight runs.
				this.UpdateFlyToLemmy(deltaTime);
			}
		}
		
		protected virtual void Expire()
		{
			if (this.poppingPickupData.ExpireParticles != null)
			{
				PoolManager.generalPool.Spawn(this.poppingPickupData.ExpireParticles, base.transform.position, base.transform.rotation);
			}
			this.poppingPickupData.ExpireAudioEvent.PostEvent();
			// The object is destroyed, not returned to the pool.
			UnityEngine.Object.Destroy(base.gameObject);
		}
		
		protected override void DoPickup()
		{
			base.DoPickup();
			UnityEngine.Object.Destroy(base.gameObject);
		}

		public void Restart()
		{
			this.time = UnityEngine.Random.Range(0f, this.period);
		}

		public void BatchUpdateRotation(float deltaTime)
		{
			this.time += deltaTime;
			// Wraps the phase; example: period 2, time 1.5, deltaTime 1 gives 2.5 % 2 = 0.5, that
			// is 90 degrees.
			this.time %= this.period;
			this.SetRotation(360f * (this.time / this.period));
		}

		public void SetRotation(float degrees)
		{
			// Rotates by the difference from the last angle; example: from 270 to 90 rotates by
			// -180 about the local up axis.
			base.transform.Rotate(Vector3.up, degrees - this.rotationDegrees, Space.Self);
			this.rotationDegrees = degrees;
		}

		#region Unity_Methods
		public override void Unity_Serialize()
		{
	 		// Field order here must match Unity_Deserialize: gfx, basePickupData, expirationTime,
	 		// poppingPickupData.
	 		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.gfx);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.basePickupData);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.expirationTime);
	 		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.poppingPickupData);
		}

		public override void Unity_Deserialize()
		{
 			this.gfx = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.GameObject;
			this.basePickupData = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as ElvaRen.Tentacles2Touch.BasePickupData;
			this.expirationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
 			this.poppingPickupData = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as ElvaRen.Tentacles2Touch.PoppingPickupData;
		}

		public override void Unity_RemapPPtrs()
		{
			if (this.gfx != null)
			{
				this.gfx = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.gfx) as UnityEngine.GameObject;
			}
			if (this.basePickupData != null)
			{
				this.basePickupData = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.basePickupData) as ElvaRen.Tentacles2Touch.BasePickupData;
			}
			if (this.poppingPickupData != null)
			{
				this.poppingPickupData = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.poppingPickupData) as ElvaRen.Tentacles2Touch.PoppingPickupData;
			}
		}
		#endregion
		
		#region RSC_Constructors
		public PoppingPickup() { }
		protected internal PoppingPickup(UIntPtr dummy) : base(dummy) { }
		public static float GetExpirationTime(object instance)
		{
			return ((PoppingPickup) instance).expirationTime;
		}

		public static void SetExpirationTime(object instance, float value)
		{
			((PoppingPickup) instance).expirationTime = (float) value;
		}

		public static unsafe long InvokeAwake(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Awake();
			return -1;
		}

		public static unsafe long InvokeBatchUpdate(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			// The one argument is a raw float deltaTime at offset 0, as in the rotation bridges
			// below.
			@this.BatchUpdate(*((float*) args));
			return -1;
		}

		public static unsafe long InvokeBatchUpdateRotation(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.BatchUpdateRotation(*((float*) args));
			return -1;
		}

		public static unsafe long InvokeCheckPopDistance(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.CheckPopDistance();
			return -1;
		}

		public static unsafe long InvokeDoPickup(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.DoPickup();
			return -1;
		}

		public static unsafe long InvokeExpire(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Expire();
			return -1;
		}

		public static unsafe long InvokePopUp(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.PopUp();
			return -1;
		}

		public static unsafe long InvokeRestart(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Restart();
			return -1;
		}

		public static unsafe long InvokeSetRotation(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.SetRotation(*((float*) args));
			return -1;
		}

		public static unsafe long InvokeUnityDeserialize(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_Deserialize();
			return -1;
		}

		public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_RemapPPtrs();
			return -1;
		}

		public static unsafe long InvokeUnitySerialize(long instance, long* args)
		{
			PoppingPickup @this = (PoppingPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_Serialize();
			return -1;
		}
		#endregion
	}
}
