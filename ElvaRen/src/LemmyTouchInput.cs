/*
 * Turns screen presses into tentacle or claw shots, swipe gestures into the Shield, Bomb and
 * Bezerk powers, and arrow keys into the same powers. Update gathers this frame's new touch and
 * mouse presses into wrappers, keeps ongoing touches to measure swipes, and once a touch moves far
 * enough switches to swipe mode, where the gesture's largest displacement picks a power. Presses
 * not held back by swiping go through a fixed precedence: UI hit, off-viewport, creature claw,
 * direct wall raycast, proximity cone cast, then a straight shot. Each shot stays cancellable for
 * about 0.1 seconds, so a swipe starting right after can cancel it. Input is gated by a static set
 * of disabler keys shared by all instances, filled by messages and by a startup key.
 */
using UnityEngine;
using System;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using static ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using System.Collections.Generic;

public class LemmyTouchInput : MonoBehaviour
{
	public LemmyTouchInput()
	{
	}

	protected internal LemmyTouchInput(System.UIntPtr dummy) : base(dummy)
	{
	}

	[SerializeField] protected LemmyTentacleLogic tentacleLogic;
	/// <summary>
	/// Static and shared by every instance; CheckForConnectionHit skips these colliders when
	/// picking the nearest wall hit.
	/// </summary>
	public static List<Collider> ignoreTheseColliders = new List<Collider>();


	/// <summary>
	/// In the editor mouse buttons are always read; elsewhere only when this is true.
	/// </summary>
	public bool mouseInputEnabled = false;
	/// <summary>
	/// Set from swipe start until a power fires or the finger lifts; while set, new touches do not
	/// shoot and no new swipe is looked for.
	/// </summary>
	private bool isSwiping;

	[NonSerialized]
    public Swipe currentSwipe;

	/// <summary>
	/// Touches kept across frames from their Began frame so their movement since start can be
	/// measured.
	/// </summary>
	private List<SwipeDetectionTouch> swipeDetectionTouches = new List<SwipeDetectionTouch>();

	private RaycastHit[] wallHits;

	/// <summary>
	/// Recent shots; Update ages them and drops them after 0.1 seconds, and a swipe starting before
	/// then calls AttemptCancel on each.
	/// </summary>
	private List<ShootInputAction> cancellableInputActions = new List<ShootInputAction>();

	private List<TouchWrapper> _touchWrappers = new List<TouchWrapper>();
	private List<MouseTouchWrapper> _mouseToucheWrappers = new List<MouseTouchWrapper>();

	/// <summary>
	/// Input is on only while this is empty; each disabler key is stored once, so a single Enable
	/// with the same key removes it.
	/// </summary>
	private static List<string> disableInputs = new List<string>();

	private static bool inputEnabled
	{
		get { return disableInputs.Count == 0; }
	}

	void Start()
	{
		MessageSystem.Register<EnableShootingInput>(EnableShootingInput, this.gameObject);
		MessageSystem.Register<DisableShootingInput>(DisableShootingInput, this.gameObject);

        // The "Startup" key keeps input off until the first SprintIsReady message arrives.
        disableInputs.Add("Startup");
        MessageSystem.Register<SprintIsReady>(OnSprintIsReady, this.gameObject);
	}

    private void OnSprintIsReady(SprintIsReady message)
    {
        // Unregistering makes only the first SprintIsReady remove the startup key.
        MessageSystem.UnRegister<SprintIsReady>(OnSprintIsReady);
        disableInputs.Remove("Startup");
    }

	private void DisableShootingInput(DisableShootingInput message)
	{
        // The cursor-on message goes out on every disable, even when the key is already present.
        MessageSystem.Send(new MenuCursorOn());
		if(!disableInputs.Contains(message.Disabler)) { disableInputs.Add(message.Disabler); }
	}

	private void EnableShootingInput(EnableShootingInput message)
	{
		
		if(disableInputs.Contains(message.Disabler)) { disableInputs.Remove(message.Disabler); }
		// The cursor turns off only when the last key is gone; with keys "Pause" and "Menu",
		// enabling "Pause" leaves the cursor on.
		if (inputEnabled)
		{
            MessageSystem.Send(new MenuCursorOff());
		}
	}

    public static void FlushDisableInputs()
    {
        // Removes every key, the startup key included, without sending any cursor message.
        disableInputs.Clear();
    }

