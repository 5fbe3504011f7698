/*
 * Drives a claw at the end of a tentacle through a state machine: hidden in the body, appearing,
 * idle, shooting at a target, ripping an eye out, eating it, bouncing off an obstacle, or reaching
 * toward a target that is too far away. Create instantiates the prefab, builds an on-body anchor
 * under root, then calls Initialize, which registers the states, chains their durations and next
 * states, spawns the physics rig and starts hidden. ShootForTarget is the main entry point; it
 * picks the random pull magnitudes that the shooting, ripping and out-of-reach updates use to
 * curve the claw's path. Those states share target, eyeBeingRipped and the two orthogonal rip
 * directions, and most updates move the claw and then redraw the tentacle from the anchor to the
 * claw.
 */
using UnityEngine;

using ElvaRen.Framework;
using LemmyMessages = ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Tentacles2Touch;
using SessionMessages = ElvaRen.Messages.Tentacles2Touch.SessionMessages;

public class Claw : FSMMecanim
{
	public FabricAudioEventTrigger audioEvent_Shoot = null;
	public FabricAudioEventTrigger audioEvent_Connect = null;
	
	private FSMState hideInBodyState;
	private FSMMecanimState appearingState;
	private FSMMecanimState idleState;
	private FSMMecanimState bounceState;
	private FSMMecanimState shootingForTargetState;
	private FSMMecanimState eatingEyeState;
	private FSMMecanimState rippingEyeState;
	private FSMMecanimState eyeOutOfReachState;

	private Vector3 shootForTargetStartPosition;

	public ParticleSystem clawBounceParticles;

	LemmyTentacleLogic tentacleLogic;
		
	public ClawRig clawRigPrefab;
	private ClawRig clawRig;
	public Transform root;
	private Transform onBodyRoot;
	private InputTarget target;
	public Tentacle tentacle;
	private bool _ghostClaw = false;
	public bool GhostClaw
	{
		get
		{
			return _ghostClaw;
		}
		set
		{
			_ghostClaw = value;
		}
	}
	
	/// <summary>
	/// True only in the idle, reaching-out-of-reach and bouncing states; false while hidden,
	/// appearing, shooting, ripping or eating.
	/// </summary>
	public bool isAvailable
	{
		get
		{
			return (currentState == idleState || currentState == eyeOutOfReachState || currentState == bounceState);
		}
	}
	
	public bool isShootingForTarget
	{
		get
		{
			return (currentState == shootingForTargetState);
		}
	}
	
	/// <summary>
	/// Base rip distance plus the claw setting's extra range. For example, 20 + 5 gives 25.
	/// ShootForTarget and EyeOutOfReachUpdate compare the distance from Lemmy to the target against
	/// this value.
	/// </summary>
	public float RipDistance
	{
		get
		{
            return TweakableData.Instance.ripDistance + clawSettings.extraRange;
		}
	}
	
	/// <summary>
	/// ShootForTarget and EyeOutOfReachEnter overwrite both magnitudes, so these starting values
	/// only hold until the first shot.
	/// </summary>
	private float verticalPullMagnitude = 4.0f;
	private float horizontalPullMagnitude = 2.0f;
	Vector3 ripDirOrthogonalHorizontal;
	Vector3 ripDirOrthogonalVertical;

	public AnimationCurve forwardRipCurve = null;
	public AnimationCurve pullBackRipCurve = null;
	public AnimationCurve forwardVerticalRipCurve = null;
	public AnimationCurve pullBackVerticalRipCurve = null;
	public AnimationCurve forwardHorizontalRipCurve = null;
	public AnimationCurve pullBackHorizontalRipCurve = null;
	public AnimationCurve outOfReachCurve = null;
	public AnimationCurve outOfReachCurveHorizontal = null;
	public AnimationCurve outOfReachCurveVertical = null;
	public AnimationCurve bounceCurve = null;
	public AnimationCurve bounceCurveNormal = null;
	
	private Vector3 bounceNormal;
	private Vector3 bouncePosition;

	/// <summary>
	/// Flips between 1 and -1 on each ShootForTarget, so successive shots curve to alternating
	/// sides.
	/// </summary>
	private int ripDirSign = 1;
	
