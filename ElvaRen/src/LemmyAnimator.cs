/*
 * Drives Lemmy's Animator from game messages and per-frame state. Message handlers set bool
 * parameters through PlayAnim, which queues a reset for most of them, and Update applies each
 * queued reset two frames later. Each enabled frame, Update also rotates Lemmy toward his path
 * rotation, or briefly toward a grabbed eye. It then publishes his up vector to shaders, gates
 * chew particle emission and blends the idle weight from the active powers. Awake disables the
 * component, and only the LemmySpawned message enables it.
 */
using UnityEngine;
using System.Collections.Generic;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.ItemMessages;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;

[RequireComponent(typeof(LemmyPowers), typeof(LemmyTentacleLogic))]
public class LemmyAnimator : MonoBehaviour {
	public LemmyAnimator()
	{
	}

	protected internal LemmyAnimator(System.UIntPtr dummy) : base(dummy)
	{
	}

	
	#region members
	/// <summary>
	/// Parameter hashes are computed once in Awake, so per-frame Animator calls avoid string
	/// lookups.
	/// </summary>
	private int DoBombHash, FullHeartHash, SpawnHash, GoToIdleHash, GrabEyeHash,
		TakeBasicDamageHash, DoPickupHash, chewParticlesEmitHash, idleWeightHash, SqrVelHash;
	private int LemmyUpShaderProperty;
	
	public Animator animator;
	private new Rigidbody rigidbody;
	private Transform transform;
	private LemmyTentacleLogic tentacleLogic;
	private LemmyPowers powers;
	
	private Transform	rotatingTowards;
	/// <summary>
	/// A rotationDuration of -1 marks that no eye-facing turn is in progress; OnGrabbedEye sets it
	/// and Update clears it.
	/// </summary>
	private float		rotationDuration = -1, rotationTime;
	
	private ParticleSystem chewParticles;
	
	private float idleBlendTreeFloat = 0;

	/// <summary>
	/// Pending bool resets queued by PlayAnim and drained in Update.
	/// </summary>
	private List<RevertInfo> reverts = new List<RevertInfo>();
	
	#endregion
	
	#region Initialize
	void Awake()
	{
		DoBombHash = Animator.StringToHash("DoBomb");
		FullHeartHash = Animator.StringToHash("fullHeart");
		SpawnHash = Animator.StringToHash("Spawn");
		GoToIdleHash = Animator.StringToHash("GoToIdle");
		GrabEyeHash = Animator.StringToHash("GrabEye");
		TakeBasicDamageHash = Animator.StringToHash("TakeBasicDamage");
		DoPickupHash = Animator.StringToHash("DoPickup");
		chewParticlesEmitHash = Animator.StringToHash("chewParticlesEmit");
		idleWeightHash = Animator.StringToHash("idleWeight");
		SqrVelHash = Animator.StringToHash("SqrVel");
		
		LemmyUpShaderProperty = Shader.PropertyToID("_LemmyUp");
		
		if (animator == null) animator = GetComponentInChildren<Animator>();
		rigidbody = base.rigidbody;
		
		// Layers 1 to 4 are forced to full weight so their states are not blended out.
		animator.SetLayerWeight(1, 1);
		animator.SetLayerWeight(2, 1);
		animator.SetLayerWeight(3, 1);
		animator.SetLayerWeight(4, 1);
		
		transform = base.transform;
		tentacleLogic = this.GetComponent<LemmyTentacleLogic>();
		powers = this.GetComponent<LemmyPowers>();
		
		MessageSystem.Register<LemmyFullHeart>(OnLemmyFullHeart, this);
		MessageSystem.Register<BombActivated>(LemmyPowerBomb, this);
		MessageSystem.Register<LemmyDamage>(OnLemmyDamaged, this);
		MessageSystem.Register<PickedUp>(OnItemPickedUp, this);
		MessageSystem.Register<GrabbedEye>(OnGrabbedEye, this);
		MessageSystem.Register<ChewedEye>(OnChewedEye, this);
		MessageSystem.Register<LemmySpawned>(OnSpawned, this);

		// Until then Update does not run, so neither rotation nor reverts are processed.
		this.enabled = false;		// disabled until lemmy is spawned and exclsively controlled by the tentacles
	}
	
	void OnDestroy()
	{
		MessageSystem.UnRegister<BombActivated>(LemmyPowerBomb);
		MessageSystem.UnRegister<LemmyFullHeart>(OnLemmyFullHeart);
		MessageSystem.UnRegister<LemmyDamage>(OnLemmyDamaged);
		MessageSystem.UnRegister<PickedUp>(OnItemPickedUp);
		MessageSystem.UnRegister<GrabbedEye>(OnGrabbedEye);
		MessageSystem.UnRegister<ChewedEye>(OnChewedEye);
	}
	
	#endregion
	
	#region Message Handling
	public void LemmyPowerBomb(BombActivated message)
	{
		PlayAnim(DoBombHash, true, true);
	}
	
	public void OnLemmyFullHeart(LemmyFullHeart message)
	{
		PlayAnim(FullHeartHash, true, true);
	}
	
	void OnSpawned(LemmySpawned message)
	{
		this.enabled = true;
	}

	public void Spawn(){
		PlayAnim(SpawnHash, true, true);
	}
	
	public void Idle(){
		PlayAnim(GoToIdleHash, true, false);
	}
	
