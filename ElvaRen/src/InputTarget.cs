/*
 * Keeps static registries of enabled aim targets, one list per target kind, so the aiming code can
 * pick a target without searching the scene. OnEnable and OnDisable add and remove each instance
 * from the list that matches its targetType, and Update refreshes its cached screen position every
 * frame from the main camera. Three static queries scan one list: the nearest unobstructed target
 * inside a sphere, the highest-priority target inside a cone, and the target whose on-screen
 * radius contains a screen point. All three skip invincible targets, and the sphere and cone
 * queries also skip allreadyTargeted ones.
 */
using System.Collections.Generic;
using ElvaRen.Framework;
using UnityEngine;


#region Assets/Scripts/InputTarget.cs
// Helper class to make it easier to hit a target with the Lemmy aiming
public class InputTarget : MonoBehaviour
{
	public InputTarget()
	{
	}

	protected internal InputTarget(System.UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// Holds the enabled Creature targets; the Contains check in OnEnable keeps each instance in it
	/// at most once.
	/// </summary>
	public static readonly List<InputTarget> renderedCreatureTargets = new List<InputTarget>();

	public static readonly List<InputTarget> renderedTentacleMagnetTargets = new List<InputTarget>();

	public enum TargetType
	{
		Creature,
		TentacleMagnet
	}

	float _extraPriority;

	public Transform inputTransform;
	public float extraAimingAngle;

	// Extra size in inches added to the creatures input target
	public float targetSizeAddedInches;

	public TargetType targetType;
	public float extraPriority
	{
		get
		{
			return this._extraPriority;
		}
		set
		{
			this._extraPriority = value;
		}
	}
	public float priority
	{
		get
		{
			return this.conePriority + this.extraPriority;
		}
	}

	public Vector3 screenPosition;

	public bool isInvincible;

	public bool allreadyTargeted;

	/// <summary>
	/// Starts at -1 and is written only by GetBestTargetInCone, so priority reflects the most
	/// recent cone query plus extraPriority.
	/// </summary>
	protected float conePriority = -1;

	void Awake()
	{
		// Falls back to the object's own transform when none was assigned, so the distance,
		// linecast and projection code can read inputTransform.
		if (this.inputTransform == null)
		{
			this.inputTransform = gameObject.transform;
		}
	}

	void OnSetInvincible(bool isInvincible)
	{
		this.isInvincible = isInvincible;
	}

	void OnEnable()
	{
		if (this.targetType == TargetType.Creature && !renderedCreatureTargets.Contains(this))
		{
			renderedCreatureTargets.Add(this);
		}

		if (this.targetType == TargetType.TentacleMagnet && !renderedTentacleMagnetTargets.Contains(this))
		{
			renderedTentacleMagnetTargets.Add(this);
		}
	}

	void OnDisable()
	{
		if (this.targetType == TargetType.Creature)
		{
			renderedCreatureTargets.Remove(this);
		}

		if (this.targetType == TargetType.TentacleMagnet)
		{
			renderedTentacleMagnetTargets.Remove(this);
		}
	}

	void Update()
	{
		// The z component keeps the depth from WorldToScreenPoint, which GetTargetSizeRadiusInches
		// compares against Lemmy's depth.
		this.screenPosition = MainCamera.Instance.WorldToScreenPoint(this.inputTransform.position);
	}

	public static InputTarget GetBestTargetInSphere(Vector3 position, float radius, TargetType type, LayerMask obstructingLayers)
	{
		// Search for the best target inside sphere

		InputTarget bestTarget = null;

		List<InputTarget> targetList = null;

		if (type == TargetType.Creature)
		{
			targetList = renderedCreatureTargets;
		}

		if (type == TargetType.TentacleMagnet)
		{
			targetList = renderedTentacleMagnetTargets;
		}

		// -1 means no candidate yet; squared distances are never negative, so the first target
		// that passes both tests is always taken.
		float bestTargetSqrMagnitude = -1f;

		for (int i = 0; i < targetList.Count; ++i)
		{
			if (targetList[i].isInvincible == false && !targetList[i].allreadyTargeted)
			{
				// Check if target is inside sphere
				float sqrMagnitude = (targetList[i].inputTransform.position - position).sqrMagnitude;

				// Compares squared values to avoid a square root: with radius 3, a squared
				// distance of up to 9 counts as inside.
				if (sqrMagnitude > (radius * radius))
				{
					// Target was outside sphere
					continue;
				}

				RaycastHit hit;

				// Any collider on obstructingLayers between the target and the query point rejects
				// that target.
				if (Physics.Linecast(targetList[i].inputTransform.position, position, out hit, obstructingLayers))
				{
					continue;
				}

				if (bestTargetSqrMagnitude == -1f || sqrMagnitude < bestTargetSqrMagnitude)
				{
					bestTarget = targetList[i];
					bestTargetSqrMagnitude = sqrMagnitude;
				}
			}
		}

		return bestTarget;
	}

	public static InputTarget GetBestTargetInCone(out float angularPrecision, Vector3 fromPos, Vector3 direction, float angle, float distanceOffset, float distance, TargetType type, float preferClosest)
	{
		angularPrecision = -1f;

		InputTarget bestTarget = null;

		float bestPriority = -1;

		List<InputTarget> targetList = null;

		if (type == TargetType.Creature)
		{
			targetList = renderedCreatureTargets;
		}

		if (type == TargetType.TentacleMagnet)
		{
			targetList = renderedTentacleMagnetTargets;
		}

		Debug.DrawRay(fromPos, direction.normalized * distance, Color.green);

		for (int i = 0; i < targetList.Count; ++i)
		{
			float angleFromCenter;

			if (targetList[i].isInvincible == false && 
				!targetList[i].allreadyTargeted &&
				MathUtils.CheckCone(fromPos, direction, angle + targetList[i].extraAimingAngle, distanceOffset, distance, targetList[i].inputTransform.position, out angleFromCenter))
			{
				// Runs the same cone test again to fill angleFromCenter and stores the cone score,
				// so priority adds extraPriority on top of it. The highest sum wins, and its angle
				// is returned as angularPrecision.
				targetList[i].conePriority = targetList[i].GetTargetConePriority(out angleFromCenter, fromPos, direction, angle, distanceOffset, distance, preferClosest);
				
				if (bestPriority == -1 || targetList[i].priority > bestPriority)
				{
					bestTarget = targetList[i];
					bestPriority = targetList[i].priority;
					angularPrecision = angleFromCenter;
				}
			}
		}

		return bestTarget;
	}

	public static InputTarget GetClosestTarget(Vector2 screenPosition, Vector3 distanceOrigin, TargetType type)
	{
		// Uses preferClosest 1 and puts no limit on screen or world distance.
		return GetClosestTarget(screenPosition, distanceOrigin, type, 1f, float.MaxValue, float.MaxValue);
	}

	public static InputTarget GetClosestTarget(Vector2 screenPosition, Vector3 distanceOrigin, TargetType type, float preferClosest, float maxDistance, float maxViewportDistance)
	{
		InputTarget bestTarget = null;
		float bestTargetPriority = -1;

		List<InputTarget> targetList = null;

		if (type == TargetType.Creature)
		{
			targetList = renderedCreatureTargets;
		}

		if (type == TargetType.TentacleMagnet)
		{
			targetList = renderedTentacleMagnetTargets;
		}


		for (int i = 0; i < targetList.Count; ++i)
		{
			Vector2 screenPositionOffset = (Vector2)targetList[i].screenPosition - screenPosition;
			Vector2 inches = ScreenTools.ScreenPixelsToInches(screenPositionOffset);
			if (targetList[i].isInvincible == false && inches.magnitude < targetList[i].GetTargetSizeRadiusInches())
			{
				float priority = screenPositionOffset.magnitude;
				float worldDistance = (targetList[i].inputTransform.position - distanceOrigin).magnitude;
				if (priority > maxViewportDistance) continue;
				if (worldDistance > maxDistance) continue;
				// Lower scores win, and screen offset weighs 100 times as much. A target 20 px off
				// and 5 units away scores 2005, while one 10 px off and 500 units away scores
				// 1500, so the second one wins.
				priority = priority*100 + worldDistance*preferClosest;
				if (bestTargetPriority == -1 || priority < bestTargetPriority)
				{
					bestTarget = targetList[i];
					bestTargetPriority = priority;
				}
			}
		}

		return bestTarget;
	}

	public float GetTargetConePriority(out float angleFromCenter, Vector3 fromPos, Vector3 direction, float angle, float distanceOffset, float distance, float preferClosest)
	{
		float distanceToTarget = (this.inputTransform.position - fromPos).magnitude;

		bool inside = MathUtils.CheckCone(fromPos, direction, angle + this.extraAimingAngle, distanceOffset, distance, this.inputTransform.position, out angleFromCenter);

		if (inside == false)
		{
			return -1f;
		}
		
		// Adds the angle as a fraction of the widened cone to the distance fraction scaled by
		// preferClosest, then inverts the sum so that smaller values score higher. An angle of 10
		// in a 20 cone gives 0.5, and a distance of 5 of 10 with preferClosest 1 gives 0.5, so the
		// score is 10 / 1 = 10.
		float invert = angleFromCenter / (angle + this.extraAimingAngle) + distanceToTarget / distance * preferClosest;

		float target = 10f / invert;

		return target;
	}

	public float GetTargetSizeRadiusInches()
	{
		// Remap to viewSpace
		float distance = this.screenPosition.z - Lemmy.Instance.screenPosition.z;

		// t is 0 at or nearer than targetCloseDistance and 1 at or beyond targetFarDistance,
		// measured as depth beyond Lemmy. With close 10, far 30 and a depth difference of 20, t is
		// 0.5 and the radius falls midway between the close and far inches.
		float t = Mathf.Clamp01((distance - TweakableData.Instance.targetCloseDistance) / (TweakableData.Instance.targetFarDistance - TweakableData.Instance.targetCloseDistance));

		return AspectAndResolutionHandler.Instance.ScreenInchesMultiplier * (
			Mathf.Lerp(TweakableData.Instance.targetRadiusInchesClose, TweakableData.Instance.targetRadiusInchesFar, t) + this.targetSizeAddedInches);
	}

	public bool CheckInsideRadius(Vector2 mousePosition)
	{
		Vector2 screenPositionOffset = (Vector2)this.screenPosition - mousePosition;

		return ScreenTools.ScreenPixelsToInches(screenPositionOffset).magnitude < this.GetTargetSizeRadiusInches();
	}

	/// <summary>
	/// Checks only creature targets, returns on the first hit, and ignores invincibility.
	/// </summary>
	public static bool CheckAnyTargetInsideRadius(Vector2 mousePosition)
	{
		for (int i = 0; i < renderedCreatureTargets.Count; ++i)
		{
			if (renderedCreatureTargets[i].CheckInsideRadius(mousePosition))
			{
				return true;
			}
		}

		return false;
	}
}
#endregion