	/// <summary>
	/// Hides Component.transform. Create assigns it before Initialize, because entering the hidden
	/// state already moves it.
	/// </summary>
	private new Transform transform;
	public Animator clawAnimator;
	public Transform clawGrabPosition;
	private Quaternion rigRotation;
	private Vector3 eyeRipPosition;
	private EnemyEye eyeBeingRipped;

	#region Tentacle drawing.
	public Tentacle tentaclePrefab;
	/// <summary>
	/// A value of 1000 or more makes UpdateIdle pass it unchanged. Below 1000, UpdateIdle ramps it
	/// with state time. EatingEyeUpdate sets it to 0 so the tentacle re-eases after an eye
	/// vanishes.
	/// </summary>
	private float applyToTentacleSpeed = 1000.0f;
	#endregion
	
	private ClawSettings clawSettings;
	
	/// <summary>
	/// Lazily creates the connector object on first read.
	/// </summary>
	private GameObject connector
	{
		get
		{
			if (_connector == null)
			{
				CreateNewConnector();
			}
			return _connector;
		}
	}
	
	private GameObject _connector;

	private Vector3 localEyeEndPosition;

	public void CreateNewConnector()
	{
		if(!_connector)
		{
			_connector = new GameObject();
		}	
	}
	
	/// <summary>
	/// Uses the identity rig rotation and the Resources prefab.
	/// </summary>
	public static Claw Create(Transform root, LemmyTentacleLogic tentacleLogic, Tentacle tentacle)
	{
		return Create(root, tentacleLogic, Quaternion.identity, tentacle);
	}
	
	public static Claw Create(Transform root, LemmyTentacleLogic tentacleLogic, Quaternion rigRotation, Tentacle tentacle)
	{
		return Create((Claw)Resources.Load("Gameplay/RSC_Claw", typeof(Claw)), root, tentacleLogic, rigRotation, tentacle);
	}
	
	public static Claw Create(Claw clawPrefab, Transform root, LemmyTentacleLogic tentacleLogic, Quaternion rigRotation, Tentacle tentacle)
	{
		// The order matters. root, tentacle, onBodyRoot, rigRotation and transform must all be set
		// before Initialize, which places the rig from root and rigRotation and enters the hidden
		// state using onBodyRoot, transform and tentacle. tentacleLogic is only read later, in rip
		// enter and eat enter.
		Claw claw = (Claw)GameObject.Instantiate(clawPrefab);
		DontDestroyOnLoad(claw);
		claw.name = "_Claw";
		claw.root = root;
		claw.tentacle = tentacle;
		OrganizeSceneHierachy.MoveToLemmyGFX(claw.gameObject);
		OrganizeSceneHierachy.MoveToLemmyGFX(tentacle.gameObject);
		claw.onBodyRoot = new GameObject().transform;
		claw.onBodyRoot.name = "Claw_onBodyRoot";
		claw.onBodyRoot.parent = claw.root;
		claw.onBodyRoot.localPosition = Vector3.zero;
		claw.rigRotation = rigRotation;
		claw.transform = claw.gameObject.transform;
		claw.Initialize();
		claw.tentacleLogic = tentacleLogic;
		return claw;
	}
	