	void Update()
	{
		//cancellableInputActions
		for (int i = cancellableInputActions.Count - 1; i >= 0; i--)
		{
			// Iterating from the end keeps the remaining indexes valid while RemoveAt drops
			// entries older than 0.1 seconds of unscaled time.
			ShootInputAction action = cancellableInputActions[i];
			action.duration += TimeUtils.deltaTimeIgnoreTimescale;
			if (cancellableInputActions[i].duration > 0.1f)
			{
				
				cancellableInputActions.RemoveAt(i);
				
			}
			else
			{
				cancellableInputActions[i] = action;
			}

		}

		// Shot aging above still runs while input is disabled; everything below, keyboard powers
		// included, is skipped.
		if (!inputEnabled) return;
		_touchWrappers.Clear();
		_mouseToucheWrappers.Clear();

		// Mouse presses count only when no finger touches the screen; buttons 0 to 2 each give one
		// wrapper on the frame they go down.
		if (Application.isEditor || mouseInputEnabled)
		if (Input.touchCount == 0)
		{
			for (int i = 0; i < 3; i++)
			{
				if (Input.GetMouseButtonDown(i))
				{
					_mouseToucheWrappers.Add(new MouseTouchWrapper(i));
				}

			}
		}

		// Only Began touches become wrappers, so each finger press shoots at most once.
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.touches[i];
			
			if (touch.phase == TouchPhase.Began)
			{
				_touchWrappers.Add(new TouchWrapper(touch));
			}
		}

		//remove leftover touches
		for (int i = swipeDetectionTouches.Count - 1; i >= 0; i--)
		{
			
			// Ended or cancelled entries are dropped before this frame's new touches are added.
			if (swipeDetectionTouches[i].touch.phase == TouchPhase.Ended
				|| swipeDetectionTouches[i].touch.phase == TouchPhase.Canceled)
			{

				swipeDetectionTouches.RemoveAt(i);
				
			}
		}

		//add new touches
		for (int i = 0; i < _touchWrappers.Count; i++)
		{
			swipeDetectionTouches.Add(new SwipeDetectionTouch(_touchWrappers[i]));

		}

		// Both checks run in the same frame, so a swipe detected here is analyzed at once.
		if (!isSwiping)
		{
			AnalyzeTouchesForSwiping(swipeDetectionTouches);
		}

		if (isSwiping)
		{
			AnalyzeSwipe(currentSwipe);
		}

		//shoot input systems

		

		if(!isSwiping)
		for (int i = 0; i < _touchWrappers.Count; i++)
		{
			AnalyzeTouchForShootInput(_touchWrappers[i]);
		}

		for (int i = 0; i < _mouseToucheWrappers.Count; i++)
		{
			AnalyzeTouchForShootInput(_mouseToucheWrappers[i]);
		}