	void OnChewedEye (ChewedEye message)
	{
		EnemyEye eye = message.Eye;
		Transform chewLocation = tentacleLogic.chewLocation;
		
		if (eye.chewEyeSplatParticlesPrefab != null){
			chewParticles = PoolManager.generalPool.Spawn (eye.chewEyeSplatParticlesPrefab,
				chewLocation.position,
				chewLocation.rotation);
			
			StickToTransform.StickTo(chewParticles.gameObject, chewLocation);
		}
	}
	
	void OnGrabbedEye(GrabbedEye message){
		PlayAnim(GrabEyeHash, true, true);
		rotatingTowards = message.Eye.transform;
		// The turn toward the eye lasts 0.25 s; resetting rotationTime restarts the blend from the
		// path rotation.
		rotationDuration = .25f;
		rotationTime = 0;
	}
	
	void OnLemmyDamaged(LemmyDamage message)
	{
		if (message.Damage.damage > 0)
		{
			PlayAnim(TakeBasicDamageHash, true, true);
		}
	}
	
	void OnItemPickedUp(PickedUp message)
	{
		PlayAnim(DoPickupHash, true, true);
	}
	
	#endregion
	
	/// <summary>
	/// Because this is a struct, the incremented counter survives only because Update writes the
	/// copy back into the list.
	/// </summary>
	public struct RevertInfo{
		public int parameter;
		public bool value;
		public int framesSinceTriggered;
		
		public RevertInfo(int parameter, bool value){
			this.parameter = parameter;
			this.value = value;
			framesSinceTriggered = 0; 
		}
		
		/// <summary>
		/// Returns true on the second call: the first raises the counter to 1, and the second
		/// raises it to 2, applies the stored value and tells the caller to drop the entry.
		/// </summary>
		public bool Update(LemmyAnimator animator){
			framesSinceTriggered++;
			if (framesSinceTriggered>1){
				animator.animator.SetBool(parameter, value);
				return true;
			}
			return false;
		}
	}
	
	private void PlayAnim(int parameter, bool value, bool revertOnComplete)
	{
		// The stored revert value is the opposite of value, so a true trigger is later reset to
		// false.
		bool revertValue = false;
		if (!value) revertValue = true;
		
		animator.SetBool(parameter, value);
		if (revertOnComplete){
			reverts.Add(new RevertInfo(parameter, revertValue));
		}
	}
	
	void Update()
	{
		if (!animator.gameObject.activeInHierarchy){
			return;
		}
		
		// The default facing is the path's current world rotation combined with the camera's Lemmy
		// offset.
		Quaternion lookRotation = Lemmy.Instance.positionOnMainPath.CurrentWorldRotation ()
									* MainCamera.Instance.LemmyRotationOffset;
		if (rotatingTowards && rotationDuration != -1)
		{		
			rotationTime += Time.deltaTime;
			if (rotationTime > rotationDuration)
			{
				rotationDuration = -1;
				rotatingTowards = null;
				rotationTime = 0;
			}
			else
			{
				Quaternion lookTowardsEye = Quaternion.LookRotation(rotatingTowards.position-transform.position,
																	transform.up);
				// Blends by the elapsed fraction of the turn, so 0.125 s into a 0.25 s turn gives
				// a halfway mix of path and eye rotations.
				transform.rotation = Quaternion.Lerp(lookRotation, lookTowardsEye, rotationTime/rotationDuration);
			}
		}
		else
		{
			// Eases toward the path rotation by deltaTime*5 each frame, so the approach speed
			// depends on frame time.
			transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime*5f);
		}
		
		Shader.SetGlobalVector(LemmyUpShaderProperty, transform.up);
		
		if (chewParticles != null){
			// Emission is on only while the Animator's float curve is at least 1.
			chewParticles.enableEmission = (animator.GetFloat(chewParticlesEmitHash) >= 1) ? true : false;
		}
		
		// Iterating backwards keeps indices valid when RemoveAt shifts later entries.
		for (int i=reverts.Count-1; i>=0; i--){
			RevertInfo r = reverts[i];
			if (r.Update(this)) reverts.RemoveAt(i);
			else reverts[i] = r;
		}
		
		float desiredIdleValue = 0;
		// Targets are 1 for autoClaw alone, 2 for shield alone, 1.5 for both and 0 for neither.
		if (powers.autoClaw.IsActive && !powers.shield.IsActive) desiredIdleValue = 1;
		else if (!powers.autoClaw.IsActive && powers.shield.IsActive) desiredIdleValue = 2;
		else if (powers.autoClaw.IsActive && powers.shield.IsActive) desiredIdleValue = 1.5f;
		
		// When returning to 0 from above 1, the value is driven up toward 3 instead of back
		// through 1. For example, from 2 it climbs to about 2.995, and once it is within 0.01 of 3
		// it snaps to 0.
		if (idleBlendTreeFloat > 1 && desiredIdleValue == 0){
			//If we're transitioning to the simple idle from one of the others, 
			//manually cycle through blend tree stages if we're close.
			//We only have 3 stages, so we can just check those two.
			if (3-idleBlendTreeFloat < 0.01f){
				idleBlendTreeFloat = 0;
			}else{
				desiredIdleValue = 3;
			}
		}
		
		// With a t of deltaTime*10, at 60 fps t is about 0.167, so moving from 0 toward 1 reaches
		// about 0.167 after the first frame.
		idleBlendTreeFloat = Mathf.Lerp(idleBlendTreeFloat, desiredIdleValue, Time.deltaTime*10);
		
		animator.SetFloat(idleWeightHash, idleBlendTreeFloat);
		
		// Squared speed avoids a square root.
		animator.SetFloat(SqrVelHash, rigidbody.velocity.sqrMagnitude);
	}
}