	/// <summary>
	/// Builds the state graph. Appearing goes to idle after 0 s, shooting goes to ripping, ripping
	/// goes to eating, and reaching-out-of-reach goes to idle after 1.6 s. Appearing also runs
	/// UpdateIdle in late update so the tentacle follows the rig from the first frame.
	/// </summary>
	public void Initialize()
	{
		
		clawSettings = EffectSetting<ClawSettings, ClawEffect>.Get();
		
		hideInBodyState = 	AddStateToList(new FSMState(this, "HideInBody", UpdateHideInBody, EnterHideInBody, ExitHideInBody));
		appearingState = 	AddStateToList(new FSMMecanimState(this, "Appearing", null, EnterAppearing));
							appearingState.onLateUpdateState += UpdateIdle;
		idleState = AddStateToList(new FSMMecanimState(this, "Idle", null, EnterIdle, ExitIdle));
					idleState.onLateUpdateState += UpdateIdle;
		
		appearingState.stateDuration = 0.0f;
		appearingState.nextState = idleState;
		
		shootingForTargetState = AddStateToList(new FSMMecanimState(this, "ShootingForTarget", ShootingForTargetUpdate, ShootingForTargetEnter, ShootingForTargetExit));
		rippingEyeState = AddStateToList(new FSMMecanimState(this, "RippingEye", RippingEyeUpdate, RippingEyeEnter));
		// At 58% of the rip duration, StartBodyGrabAnim sends GrabbedEye.
		rippingEyeState.AddTimedEventFraction(StartBodyGrabAnim, 0.58f);
		eatingEyeState = AddStateToList(new FSMMecanimState(this, "EatingEye", EatingEyeUpdate, EatingEyeEnter, EatingEyeExit));
		
		bounceState = AddStateToList(new FSMMecanimState(this, "Bouncing", UpdateBounce));
		eyeOutOfReachState = AddStateToList(new FSMMecanimState(this, "ReachingForEye", EyeOutOfReachUpdate, EyeOutOfReachEnter));
		eyeOutOfReachState.stateDuration = 1.6f;
		eyeOutOfReachState.nextState = idleState;
		// These durations start without the rip duration modifier. StatsChanged applies it later,
		// for example 0.4 s × 0.5 = 0.2 s.
		shootingForTargetState.stateDuration = TweakableData.Instance.shootAtTargetDuration;
		shootingForTargetState.nextState = rippingEyeState;
		rippingEyeState.stateDuration = TweakableData.Instance.ripPullBackDuration;
		rippingEyeState.nextState = eatingEyeState;
		
		clawRig = (ClawRig)GameObject.Instantiate(clawRigPrefab);
		// Puts the rig one unit in front of root, rotated by rigRotation relative to root.
		clawRig.transform.position = root.position + root.forward;
		clawRig.transform.rotation = root.rotation * rigRotation;
		clawRig.GetComponent<JointResetter>().TargetOverride = root;
		// The rig root follows root only in FixedUpdate, to match the physics step of the joints.
		StickToTransform stt = StickToTransform.StickTo(clawRig.root.gameObject, root);
		stt.useFixedUpdate = true;
		stt.useUpdate = false;
		stt.useLateUpdate = false;
		OrganizeSceneHierachy.MoveToPermanentGameplayFolder(clawRig.gameObject);
		
		
		
		MessageSystem.Register<SessionMessages.StatsChanged>(StatsChanged, gameObject);
		
		ChangeState(hideInBodyState);
	}

	/// <summary>
	/// Recomputes both durations from the tweakable base times the modifier, which also replaces
	/// any value set by OverridePullbackDuration.
	/// </summary>
	private void StatsChanged(SessionMessages.StatsChanged message)
	{
		shootingForTargetState.stateDuration = TweakableData.Instance.shootAtTargetDuration * clawSettings.ripDurationModifier;
		rippingEyeState.stateDuration = TweakableData.Instance.ripPullBackDuration * clawSettings.ripDurationModifier;
	}
	
	/// <summary>
	/// Reactivates and resets the rig and tentacle that OnDisable or the hidden state left
	/// inactive.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		
		if(clawRig != null)
		{
			clawRig.gameObject.SetActive(true);
			clawRig.Reset();
		}
		
