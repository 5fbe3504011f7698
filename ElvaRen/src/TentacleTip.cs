/*
 * Drives one tentacle tip through the five states that Awake builds (hidden in the body, idle,
 * shooting, bounced and connected), moving the tip's transform and rigidbody on each state update
 * and reshaping the linked Tentacle so it runs from an anchor on the body to the tip. Shoot
 * launches the tip, and each UpdateShooting step sweeps a line from the previous position to the
 * predicted next one, calling Connect or Bounce on a hit. Connect pins the tip to a separate
 * connector object parented under whatever was hit, and UpdateConnected follows that connector
 * until the target goes away or moves out of range. Awake must run first, since it caches
 * transform, creates the connector and builds the states; Create then wires root, the anchor and
 * the tentacle. The rest of the type writes and reads the serialized fields in a fixed order,
 * remaps object references, and exposes fields and methods as static entry points that take object
 * handles and raw argument blocks.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Framework;

/// <summary>
/// FSMMonoBehaviour supplies currentState, stateTime, stateFraction, AddStateToList, ChangeState
/// and the three timing flags that are serialized first; IUnitySerializable is met by the three
/// Unity_ overrides.
/// </summary>
public class TentacleTip : FSMMonoBehaviour, IUnitySerializable
{
	public FabricAudioEventTrigger audioEvent_Shoot;
	public FabricAudioEventTrigger audioEvent_Connect;
	public ParticleSystem connectionParticles;
	public ParticleSystem clawBounceParticles;
	public LemmyTentacleLogic tentacleLogic;
	public Transform root;
	public Tentacle tentaclePrefab;
	public Tentacle tentacle;
	public GameObject shootingForTarget;
	public InputTarget target;
	public Color controlledEmissiveColor;
	public Color shootingEmissiveColor;
	public Color neutralEmissiveColor;
	public bool ghostClaw;
	public float releaseTentacleViewportZDist = -10f;
	private FSMState hideInBodyState;
	private FSMState idleState;
	private FSMState shootingState;
	private FSMState connectedState;
	private FSMState bounceState;
	/// <summary>
	/// Start of the hit-test segment for the next shooting step; Shoot seeds it with the launch
	/// point, and UpdateShooting advances it after each check.
	/// </summary>
	private Vector3 lastPosition;
	/// <summary>
	/// Anchor on the body, created by Create as a child of root, where the tentacle starts and
	/// toward which the tip returns in the idle, bounce and hidden states.
	/// </summary>
	private Transform onBodyRoot;
	/// <summary>
	/// Hides Component.transform with a reference cached at the start of Awake; every method here
	/// reads this field, so it is null until Awake has run.
	/// </summary>
	private new Transform transform;
	/// <summary>
	/// Attach-point object that is never a child of the tip; Connect parents it under the hit
	/// object so the tip can follow it, and OnDestroy removes it with the tip.
	/// </summary>
	private GameObject connector;
	private Transform connectorTransform;
	/// <summary>
	/// Set on each Connect call; it selects which bend shape UpdateConnected draws.
	/// </summary>
	private bool connectWithBigBend;

	public TentacleTip()
	{
	}

	/// <summary>
	/// Returns the current state's stateTime while shooting and -1 in any other state; right after
	/// a bounce it reads -1.
	/// </summary>
	public float shootingTime
	{
		get
		{
			if (currentState != shootingState)
			{
				return -1;
			}
			return currentState.stateTime;
		}
	}

	/// <summary>
	/// Same rule as shootingTime, applied to the connected state.
	/// </summary>
	public float connectionTime
	{
		get
		{
			if (currentState != connectedState)
			{
				return -1;
			}
			return currentState.stateTime;
		}
	}

	public bool isConnected
	{
		get { return (currentState == connectedState); }
	}

	/// <summary>
	/// Idle, bounce and hidden all count as free; shooting and connected do not.
	/// </summary>
	public bool isAvailable
	{
		get { return (currentState == idleState || currentState == bounceState || currentState == hideInBodyState); }
	}

	public bool isShooting
	{
		get { return (currentState == shootingState); }
	}

	public void CreateNewConnector()
	{
		// The Unity object truth test fails for destroyed objects as well as null ones, so a
		// destroyed connector is also replaced, while a live one is kept.
		if (!connector)
		{
			connector = new GameObject("Connector");
			connectorTransform = connector.transform;
		}
	}

	/// <summary>
	/// Drops the reference and builds a fresh connector at once, so connectorTransform does not
	/// stay pointing at the destroyed object when Connect or UpdateConnected next reads it.
	/// </summary>
	void OnConnectorDestroyed()
	{
		connector = null;
		CreateNewConnector();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The connector sits under the hit object or under nothing, never under the tip, so it
		// would outlive the tip unless destroyed here.
		if (connector != null)
		{
			Destroy(connector);
		}
	}

	/// <summary>
	/// Instantiates the tip prefab from Resources, keeps it across scene loads and builds its body
	/// anchor; root and tentacle must be supplied here because the state updates read root,
	/// onBodyRoot and tentacle on every step.
	/// </summary>
	public static TentacleTip Create(Transform root, Tentacle tentacle)
	{
		TentacleTip tip = (TentacleTip)Instantiate(Resources.Load("Gameplay/RSC_TentacleTip", typeof(TentacleTip)));
		tip.name = "_TentacleTip";
		tip.root = root;
		DontDestroyOnLoad(tip);
		OrganizeSceneHierachy.MoveToLemmyGFX(tip.gameObject);
		// The new anchor sits exactly at root's origin; the idle, bounce and connected updates
		// later drift its local position outward.
		tip.onBodyRoot = new GameObject().transform;
		tip.onBodyRoot.name = "TentacleTip_onBodyRoot";
		tip.onBodyRoot.parent = tip.root;
		tip.onBodyRoot.localPosition = Vector3.zero;
		// tentaclePrefab is cleared; ChangeTentacle takes its prefab as an argument instead.
		tip.tentaclePrefab = null;
		tip.tentacle = tentacle;
		return tip;
	}

	private void Awake()
	{
		// Cached before anything else so all later state code can use the field.
		transform = base.transform;
		CreateNewConnector();
		// Each state gets its update, enter and exit callbacks in that order; bounceState passes
		// null for enter and exit.
		hideInBodyState = AddStateToList(new FSMState(this, "HideInBody", UpdateHideInBody, EnterHideInBody, ExitHideInBody));
		idleState = AddStateToList(new FSMState(this, "Idle", UpdateIdle, EnterIdle, ExitIdle));
		shootingState = AddStateToList(new FSMState(this, "Shooting", UpdateShooting, EnterShooting, ExitShooting));
		connectedState = AddStateToList(new FSMState(this, "Connected", UpdateConnected, EnterConnected, ExitConnected));
		bounceState = AddStateToList(new FSMState(this, "bounceState", UpdateBounce, null, null));
		// Tips start idle, so isAvailable is true straight after Awake.
		ChangeState(idleState);
	}

	public void HideInBody()
	{
		ChangeState(hideInBodyState);
	}

	public void ToIdle()
	{
		ChangeState(idleState);
	}

	public void Shoot(Vector3 shootDir)
	{
		Shoot(shootDir, transform.position);
	}

	/// <summary>
	/// Resets lastPosition to the launch point, so the first sweep in UpdateShooting starts there
	/// rather than at a position left over from an earlier shot.
	/// </summary>
	public void Shoot(Vector3 shootDir, Vector3 fromPosition)
	{
		transform.position = fromPosition;
		lastPosition = transform.position;
		// Launch speed comes from TweakableData; UpdateShooting rescales the speed on every step
		// but keeps this direction.
		rigidbody.velocity = shootDir.normalized * TweakableData.Instance.shootSpeed;
		// Timed ChangeState form with shootDuration and idleState, the same form Bounce uses with
		// 0.5 and idleState.
		ChangeState(shootingState, TweakableData.Instance.shootDuration, idleState);
		MessageSystem.Send<LemmyMessages.OnLemmyShoot>(default(LemmyMessages.OnLemmyShoot), null);
		audioEvent_Shoot.PostEvent(gameObject);
	}

	/// <summary>
	/// Collapses the contact points into one average position and normal through CollisionTools,
	/// then defers to the positional overload; the Connect overload below does the same.
	/// </summary>
	public void Bounce(GameObject bounceOn, ContactPoint[] contacts)
	{
		Vector3 position;
		Vector3 normal;
		CollisionTools.AverageContact(contacts, out position, out normal);
		Bounce(bounceOn, position, normal);
	}

	public void Bounce(GameObject bounceOn, Vector3 position, Vector3 normal)
	{
		// Reverses the velocity and keeps a fifth of it, so a velocity of (10, 0, 0) becomes (-2,
		// 0, 0).
		rigidbody.velocity = (-rigidbody.velocity * 0.2f);
		transform.position = position;
		// Faces the tip into the surface, against the normal.
		transform.rotation = Quaternion.LookRotation(-normal);
		if (bounceOn != null)
		{
			bounceOn.SendMessage("OnTentacleBounce", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		// Only a shooting tip enters bounceState; a bounce in any other state still moves the tip
		// and notifies the object but leaves the state unchanged.
		if (currentState == shootingState)
		{
			ChangeState(bounceState, 0.5f, idleState);
		}
	}

	public void Connect(GameObject connectTo, ContactPoint[] contacts)
	{
		Vector3 position;
		Vector3 normal;
		CollisionTools.AverageContact(contacts, out position, out normal);
		Connect(connectTo, position, normal);
	}

	public void Connect(GameObject connectTo, Vector3 position, Vector3 normal)
	{
		Connect(connectTo, position, normal, false);
	}

	public void Connect(GameObject connectTo, Vector3 position, Vector3 normal, bool connectWithBigBend)
	{
		this.connectWithBigBend = connectWithBigBend;
		// Makes sure a live connector exists before its transform is touched below.
		CreateNewConnector();
		// Detached first so scale, position and rotation are set in world space, then reparented;
		// Unity keeps the world pose when a parent is set, so the connector stays at the hit point
		// under connectTo.
		connectorTransform.parent = null;
		connectorTransform.localScale = Vector3.one;
		connectorTransform.position = position;
		connectorTransform.rotation = Quaternion.LookRotation(normal);
		if (connectTo != null)
		{
			connectorTransform.parent = connectTo.transform;
		}
		connector.SetActive(true);
		transform.position = position;
		// The tip takes the connector's rotation, which faces along the normal, unlike Bounce,
		// which faces against it.
		transform.rotation = connectorTransform.rotation;
		// With the velocity zeroed, the tip's position is driven only by UpdateConnected copying
		// the connector position each step.
		rigidbody.velocity = Vector3.zero;
		// With no target, the connector stays unparented and neither connect message is sent, but
		// the sound still plays, particles still spawn when set, and the state still changes.
		if (connectTo != null)
		{
			connectTo.SendMessage("OnTentacleConnect", this, SendMessageOptions.DontRequireReceiver);
			MessageSystem.Send<LemmyMessages.TentacleConnected>(new LemmyMessages.TentacleConnected(position), null);
		}
		audioEvent_Connect.PostEvent(gameObject);
		if (connectionParticles != null)
		{
			// Particles come from the shared pool at the hit point, oriented along the normal.
			ParticleSystem ps = PoolManager.generalPool.Spawn(connectionParticles, position, Quaternion.LookRotation(normal));
			// The particles follow the connected object when there is one.
			if (connectTo != null)
			{
				StickToTransform.StickTo(ps.gameObject, connectTo.transform);
			}
		}
		// The state change comes last, after the connector is placed and activated, because
		// UpdateConnected drops back to idle at once if the connector is missing or inactive.
		ChangeState(connectedState);
	}

	void OnTriggerEnter(Collider collider)
	{
		// Forwards trigger hits to the other object; a receiver there is optional.
		collider.gameObject.SendMessage("OnTentacleTriggerEnter", this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Pull toward this tip for a body at toPosition: the direction is the unit vector from
	/// toPosition to the tip, and the strength is tentacleDragForceCurve sampled at distance over
	/// connectionDragDistance, times connectionDragForce and deltaTime. At distance 5 with a drag
	/// distance of 10, the curve is sampled at 0.5.
	/// </summary>
	public Vector3 GetConnectionForce(Vector3 toPosition, float deltaTime)
	{
		Vector3 vector = transform.position - toPosition;
		float magnitude = vector.magnitude;
		Vector3 vector2 = deltaTime * TweakableData.Instance.tentacleDragForceCurve.Evaluate(magnitude / TweakableData.Instance.connectionDragDistance) * TweakableData.Instance.connectionDragForce * (vector / magnitude);
		// During the first yankDuration of the current state's time, an extra pulse is added:
		// yankCurve passed through MathUtils.IntegrateCurve around the normalized state time,
		// scaled by yankForce along the same direction.
		if (stateTime < TweakableData.Instance.yankDuration)
		{
			// Normalized state time; at stateTime 0.1 with a yankDuration of 0.4 it is 0.25.
			float from = stateTime / TweakableData.Instance.yankDuration;
			vector2 += MathUtils.IntegrateCurve(from - deltaTime, deltaTime, 10, TweakableData.Instance.yankCurve) * TweakableData.Instance.yankForce * (vector / magnitude);
		}
		return vector2;
	}

	private void EnterHideInBody()
	{
		// Collapses the tentacle to zero thickness with both ends at the anchor.
		Vector3 position = onBodyRoot.position;
		transform.position = position;
		tentacle.thicknessMod = 0f;
		tentacle.SetStraight(position, position, 1f);
	}

	private void UpdateHideInBody(float deltaTime)
	{
		// Re-pinned on every step so the hidden tip follows the body as it moves.
		Vector3 position = onBodyRoot.position;
		transform.position = position;
		tentacle.thicknessMod = 0f;
		tentacle.SetStraight(position, position, float.MaxValue);
	}

	private void ExitHideInBody()
	{
		// Restores full thickness for whichever state comes next.
		tentacle.thicknessMod = 1f;
	}

	private void EnterIdle()
	{
		if (tentacle != null)
		{
		}
	}

	private void EnterShooting()
	{
	}

	private void EnterControlled()
	{
	}

	private void ExitShooting()
	{
	}

	private void UpdateIdle(float deltaTime)
	{
		// Eases the tip back to the anchor; with deltaTime 0.016 the factor is 0.192, so about a
		// fifth of the gap closes each step.
		transform.position = Vector3.Lerp(transform.position, onBodyRoot.position, deltaTime * 12f);
		// The tip's direction in root's local space, flattened to the horizontal plane and made
		// unit length, so the anchor slides around root toward where the tip is.
		Vector3 normalized = MathUtils.ThrowAwayY(root.InverseTransformPoint(transform.position)).normalized;
		// Lerping by deltaTime alone makes this a slow drift, far slower than the tip's own return
		// above.
		onBodyRoot.localPosition = Vector3.Lerp(onBodyRoot.localPosition, normalized, deltaTime);
		// The rotation is re-aimed only once the anchor is well away from root's origin, which
		// keeps LookRotation away from a zero or tiny vector.
		if (onBodyRoot.localPosition.sqrMagnitude > 0.8281f)
		{
			onBodyRoot.localRotation = Quaternion.LookRotation(onBodyRoot.localPosition);
		}
		// Thickness holds at 1 for stateTime up to 0.5, then falls to 0 at stateTime 1; at 0.75 it
		// is 0.5.
		tentacle.thicknessMod = Mathf.Clamp01(2f - stateTime * 2f);
		tentacle.SetStraight(onBodyRoot.position, transform.position, 8f);
	}

	private void ExitIdle()
	{
		// Restores the thickness that UpdateIdle may have faded to zero.
		tentacle.thicknessMod = 1f;
	}

	private void UpdateBounce(float deltaTime)
	{
		// Return to the anchor is driven by stateFraction, not deltaTime: no blending up to 0.1,
		// then the blend grows, reaching 0.5 at a stateFraction of 0.6.
		transform.position = Vector3.Lerp(transform.position, onBodyRoot.position, Mathf.Clamp01(stateFraction - 0.1f));
		Vector3 normalized = MathUtils.ThrowAwayY(root.InverseTransformPoint(transform.position)).normalized;
		onBodyRoot.localPosition = Vector3.Lerp(onBodyRoot.localPosition, normalized, deltaTime);
		if (onBodyRoot.localPosition.sqrMagnitude > 0.8281f)
		{
			onBodyRoot.localRotation = Quaternion.LookRotation(onBodyRoot.localPosition);
		}
		tentacle.SetStraight(onBodyRoot.position, transform.position, 8f);
	}

	private void UpdateShooting(float deltaTime)
	{
		// Speed depends on the distance from root: shootSpeedDistanceCurve is sampled at distance
		// over shootDistance and scales shootSpeed, while the direction of travel is kept.
		Vector3 position = root.position;
		Vector3 vector = position - transform.position;
		float magnitude = vector.magnitude;
		float num = TweakableData.Instance.shootSpeedDistanceCurve.Evaluate(magnitude / TweakableData.Instance.shootDistance) * TweakableData.Instance.shootSpeed;
		rigidbody.velocity = rigidbody.velocity.normalized * num;
		// The search sphere radius changes over the shot through a curve sampled at stateFraction.
		float radius = TweakableData.Instance.tentacleWallSearchSphereRadius * TweakableData.Instance.tentacleWallSearchSphereRadiusCurve.Evaluate(stateFraction);
		RaycastHit spherecastHit;
		// When CollisionTools.OnionCast reports a hit along the velocity, the tip is pushed toward
		// the hit point, which bends the shot toward nearby surfaces.
		if (CollisionTools.OnionCast(transform.position, radius, rigidbody.velocity, out spherecastHit, radius, 1, 10))
		{
			Debug.DrawLine(transform.position, spherecastHit.point, Color.cyan);
			rigidbody.AddForce(Mathf.Clamp01(TweakableData.Instance.tentacleWallSearchForceCurve.Evaluate(stateFraction)) * (spherecastHit.point - transform.position).normalized * TweakableData.Instance.tentacleWallSearchForce * Time.deltaTime);
		}
		// Predicted position at the end of this step; the whole segment from lastPosition to here
		// is tested, so a fast tip is checked against colliders it would pass between updates.
		Vector3 position2 = transform.position + rigidbody.velocity * deltaTime;
		CheckForBounceOrConnect(lastPosition, position2);
		// Advanced even when Connect or Bounce has just run, so the next sweep starts from the
		// tip's current position.
		lastPosition = transform.position;
		tentacle.SetStraight(onBodyRoot.position, transform.position, 4f);
	}

	/// <summary>
	/// Chooses between connecting and bouncing with two linecasts over the same segment, one
	/// against layer mask 1 and one against layer mask 256.
	/// </summary>
	private void CheckForBounceOrConnect(Vector3 from, Vector3 to)
	{
		RaycastHit hitInfo;
		bool flag = Physics.Linecast(from, to, out hitInfo, 1);
		RaycastHit hitInfo2;
		bool flag2 = Physics.Linecast(from, to, out hitInfo2, 256);
		// A hit in only one mask picks that outcome; with no hit in either mask, nothing happens.
		if (flag && !flag2)
		{
			Connect(hitInfo.collider.gameObject, hitInfo.point, hitInfo.normal);
		}
		else if (!flag && flag2)
		{
			Bounce(hitInfo2.collider.gameObject, hitInfo2.point, hitInfo2.normal);
		}
		else if (flag && flag2)
		{
			// When both masks hit, the point nearer lastPosition wins, and ties go to Connect; a
			// connect hit 2 units away (squared 4) beats a bounce hit 3 units away (squared 9).
			float sqrMagnitude = (lastPosition - hitInfo2.point).sqrMagnitude;
			float sqrMagnitude2 = (lastPosition - hitInfo.point).sqrMagnitude;
			if (sqrMagnitude2 <= sqrMagnitude)
			{
				Connect(hitInfo.collider.gameObject, hitInfo.point, hitInfo.normal);
			}
			else
			{
				Bounce(hitInfo2.collider.gameObject, hitInfo2.point, hitInfo2.normal);
			}
		}
	}

	private void EnterFlopBehind()
	{
	}

	private void UpdateFlopBehind(float deltaTime)
	{
		// Eases the tip to the anchor more slowly than UpdateIdle does, with a factor of 2.5
		// instead of 12, and draws the tentacle between them.
		transform.position = Vector3.Lerp(transform.position, onBodyRoot.position, deltaTime * 2.5f);
		MathUtils.ThrowAwayY(root.InverseTransformPoint(transform.position)).Normalize();
		tentacle.SetStraight(onBodyRoot.position, transform.position, 8f);
	}

	private void EnterConnected()
	{
	}

	/// <summary>
	/// Any of four conditions sends the tip back to idle: the connector is gone, its parent object
	/// is inactive, the connector itself is inactive, or the tip is too far from root.
	/// </summary>
	private void UpdateConnected(float deltaTime)
	{
		if (!connector)
		{
			ChangeState(idleState);
			return;
		}
		if (connectorTransform.parent && !connectorTransform.parent.gameObject.activeInHierarchy)
		{
			ChangeState(idleState);
			return;
		}
		if (!connector.activeInHierarchy)
		{
			ChangeState(idleState);
			return;
		}
		// The tip follows the connector, so it moves with whatever the connector is parented to.
		transform.position = connectorTransform.position;
		Vector3 vector = root.position - transform.position;
		// Squared lengths are compared to avoid a square root; with a connectionMaxDistance of 20,
		// the tip lets go at a squared distance of 400.
		if (vector.sqrMagnitude >= FloatExtensions.Squared(TweakableData.Instance.connectionMaxDistance))
		{
			ChangeState(idleState);
			return;
		}
		Vector3 normalized = MathUtils.ThrowAwayY(root.InverseTransformPoint(transform.position)).normalized;
		onBodyRoot.localPosition = Vector3.Lerp(onBodyRoot.localPosition, normalized, deltaTime);
		// Unlike the idle and bounce updates, only an exact zero vector is skipped before
		// LookRotation here.
		if (onBodyRoot.localPosition != Vector3.zero)
		{
			onBodyRoot.localRotation = Quaternion.LookRotation(onBodyRoot.localPosition);
		}
		// The bend shape follows the flag stored by Connect; both calls are given the anchor's and
		// the connector's forward directions.
		if (connectWithBigBend)
		{
			tentacle.SetStraightBigBend(onBodyRoot.position, transform.position, onBodyRoot.forward, connectorTransform.forward, 25f);
		}
		else
		{
			tentacle.SetStraightSlightBend(onBodyRoot.position, transform.position, onBodyRoot.forward, connectorTransform.forward, 15f);
		}
	}

	private void ExitConnected()
	{
		// Tells the attached object that the tip has let go, if the connector still exists and has
		// a parent; this runs on every exit from connected, including the range and inactive
		// checks.
		if (connector && connectorTransform.parent != null)
		{
			connectorTransform.parent.gameObject.SendMessage("OnTentacleDisconnect", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Builds newTentacle from tentaclePrefab and makes it current; when there was an old tentacle,
	/// its state is copied across and its GameObject destroyed. Returns the new tentacle, not the
	/// old one held in result.
	/// </summary>
	public Tentacle ChangeTentacle(Tentacle tentaclePrefab, Tentacle newTentacle)
	{
		Tentacle result = tentacle;
		newTentacle.CreateBasedOn(tentaclePrefab);
		tentacle = newTentacle;
		if (result != null)
		{
			tentacle.CopyFrom(result);
			Destroy(result.gameObject);
		}
		return tentacle;
	}

	/// <summary>
	/// Writes fields in a fixed order that Unity_Deserialize reads back one for one, so adding,
	/// removing or reordering a field means changing both; each boolean and color is followed by
	/// Align.
	/// </summary>
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteBoolean(useRealDeltaTime);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(ignoreMaxDeltaTime);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(realDeltaTimePauseOnTimestop);
		SerializedStateWriter.Instance.Align();
		// A missing audio trigger is replaced with an empty one, so its nested data is always
		// written and the stream keeps the same layout.
		if (audioEvent_Shoot == null)
		{
			audioEvent_Shoot = new FabricAudioEventTrigger(null);
		}
		audioEvent_Shoot.Unity_Serialize();
		if (audioEvent_Connect == null)
		{
			audioEvent_Connect = new FabricAudioEventTrigger(null);
		}
		audioEvent_Connect.Unity_Serialize();
		SerializedStateWriter.Instance.WriteUnityEngineObject(connectionParticles);
		SerializedStateWriter.Instance.WriteUnityEngineObject(clawBounceParticles);
		SerializedStateWriter.Instance.WriteUnityEngineObject(tentacleLogic);
		SerializedStateWriter.Instance.WriteUnityEngineObject(root);
		SerializedStateWriter.Instance.WriteUnityEngineObject(tentaclePrefab);
		SerializedStateWriter.Instance.WriteUnityEngineObject(tentacle);
		SerializedStateWriter.Instance.WriteSingle(releaseTentacleViewportZDist);
		SerializedStateWriter.Instance.WriteUnityEngineObject(shootingForTarget);
		SerializedStateWriter.Instance.WriteUnityEngineObject(target);
		controlledEmissiveColor.Unity_Serialize();
		SerializedStateWriter.Instance.Align();
		shootingEmissiveColor.Unity_Serialize();
		SerializedStateWriter.Instance.Align();
		neutralEmissiveColor.Unity_Serialize();
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(ghostClaw);
		SerializedStateWriter.Instance.Align();
	}

	/// <summary>
	/// Mirror of Unity_Serialize: same order, same Align calls, and the same creation of missing
	/// audio triggers before they read their own data.
	/// </summary>
	public override void Unity_Deserialize()
	{
		useRealDeltaTime = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		ignoreMaxDeltaTime = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		realDeltaTimePauseOnTimestop = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		if (audioEvent_Shoot == null)
		{
			audioEvent_Shoot = new FabricAudioEventTrigger(null);
		}
		audioEvent_Shoot.Unity_Deserialize();
		if (audioEvent_Connect == null)
		{
			audioEvent_Connect = new FabricAudioEventTrigger(null);
		}
		audioEvent_Connect.Unity_Deserialize();
		// The as casts yield null when the stored object is of another type.
		connectionParticles = (SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem);
		clawBounceParticles = (SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem);
		tentacleLogic = (SerializedStateReader.Instance.ReadUnityEngineObject() as LemmyTentacleLogic);
		root = (SerializedStateReader.Instance.ReadUnityEngineObject() as Transform);
		tentaclePrefab = (SerializedStateReader.Instance.ReadUnityEngineObject() as Tentacle);
		tentacle = (SerializedStateReader.Instance.ReadUnityEngineObject() as Tentacle);
		releaseTentacleViewportZDist = SerializedStateReader.Instance.ReadSingle();
		shootingForTarget = (SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject);
		target = (SerializedStateReader.Instance.ReadUnityEngineObject() as InputTarget);
		controlledEmissiveColor.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
		shootingEmissiveColor.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
		neutralEmissiveColor.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
		ghostClaw = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}

	/// <summary>
	/// Swaps each object reference for its replacement from PPtrRemapper.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
		if (audioEvent_Shoot != null)
		{
			audioEvent_Shoot.Unity_RemapPPtrs();
		}
		if (audioEvent_Connect != null)
		{
			audioEvent_Connect.Unity_RemapPPtrs();
		}
		// The cast to object bypasses Unity's overloaded null test, so a reference to a destroyed
		// object is still remapped rather than skipped.
		if ((object)connectionParticles != null)
		{
			connectionParticles = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(connectionParticles) as ParticleSystem);
		}
		if ((object)clawBounceParticles != null)
		{
			clawBounceParticles = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(clawBounceParticles) as ParticleSystem);
		}
		if ((object)tentacleLogic != null)
		{
			tentacleLogic = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(tentacleLogic) as LemmyTentacleLogic);
		}
		if ((object)root != null)
		{
			root = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(root) as Transform);
		}
		if ((object)tentaclePrefab != null)
		{
			tentaclePrefab = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(tentaclePrefab) as Tentacle);
		}
		if ((object)tentacle != null)
		{
			tentacle = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(tentacle) as Tentacle);
		}
		if ((object)shootingForTarget != null)
		{
			shootingForTarget = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(shootingForTarget) as GameObject);
		}
		if ((object)target != null)
		{
			target = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(target) as InputTarget);
		}
	}

	protected internal TentacleTip(System.UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// Static accessors take the instance as object and cast it, so any argument that is not a
	/// TentacleTip throws InvalidCastException.
	/// </summary>
	public static float GetReleaseViewportZDist(object instance)
	{
		return ((TentacleTip)instance).releaseTentacleViewportZDist;
	}

	public static void SetReleaseViewportZDist(object instance, float value)
	{
		((TentacleTip)instance).releaseTentacleViewportZDist = value;
	}

	/// <summary>
	/// Channel index 0 to 3 maps to r, g, b and a; any other index throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static float GetControlledEmissiveChannel(object instance, int index)
	{
		ref Color color = ref ((TentacleTip)instance).controlledEmissiveColor;
		switch (index)
		{
			case 0: return color.r;
			case 1: return color.g;
			case 2: return color.b;
			case 3: return color.a;
			default: throw new System.ArgumentOutOfRangeException("index");
		}
	}

	public static void SetControlledEmissiveChannel(object instance, float value, int index)
	{
		// The ref local binds to the field itself, so writing a channel changes the stored Color
		// rather than a copy of the struct.
		ref Color color = ref ((TentacleTip)instance).controlledEmissiveColor;
		float num = value;
		switch (index)
		{
			case 0: color.r = num; break;
			case 1: color.g = num; break;
			case 2: color.b = num; break;
			case 3: color.a = num; break;
			default: throw new System.ArgumentOutOfRangeException("index");
		}
	}

	public static float GetShootingEmissiveChannel(object instance, int index)
	{
		ref Color color = ref ((TentacleTip)instance).shootingEmissiveColor;
		switch (index)
		{
			case 0: return color.r;
			case 1: return color.g;
			case 2: return color.b;
			case 3: return color.a;
			default: throw new System.ArgumentOutOfRangeException("index");
		}
	}

	public static void SetShootingEmissiveChannel(object instance, float value, int index)
	{
		ref Color color = ref ((TentacleTip)instance).shootingEmissiveColor;
		float num = value;
		switch (index)
		{
			case 0: color.r = num; break;
			case 1: color.g = num; break;
			case 2: color.b = num; break;
			case 3: color.a = num; break;
			default: throw new System.ArgumentOutOfRangeException("index");
		}
	}

	public static float GetNeutralEmissiveChannel(object instance, int index)
	{
		ref Color color = ref ((TentacleTip)instance).neutralEmissiveColor;
		switch (index)
		{
			case 0: return color.r;
			case 1: return color.g;
			case 2: return color.b;
			case 3: return color.a;
			default: throw new System.ArgumentOutOfRangeException("index");
		}
	}

	public static void SetNeutralEmissiveChannel(object instance, float value, int index)
	{
		ref Color color = ref ((TentacleTip)instance).neutralEmissiveColor;
		float num = value;
		switch (index)
		{
			case 0: color.r = num; break;
			case 1: color.g = num; break;
			case 2: color.b = num; break;
			case 3: color.a = num; break;
			default: throw new System.ArgumentOutOfRangeException("index");
		}
	}

	public static bool GetGhostClaw(object instance)
	{
		return ((TentacleTip)instance).ghostClaw;
	}

	public static void SetGhostClaw(object instance, bool value)
	{
		((TentacleTip)instance).ghostClaw = value;
	}

	private static TentacleTip FromHandle(long instance)
	{
		// Turns a long GC handle from WinRTBridge back into the tip it refers to.
		return (TentacleTip)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
	}

	/// <summary>
	/// Reads the 8-byte slot at a byte offset into the argument block; offset 8 is the second
	/// argument and 16 the third.
	/// </summary>
	private static unsafe long ArgAt(long* args, int offset)
	{
		return *(long*)((byte*)args + offset);
	}

	/// <summary>
	/// Each entry point resolves the instance handle, unpacks its arguments from args, and returns
	/// -1 for void methods or a handle to the boxed result otherwise.
	/// </summary>
	public static unsafe long InvokeAwake(long instance, long* args)
	{
		FromHandle(instance).Awake();
		return -1L;
	}

	public static unsafe long InvokeBounceOnContacts(long instance, long* args)
	{
		// Arrays come through a pinned-array handle, unlike the other object arguments.
		FromHandle(instance).Bounce((GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (ContactPoint[])WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(ArgAt(args, 8)));
		return -1L;
	}

	public static unsafe long InvokeBounceAtPosition(long instance, long* args)
	{
		// Vector3 arguments arrive as handles to boxed values and are unboxed by the cast.
		FromHandle(instance).Bounce((GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 8)), (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 16)));
		return -1L;
	}

	public static unsafe long InvokeChangeTentacle(long instance, long* args)
	{
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(FromHandle(instance).ChangeTentacle((Tentacle)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Tentacle)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 8))));
	}

	public static unsafe long InvokeCheckForBounceOrConnect(long instance, long* args)
	{
		FromHandle(instance).CheckForBounceOrConnect((Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 8)));
		return -1L;
	}

	public static unsafe long InvokeConnectOnContacts(long instance, long* args)
	{
		FromHandle(instance).Connect((GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (ContactPoint[])WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(ArgAt(args, 8)));
		return -1L;
	}

	public static unsafe long InvokeConnectAtPosition(long instance, long* args)
	{
		FromHandle(instance).Connect((GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 8)), (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 16)));
		return -1L;
	}

	public static unsafe long InvokeConnectWithBigBend(long instance, long* args)
	{
		// The bool is the byte at offset 24, in the fourth slot; any nonzero value means true.
		FromHandle(instance).Connect((GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 8)), (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 16)), *(sbyte*)((byte*)args + 24) != 0);
		return -1L;
	}

	public static unsafe long InvokeCreate(long instance, long* args)
	{
		// instance is not used, since Create is static; the new tip goes back as a handle.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Create((Transform)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Tentacle)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 8))));
	}

	public static unsafe long InvokeCreateNewConnector(long instance, long* args)
	{
		FromHandle(instance).CreateNewConnector();
		return -1L;
	}

	public static unsafe long InvokeEnterConnected(long instance, long* args)
	{
		FromHandle(instance).EnterConnected();
		return -1L;
	}

	public static unsafe long InvokeEnterControlled(long instance, long* args)
	{
		FromHandle(instance).EnterControlled();
		return -1L;
	}

	public static unsafe long InvokeEnterFlopBehind(long instance, long* args)
	{
		FromHandle(instance).EnterFlopBehind();
		return -1L;
	}

	public static unsafe long InvokeEnterHideInBody(long instance, long* args)
	{
		FromHandle(instance).EnterHideInBody();
		return -1L;
	}

	public static unsafe long InvokeEnterIdle(long instance, long* args)
	{
		FromHandle(instance).EnterIdle();
		return -1L;
	}

	public static unsafe long InvokeEnterShooting(long instance, long* args)
	{
		FromHandle(instance).EnterShooting();
		return -1L;
	}

	public static unsafe long InvokeExitConnected(long instance, long* args)
	{
		FromHandle(instance).ExitConnected();
		return -1L;
	}

	public static unsafe long InvokeExitHideInBody(long instance, long* args)
	{
		FromHandle(instance).ExitHideInBody();
		return -1L;
	}

	public static unsafe long InvokeExitIdle(long instance, long* args)
	{
		FromHandle(instance).ExitIdle();
		return -1L;
	}

	public static unsafe long InvokeExitShooting(long instance, long* args)
	{
		FromHandle(instance).ExitShooting();
		return -1L;
	}

	public static unsafe long InvokeGetConnectionTime(long instance, long* args)
	{
		// Getters box the property value into a handle; connectionTime still comes back as -1 when
		// not connected.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(FromHandle(instance).connectionTime);
	}

	public static unsafe long InvokeGetIsAvailable(long instance, long* args)
	{
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(FromHandle(instance).isAvailable);
	}

	public static unsafe long InvokeGetIsConnected(long instance, long* args)
	{
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(FromHandle(instance).isConnected);
	}

	public static unsafe long InvokeGetIsShooting(long instance, long* args)
	{
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(FromHandle(instance).isShooting);
	}

	public static unsafe long InvokeGetShootingTime(long instance, long* args)
	{
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(FromHandle(instance).shootingTime);
	}

	public static unsafe long InvokeGetConnectionForce(long instance, long* args)
	{
		// deltaTime is read directly as a float from the second slot rather than through a handle.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(FromHandle(instance).GetConnectionForce((Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), *(float*)((byte*)args + 8)));
	}

	public static unsafe long InvokeHideInBody(long instance, long* args)
	{
		FromHandle(instance).HideInBody();
		return -1L;
	}

	public static unsafe long InvokeOnConnectorDestroyed(long instance, long* args)
	{
		FromHandle(instance).OnConnectorDestroyed();
		return -1L;
	}

	public static unsafe long InvokeOnDestroy(long instance, long* args)
	{
		FromHandle(instance).OnDestroy();
		return -1L;
	}

	public static unsafe long InvokeOnTriggerEnter(long instance, long* args)
	{
		FromHandle(instance).OnTriggerEnter((Collider)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long InvokeShoot(long instance, long* args)
	{
		FromHandle(instance).Shoot((Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long InvokeShootFromPosition(long instance, long* args)
	{
		FromHandle(instance).Shoot((Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(ArgAt(args, 8)));
		return -1L;
	}

	public static unsafe long InvokeToIdle(long instance, long* args)
	{
		FromHandle(instance).ToIdle();
		return -1L;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		FromHandle(instance).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		FromHandle(instance).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		FromHandle(instance).Unity_Serialize();
		return -1L;
	}

	public static unsafe long InvokeUpdateBounce(long instance, long* args)
	{
		// Update callbacks read deltaTime as a float straight from the first slot.
		FromHandle(instance).UpdateBounce(*(float*)args);
		return -1L;
	}

	public static unsafe long InvokeUpdateConnected(long instance, long* args)
	{
		FromHandle(instance).UpdateConnected(*(float*)args);
		return -1L;
	}

	public static unsafe long InvokeUpdateFlopBehind(long instance, long* args)
	{
		FromHandle(instance).UpdateFlopBehind(*(float*)args);
		return -1L;
	}

	public static unsafe long InvokeUpdateHideInBody(long instance, long* args)
	{
		FromHandle(instance).UpdateHideInBody(*(float*)args);
		return -1L;
	}

	public static unsafe long InvokeUpdateIdle(long instance, long* args)
	{
		FromHandle(instance).UpdateIdle(*(float*)args);
		return -1L;
	}

	public static unsafe long InvokeUpdateShooting(long instance, long* args)
	{
		FromHandle(instance).UpdateShooting(*(float*)args);
		return -1L;
	}
}