		KeyboardPowerActivationCheck();
    }

	/// <summary>
	/// The first moving touch whose distance from its start, in inches, exceeds the threshold
	/// starts the swipe; the break keeps it to one swipe per frame.
	/// </summary>
	private void AnalyzeTouchesForSwiping(List<SwipeDetectionTouch> touches)
	{
		for (int i = 0; i < touches.Count; i++)
		{
			SwipeDetectionTouch touch = touches[i];
			if (touch.touch.phase == TouchPhase.Moved)
			{
				float inchMagnitude = touches[i].DeltaInchesSinceStart.magnitude;
				
				if (inchMagnitude > TweakableData.Instance.swipeStartThressholdInches)
				{
					isSwiping = true;
					MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.InputMessages.SwipeStarted());
					currentSwipe = new Swipe(touches[i]);

					for (int c = 0; c < cancellableInputActions.Count; c++)
					{						
						cancellableInputActions[c].AttemptCancel();
					}


					break;
				}
			}
		}
	}

	private void KeyboardPowerActivationCheck()
	{
		if (Input.GetKeyDown(KeyCode.LeftArrow))
			LemmyPowers.UseShield();

		if (Input.GetKeyDown(KeyCode.DownArrow))
			LemmyPowers.UseBomb();

		if (Input.GetKeyDown(KeyCode.RightArrow))
			LemmyPowers.UseBezerk();
	}

	/// <summary>
	/// Right, left and down are tested in that order and the first past its threshold fires its
	/// power and ends the swipe. Otherwise progress fractions in 0..1 are sent; with both
	/// thresholds 2 and a displacement of (0.5, -1), down is 0.5, hLeft 0 and hRight 0.25.
	/// </summary>
	private void AnalyzeSwipe(Swipe swipe)
	{
		
		Vector2 inches = swipe.GetHighestDeltaScreenPositionInches();
	
		if (inches.x > TweakableData.Instance.swipeDeltaHorizontal)
		{
			LemmyPowers.UseBezerk();
			isSwiping = false;
			MessageSystem.Send(new SwipeEnded());
		}
		else
			if (inches.x < -TweakableData.Instance.swipeDeltaHorizontal)
			{
				LemmyPowers.UseShield();
				isSwiping = false;
                MessageSystem.Send(new SwipeEnded());
			}
			else
				if (inches.y < -TweakableData.Instance.swipeDeltaHorizontal)    //interting intentionally bugged!
				{
					LemmyPowers.UseBomb();
					isSwiping = false;
					MessageSystem.Send(new SwipeEnded());
				}
				else
				{
					float down = Mathf.Clamp01(-inches.y / TweakableData.Instance.swipeDeltaVertical);
					float hLeft = Mathf.Clamp01(-inches.x / TweakableData.Instance.swipeDeltaHorizontal);
					float hRight = Mathf.Clamp01(inches.x / TweakableData.Instance.swipeDeltaHorizontal);

					MessageSystem.Send(new PowerSwipeUpdated(down, hLeft, hRight));
				}

		// Releasing without crossing any threshold ends the swipe with no power.
		if(swipe.CheckForLift())
		{
			isSwiping = false;
			MessageSystem.Send(new SwipeEnded());
		}



	}

	/// <summary>
	/// Mouse and touch overloads run the same steps, so a change to one belongs in the other; each
	/// early return consumes the press.
	/// </summary>
	private void AnalyzeTouchForShootInput(MouseTouchWrapper touch)
	{
		//first, perform a few tests to determine if this touch is valid for tentacle shooting

		if (UIController.CheckForInterfaceHit(touch.ScreenPosition)) return;

		Vector3 middle = MainCamera.Instance.InputCam.ScreenToViewportPoint(new Vector3(touch.ScreenPosition.x,
			touch.ScreenPosition.y,
			0f));

		// Viewport coordinates outside 0..1 mean the press lies outside the input camera's rect.
		if (middle.x < 0f || middle.x > 1f || middle.y < 0f || middle.y > 1f) return;
		
		//OK IT'S A VALID INPUT.
		//here's the precedence of ray casting: 

		//1. creature grab

		if (CheckForClawAttack(touch.ScreenPosition)) return;

		//2. instant bg hit

		if (CheckForConnectionHit((Vector3)touch.ScreenPosition)) return;

		//3. proximity bg hit (pseudo cone cast)

		if (CheckForProximityWallHit_PseudoConeCast((Vector3)touch.ScreenPosition)) return;

		//4. SHOOT STRAIGHT BECAUSE WE CAN'T DO ANYTHING CRAZY

		ShootSquashedRay((Vector3)touch.ScreenPosition);
		

	}

	private void AnalyzeTouchForShootInput(TouchWrapper touch)
	{
		//first, perform a few tests to determine if this touch is valid for tentacle shooting
       
		if (UIController.CheckForInterfaceHit(touch.ScreenPosition)) return;

		Vector3 middle = MainCamera.Instance.InputCam.ScreenToViewportPoint(new Vector3(touch.ScreenPosition.x,
			touch.ScreenPosition.y,
			0f));

		if (middle.x < 0f || middle.x > 1f ||  middle.y < 0f || middle.y > 1f) return;
        
		//OK IT'S A VALID INPUT.
		//here's the precedence of ray casting: 

		//1. creature grab

		if (CheckForClawAttack(touch.ScreenPosition)) return;

		//2. instant bg hit

		if (CheckForConnectionHit((Vector3)touch.ScreenPosition)) return;

		//3. proximity bg hit (pseudo cone cast)

		if (CheckForProximityWallHit_PseudoConeCast((Vector3)touch.ScreenPosition)) return;

		//4. SHOOT STRAIGHT BECAUSE WE CAN'T DO ANYTHING CRAZY

		ShootSquashedRay((Vector3)touch.ScreenPosition);


	}

    /// <summary>
    /// Casts up to 300 units against layer 0 only and shoots at the nearest hit not in
    /// ignoreTheseColliders; RaycastAll results are unordered, hence the search, with -1 marking no
    /// candidate yet.
    /// </summary>
    private bool CheckForConnectionHit(Vector3 screenPosition)
    {
        Ray testRay = MainCamera.Instance.ScreenPointToRay(screenPosition);
		Debug.DrawRay(testRay.origin, testRay.direction * 200f, Color.black,1000f);
		wallHits = Physics.RaycastAll(testRay, 300f, 1);
		int closestHit = -1;
		bool worldHit = false;
		float closestDistance = -1f;
		for(int i=0; i< wallHits.Length; i++)
		{
			if (ignoreTheseColliders.Contains(wallHits[i].collider))
			{
				continue;
			}


			worldHit = true;
			if (closestDistance == -1 || wallHits[i].distance < closestDistance)
			{
				closestHit = i;
				closestDistance = wallHits[i].distance;
			}
		}

		if (worldHit)
		{
			ShootTentacleAtWall(wallHits[closestHit].point, wallHits[closestHit].normal);
            return true;
		}
        return false;
    }

    /// <summary>
    /// A single raycast against layer 8 only, shooting at the first hit.
    /// </summary>
    private bool CheckForBounceHit(Vector3 screenPosition)
    {
        Ray testRay = MainCamera.Instance.ScreenPointToRay(screenPosition);
        RaycastHit hit;
        bool worldHit = Physics.Raycast(testRay, out hit, 300, 1 << 8);
        if (worldHit)
        {
            ShootTentacleAtWall(hit.point, hit.normal);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The cone cast starts where the touch ray reaches Lemmy's screen depth; its second argument
    /// is the configured radius scaled by depth over check distance, so radius 4, depth 50 and
    /// distance 100 give 2.
    /// </summary>
    private bool CheckForProximityWallHit_PseudoConeCast(Vector3 screenPosition)
    {
        Ray testRay = MainCamera.Instance.ScreenPointToRay(screenPosition);
        //get starting point for the pseudo cone cast

        float screenPaperDepth = MainCamera.Instance.WorldToScreenPoint(Lemmy.Instance.transform.position).z;   //we only do this 1 time!
        //create the pseudo cone cast params
        RaycastHit hit;
        bool worldHit = CollisionTools.PseudoConeCast(testRay.origin + screenPaperDepth * testRay.direction, 
            TweakableData.Instance.screenSpaceCollisionCheckRadius * (screenPaperDepth / TweakableData.Instance.screenSpaceCollisionCheckDistance), 
            TweakableData.Instance.screenSpaceCollisionCheckRadius, 
            testRay.direction, 
            out hit, 
            TweakableData.Instance.screenSpaceCollisionCheckDistance, 
            1,
            TweakableData.Instance.screenSpaceCollisionCheckCount, 
            TweakableData.Instance.screenSpaceCollisionCheckOnionLayers);

        if (worldHit)
        {
            //do a simple raycast from the player-lemmy to this position again, check 
            Vector3 directionFromLemmy = (hit.point - Lemmy.Instance.transform.position);
            // A line-of-sight raycast from Lemmy replaces the cone hit, one unit longer than the
            // gap so the point itself is reached; if it misses, nothing is shot.
            worldHit = Physics.Raycast(Lemmy.Instance.transform.position, directionFromLemmy, out hit, directionFromLemmy.magnitude + 1, 1);

        }
        if (worldHit)
        {
            ShootTentacleAtWall(hit.point, hit.normal);
            return true;
        }

        return false;
    }

	/// <summary>
	/// Takes the screen offset from Lemmy to the press, adds a forward part of screen width times a
	/// fraction (1000 wide at 0.3 gives 300), and rotates it into world space by the gameplay
	/// camera. The fraction comes from a curve over the angle between path direction and camera
	/// forward.
	/// </summary>
	private void ShootSquashedRay(Vector3 screenPosition)
	{
		Vector3 lWorldPos = MathUtils.ThrowAwayZ(MainCamera.Instance.WorldToScreenPoint(Lemmy.Instance.transform.position));
		Vector3 testDirection = MathUtils.ThrowAwayZ(screenPosition) - lWorldPos;

        
		Vector3 pathCamDirection = Lemmy.Instance.positionOnMainPath.CurrentPathDirection().normalized;
		Vector3 gameplayCamDirection = MainCamera.Instance.GetGameplayCamTransform().forward;

		Debug.DrawLine(Lemmy.Instance.transform.position, pathCamDirection * 10f, Color.red, 10f);
		Debug.DrawLine(Lemmy.Instance.transform.position, gameplayCamDirection * 10f, Color.blue, 10f);

		float angleBetweenPathCamAndGameplayCam = Vector3.Angle(pathCamDirection, gameplayCamDirection);

		float forwardShootFraction = TweakableData.Instance.pathCamForwardDotToForwardShootFraction.Evaluate(angleBetweenPathCamAndGameplayCam) * TweakableData.Instance.forwardShootFraction;
		
		Vector3 shootWorldDirection = MainCamera.Instance.GetGameplayCamTransform().TransformDirection(testDirection + Vector3.forward * (float)Screen.width * forwardShootFraction);

		TentacleTip tentacle = tentacleLogic.GetNextTentacle();
		tentacle.Shoot(shootWorldDirection, Lemmy.Instance.transform.position);

		ShootInputAction action = new ShootInputAction(tentacle);

		cancellableInputActions.Add(action);

	}

	
	/// <summary>
	/// Applies up to two climb assists that push Lemmy and shift the tentacle origin before
	/// shooting.
	/// </summary>
	private void ShootTentacleAtWall(Vector3 position, Vector3 normal)
	{
		Vector3 direction = position - Lemmy.Instance.transform.position;
		Vector3 additionalsShootOffset = Vector3.zero;

		float distanceToTarget = direction.magnitude;
		if (distanceToTarget < TweakableData.Instance.ledgeClimbHelpDistance_AngleBased)
		{
			float angle = Vector3.Angle(normal, direction);
			// Under 90 degrees the surface normal points along the line from Lemmy to the hit, so
			// Lemmy is pushed along it and the origin moves 5 units.
			if (angle < 90)
			{
				Lemmy.Instance.rigidbody.AddForce(normal * TweakableData.Instance.ledgeClimbHelpForce_AngleBased);
				additionalsShootOffset += normal * 5f;
			}

			

		}

		// The check line stops 5 units short of the target, capped by the setting; with setting
		// 10, distance 20 gives 10, distance 8 gives 3 and distance 3 gives 0.
		distanceToTarget = Mathf.Max(0f, Mathf.Min(TweakableData.Instance.ledgeClimbHelpDistance_RaycastBased, direction.magnitude - 5f)); 

		RaycastHit meh;
		if (Physics.Linecast(Lemmy.Instance.transform.position, Lemmy.Instance.transform.position + direction.normalized * distanceToTarget, out meh, 1 << 0 | 1 << 8))
		{
			Vector3 n = meh.normal;
			Vector3 toPlane = direction + normal * 9;
			// Two cross products give a tangent perpendicular to the shot direction, used to push
			// Lemmy and shift the origin 12 units.
			Vector3 newDir = Vector3.Cross(n, toPlane);
			Vector3 tangent = Vector3.Cross(direction, newDir);

			Debug.DrawRay(meh.point, tangent.normalized * 20f, Color.red, 20f);
			Debug.DrawLine(Lemmy.Instance.transform.position, meh.point, Color.green, 20f);

			Lemmy.Instance.rigidbody.AddForce(tangent.normalized * TweakableData.Instance.ledgeClimbHelpForce_RaycastBased);
			additionalsShootOffset += tangent.normalized * 12;
		}

        // Subtracting the offset keeps the tentacle aimed at the original point from its shifted
        // origin.
        direction -= additionalsShootOffset;

		TentacleTip tentacle = tentacleLogic.GetNextTentacle();
		tentacle.Shoot(direction, Lemmy.Instance.transform.position + additionalsShootOffset);
        ShootInputAction action = new ShootInputAction(tentacle);
        cancellableInputActions.Add(action);
    }

    /// <summary>
    /// A collider on layer 0 or 8 between the camera and the nearest creature sends the press on to
    /// the wall checks. With no free claw it still returns true, consuming the press without a
    /// shot.
    /// </summary>
    private bool CheckForClawAttack(Vector2 screenPosition)
	{
		Claw claw = tentacleLogic.GetAvailableClaw();
		InputTarget target = InputTarget.GetClosestTarget(screenPosition,
			Lemmy.Instance.transform.position,
			InputTarget.TargetType.Creature,
			0.8f,
			500f,
			1000f);
		if (target == null) return false;
		Ray ray = MainCamera.Instance.ScreenPointToRay(screenPosition);
		float distanceToTarget = (target.inputTransform.position - ray.origin).magnitude;
		if (Physics.Raycast(ray, distanceToTarget, 1 << 0 | 1 << 8))
			return false;

		if (claw != null)
		{
			claw.ShootForTarget(target, TweakableData.Instance.shootAtTargetDuration);
		}
		else
		{
			return true;
		}

        // Reached only with a claw, so only real claw shots become cancellable.
        ShootInputAction action = new ShootInputAction(claw);
        cancellableInputActions.Add(action);
        return true;
	}
}