		if(tentacle != null)
		{
			tentacle.gameObject.SetActive(true);
		}
	}
	
	protected override void OnDisable()
	{
		// Only the rig is turned off here; the tentacle object stays active.
		base.OnDisable();
		
		if(clawRig != null)
		{
			clawRig.Disable();
			clawRig.gameObject.SetActive(false);
		}
	}
	
	public void HideInBody()
	{
		ChangeState(hideInBodyState);
	}
	
	public void Reappear()
	{
		ChangeState(appearingState);
	}
	
	/// <summary>
	/// Holds only until the next StatsChanged message recomputes the duration.
	/// </summary>
	public void OverridePullbackDuration(float pullbackDuration)
	{
		rippingEyeState.stateDuration = pullbackDuration;
	}
	
	public void ChewStarted()
	{
		ToIdle();
	}
	
	public void RipDeflected()
	{
		ToIdle();
	}
	
	public void ToIdle()
	{
		ChangeState(idleState);
	}
	
	/// <summary>
	/// Returns true only when a full shot toward the target starts. A blocked line or an
	/// out-of-range target returns false.
	/// </summary>
	public bool ShootForTarget(InputTarget target, float duration)
	{
		Vector3 vectorToTarget = target.transform.position - Lemmy.Instance.transform.position;
		float distanceToTarget = vectorToTarget.magnitude;
		
		this.target = target;

		// The horizontal pull is capped at half the distance and the vertical pull at 0.7 of it.
		// For example, at distance 20 the horizontal pull is at most 10 and the vertical pull lies
		// between 0 and -14.
		horizontalPullMagnitude = ripDirSign * Mathf.Min(UnityEngine.Random.Range(8.0f, 18.0f), distanceToTarget*0.5f);
		ripDirSign *= -1;
		verticalPullMagnitude = -Mathf.Min(UnityEngine.Random.Range(0.0f, 15.0f), distanceToTarget*0.7f);
		
		if (!GhostClaw)
		{
			RaycastHit hit;
			// Non-ghost claws check the line from the anchor to the target against the given layer
			// mask. A hit means something is in the way, so the claw bounces at the hit point
			// instead.
			bool hitEnemyEye = Physics.Linecast(onBodyRoot.position, target.transform.position, out hit, 257);
			if (hitEnemyEye)
			{
				if(clawBounceParticles != null)
				{
					PoolManager.generalPool.Spawn(clawBounceParticles, hit.point, Quaternion.LookRotation(hit.normal));
				}
				// Entering shooting and running one zero-time update sets up the rip frame and
				// start position before Bounce repositions the claw.
				ChangeState(shootingForTargetState);
				ShootingForTargetUpdate(0.0f);
				Bounce(hit.collider.gameObject, hit.point, hit.normal);
				return false;
			}
		}
		// This distance is measured from Lemmy, not from root.
		if(distanceToTarget > RipDistance)
		{
			ChangeState(eyeOutOfReachState);
			return false;
		}
		// This entry uses the caller's duration, with ripping as the next state.
		ChangeState(shootingForTargetState, duration, rippingEyeState);
		return true;
	}
	
	public void Bounce(GameObject bounceOn, ContactPoint[] contacts)
	{
		Vector3 averagePosition;
		Vector3 averageNormal;
		CollisionTools.AverageContact(contacts, out averagePosition, out averageNormal);

		Bounce(bounceOn, averagePosition, averageNormal);
	}

	/// <summary>
	/// Places the claw at the contact point, facing away from the anchor. bounceNormal is the
	/// surface normal scaled by 0.1–0.75 plus a random vector perpendicular to the normal, so each
	/// bounce drifts slightly differently. The object that was hit is told through
	/// OnTentacleBounce.
	/// </summary>
	public void Bounce(GameObject bounceOn, Vector3 position, Vector3 normal)
	{
		transform.position = position;
		Vector3 forward = (position - onBodyRoot.position).normalized;
		transform.rotation = Quaternion.LookRotation(forward);
		Vector3 randomBounceVector = Vector3.Cross(Random.insideUnitSphere * 0.2f + Random.onUnitSphere * 0.2f, normal);
		bounceNormal = normal * UnityEngine.Random.Range(0.1f, 0.75f) + randomBounceVector;
		bouncePosition = position;
		if(bounceOn != null)
		{
			bounceOn.SendMessage("OnTentacleBounce", gameObject, SendMessageOptions.DontRequireReceiver);
		}

		ChangeState(bounceState, 0.75f, idleState);
	}
	
	private void OnTriggerEnter(Collider collider)
	{
		// Passes this claw to any OnTentacleTriggerEnter receiver on the collider.
		collider.gameObject.SendMessage("OnTentacleTriggerEnter", this, SendMessageOptions.DontRequireReceiver);
	}
	
	private void EnterHideInBody()
	{
		Vector3 pos = onBodyRoot.position;
		transform.position = pos;
		tentacle.thicknessMod = 0.0f;
		// Collapses the tentacle to a point with zero thickness at the anchor.
		tentacle.SetStraight(pos, pos, float.MaxValue);
	}
	
	private void UpdateHideInBody(float deltaTime)
	{
		Vector3 pos = onBodyRoot.position;
		transform.position = pos;
		tentacle.thicknessMod = 0.0f;
		tentacle.SetStraight(pos, pos, float.MaxValue);
		// Deactivating the object stops further updates until something re-enables the claw.
		gameObject.SetActive(false);
	}
	
	private void ExitHideInBody()
	{
		// Restores the thickness that the hidden state zeroed.
		tentacle.thicknessMod = 1.0f;
	}
	
	private void EnterAppearing()
	{
		transform.position = onBodyRoot.position;
		
		// The huge speed snaps the tentacle straight onto the rig. The speed then resets to 1000,
		// so idle keeps applying it without ramping.
		clawRig.LerpFromRoot(0.7f);
		clawRig.Reset(); 
		clawRig.ApplyToTentacle(tentacle, transform, 10000000);
		applyToTentacleSpeed = 1000.0f;
	}
	
	private void EnterIdle()
	{

	}
	
	private void UpdateIdle(float deltaTime)
	{		
		// The blend factor grows with state time. For example, with deltaTime 0.016 it is 0.32
		// after 1 s and clamps to 1 after about 3.1 s, when the claw locks onto the rig hand.
		transform.position = Vector3.Lerp(transform.position, clawRig.hand.position, Mathf.Clamp01(deltaTime * 20 * this.stateTime));
		transform.rotation = Quaternion.Lerp(transform.rotation, clawRig.hand.rotation, Mathf.Clamp01(deltaTime * 20 * this.stateTime));
		
		// The anchor slides toward the claw's flattened, normalized direction in root space. Its
		// rotation is only updated once its length exceeds 0.91, which keeps LookRotation away
		// from near-zero vectors.
		Vector3 onBodyRootPos = MathUtils.ThrowAwayY(root.InverseTransformPoint(transform.position));
		onBodyRootPos.Normalize();
		onBodyRoot.localPosition = Vector3.Lerp(onBodyRoot.localPosition, onBodyRootPos, deltaTime);
		if(onBodyRoot.localPosition.sqrMagnitude > 0.91f*0.91f)
		{
			onBodyRoot.localRotation = Quaternion.LookRotation(onBodyRoot.localPosition);
		}

		if(applyToTentacleSpeed < 1000.0f)
		{
			// Ramps as 5 + 50 × stateTime, for example 55 after 1 s. The ramp stops once the value
			// reaches 1000.
			applyToTentacleSpeed = 50.0f * this.stateTime + 5.0f;
		}
		
		clawRig.ApplyToTentacle(tentacle, transform, applyToTentacleSpeed);
	}
	
	private void ExitIdle()
	{
		tentacle.thicknessMod = 1.0f;
	}
	
	private void UpdateBounce(float deltaTime)
	{
		// Moves from the bounce point back to the anchor along bounceCurve, offset along
		// bounceNormal by bounceCurveNormal.
		transform.position = Vector3.Lerp(bouncePosition, onBodyRoot.position, bounceCurve.Evaluate(this.stateFraction))
																			 + bounceCurveNormal.Evaluate(this.stateFraction) * bounceNormal;
		Vector3 onBodyRootPos = MathUtils.ThrowAwayY(root.InverseTransformPoint(transform.position));
		onBodyRootPos.Normalize();
		onBodyRoot.localPosition = Vector3.Lerp(onBodyRoot.localPosition, onBodyRootPos, deltaTime);
		if(onBodyRoot.localPosition.sqrMagnitude > 0.91f*0.91f)
		{
			onBodyRoot.localRotation = Quaternion.LookRotation(onBodyRoot.localPosition);
		}
		
		tentacle.SetStraight(onBodyRoot.position, transform.position, 8.0f);
	}
	
	/// <summary>
	/// Builds a frame around the aim line. The horizontal axis is perpendicular to the target
	/// direction and the camera's up. The vertical axis is perpendicular to both. The pull
	/// magnitudes scale offsets along these axes.
	/// </summary>
	private void ShootingForTargetEnter()
	{
		shootForTargetStartPosition = transform.position;
		Vector3 vectorToTarget = target.transform.position - root.position;
		Vector3 cameraUp = MainCamera.Instance.transform.up;
		ripDirOrthogonalHorizontal = Vector3.Cross(vectorToTarget, cameraUp).normalized;
		ripDirOrthogonalVertical = Vector3.Cross(ripDirOrthogonalHorizontal, vectorToTarget).normalized;
	}
	
	private void ShootingForTargetUpdate(float deltaTime)
	{
		// If the target is destroyed or inactive, the claw goes back to idle instead of following
		// it.
		if(!target || (target && !target.gameObject.activeInHierarchy))
		{
			ChangeState(idleState);
			return;
		}
		Vector3 newPos = Vector3.Lerp(shootForTargetStartPosition, target.transform.position, forwardRipCurve.Evaluate(this.stateFraction))
								+ ripDirOrthogonalHorizontal * forwardHorizontalRipCurve.Evaluate(this.stateFraction) * horizontalPullMagnitude
								+ ripDirOrthogonalVertical * forwardVerticalRipCurve.Evaluate(this.stateFraction) * verticalPullMagnitude;
		Vector3 diff = newPos - transform.position;
		transform.position = newPos;
		Quaternion q = Quaternion.LookRotation(diff, root.up);
		// Turns toward the direction of motion at a rate of 15 × deltaTime instead of snapping.
		transform.rotation = Quaternion.Lerp(transform.rotation, q, deltaTime * 15.0f);
		
		Vector3 onBodyRootPos = MathUtils.ThrowAwayY(root.InverseTransformPoint(transform.position));
		onBodyRootPos.Normalize();
		onBodyRoot.localPosition = Vector3.Lerp(onBodyRoot.localPosition, onBodyRootPos, deltaTime * 8.0f);

		tentacle.SetStraight(onBodyRoot.position, transform.position, 9.0f);
	}
	
	private void ShootingForTargetExit()
	{
	}
	
	private void RippingEyeEnter()
	{
		// Returns with nothing set up if the target disappeared at the moment shooting ended.
		if(!target || (target && !target.gameObject.activeInHierarchy))
		{
            return;
		}
        Lemmy.Instance.ripEyeAudioEvent.PostEvent();
		IEyeRipTarget targetInterface = target.gameObject.GetInterface<IEyeRipTarget>();
		eyeBeingRipped = targetInterface.GetTarget();
		eyeRipPosition = eyeBeingRipped.transform.position;
		eyeBeingRipped.RipEye(gameObject);
		Vector3 vectorToTarget = eyeRipPosition - root.position;
		Vector3 cameraUp = MainCamera.Instance.transform.up;
		ripDirOrthogonalHorizontal = Vector3.Cross(vectorToTarget, cameraUp).normalized;
		ripDirOrthogonalVertical = Vector3.Cross(ripDirOrthogonalHorizontal, vectorToTarget).normalized;			

		// Reverses the pull offsets, adds the unit direction to the eye, and scales the result to
		// the length of eyeEndLocation's local offset. This gives where the torn eye ends up
		// relative to the anchor.
		localEyeEndPosition = (-horizontalPullMagnitude*ripDirOrthogonalHorizontal
								-verticalPullMagnitude*ripDirOrthogonalVertical
								+vectorToTarget.normalized).normalized * tentacleLogic.eyeEndLocation.localPosition.magnitude;
		
		// Shifts the claw so that its grab point, rather than its pivot, sits on the eye.
		Vector3 pullBackPosition = clawGrabPosition.position - transform.position;
		transform.position = eyeRipPosition - pullBackPosition;
	}
	
	private void RippingEyeUpdate(float deltaTime)
	{
		if(!eyeBeingRipped || (eyeBeingRipped && !eyeBeingRipped.gameObject.activeInHierarchy))
		{
			ChangeState(idleState);
			return;
		}
		
		Debug.DrawLine(onBodyRoot.position + localEyeEndPosition, transform.position, Color.red);
		
		// Pulls back from the rip position to the anchor plus the eye end offset, curving along
		// the same frame.
		Vector3 newPos = Vector3.Lerp(eyeRipPosition, onBodyRoot.position + localEyeEndPosition, pullBackRipCurve.Evaluate(this.stateFraction))
								+ ripDirOrthogonalHorizontal * pullBackHorizontalRipCurve.Evaluate(this.stateFraction) * horizontalPullMagnitude
								+ ripDirOrthogonalVertical * pullBackVerticalRipCurve.Evaluate(this.stateFraction) * verticalPullMagnitude;
		Vector3 diff = transform.position - newPos;
		// Skips the rotation when the claw has not moved, since LookRotation needs a non-zero
		// direction.
		if(diff.sqrMagnitude != 0)
		{
			Quaternion q = Quaternion.LookRotation(-diff, root.up);
			transform.rotation = q;	
		}
		
		Vector3 pullBackPosition = clawGrabPosition.position - transform.position;
		transform.position = newPos - pullBackPosition;
		
		// The eye is carried at the grab point every frame of the rip.
		eyeBeingRipped.transform.position = clawGrabPosition.position;
		
		// The tentacle bends downward from root and outward along the claw's motion.
		tentacle.SetStraightBigBend(root.position, transform.position, -root.up*3.0f, diff*3.0f, 9.0f);
	}
	
	private void StartBodyGrabAnim()
	{
		MessageSystem.Send(new LemmyMessages.GrabbedEye(eyeBeingRipped));
	}
	
	private void EatingEyeEnter()
	{
		// Listeners are notified before the eye starts chewing at the chew location.
		MessageSystem.Send(new LemmyMessages.ChewedEye(eyeBeingRipped));
		
		eyeBeingRipped.ChewEye(tentacleLogic.chewLocation);
	}
	
	private void EatingEyeUpdate(float deltaTime)
	{
		if(!eyeBeingRipped || (eyeBeingRipped && !eyeBeingRipped.gameObject.activeInHierarchy))
		{
			// If the eye vanishes, the claw goes idle with the tentacle speed at 0, so the ramp in
			// UpdateIdle restarts.
			ChangeState(idleState);
			applyToTentacleSpeed = 0.0f;
			return;
		}
	}
	
	private void EatingEyeExit()
	{
		
	}
	
	private void EyeOutOfReachEnter()
	{
		Vector3 vectorToTarget = target.transform.position - root.position;
		Vector3 upVector = root.up;
		// This frame uses root.up rather than the camera. Each axis gets a random sign and a
		// magnitude of 6–9.
		ripDirOrthogonalHorizontal = Vector3.Cross(vectorToTarget, upVector).normalized;
		ripDirOrthogonalVertical = Vector3.Cross(ripDirOrthogonalHorizontal, vectorToTarget).normalized;
		horizontalPullMagnitude = MathUtils.RandomSign() * UnityEngine.Random.Range(6.0f, 9.0f);
		verticalPullMagnitude = MathUtils.RandomSign() * UnityEngine.Random.Range(6.0f, 9.0f);

	}
	
	private void EyeOutOfReachUpdate(float deltaTime)
	{
		Vector3 vectorToTarget = target.transform.position - Lemmy.Instance.transform.position;
		float distanceToTarget = vectorToTarget.magnitude;
		Vector3 directionToTarget = vectorToTarget / distanceToTarget;
		Vector3 outOfReachEyeEndLocation = Lemmy.Instance.transform.position + directionToTarget * RipDistance * 0.9f;
		// Rechecked every frame. Once the target comes within range, the claw switches to a quick
		// 0.1 s shot.
		if(distanceToTarget <= RipDistance)
		{
			ShootForTarget(target, 0.1f);
			return;
		}
		
		// Reaches to 90% of the rip distance toward the target. For example, with a rip distance
		// of 25 the claw stops 22.5 from Lemmy.
		Vector3 newPos = Vector3.Lerp(root.position, outOfReachEyeEndLocation, outOfReachCurve.Evaluate(this.stateFraction))
								+ ripDirOrthogonalHorizontal * outOfReachCurveHorizontal.Evaluate(this.stateFraction) * horizontalPullMagnitude
								+ ripDirOrthogonalVertical * outOfReachCurveVertical.Evaluate(this.stateFraction) * verticalPullMagnitude;
		Vector3 diff = newPos - transform.position;
		if(diff.sqrMagnitude != 0)
		{
			Quaternion q = Quaternion.LookRotation(diff, root.up);
			transform.position = newPos;
			// Aims 85% toward the motion direction and 15% toward the target, eased at 8 ×
			// deltaTime.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Lerp(Quaternion.LookRotation(vectorToTarget, root.up), q, 0.85f), deltaTime*8.0f);
		}
		
		// Unlike the other states, this one draws the tentacle from root rather than from the
		// anchor.
		tentacle.SetStraight(root.position, transform.position, 4.0f);
	}
}
