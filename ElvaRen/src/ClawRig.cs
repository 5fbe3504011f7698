/*
 * Feeds a tentacle the positions of a chain of joint transforms, and can collapse those joints
 * onto the root and ease them back out over a set time. ApplyToTentacle is the per-frame path. It
 * advances the timer started by LerpFromRoot and derives a collapse fraction from it. It then
 * passes either the blended or the raw joint positions, plus the claw position, to the tentacle.
 * Reset and Disable forward to the JointResetter fetched in Awake, so they depend on Awake having
 * run.
 */
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;

public class ClawRig : MonoBehaviour, IUnitySerializable
{
	public Transform root, clavicle, shoulder, elbow, wrist, hand;
	/// <summary>
	/// Weight of the pull toward the root. 1 puts the inner joints on the root, and 0 leaves them
	/// where they are. It is recomputed on every ApplyToTentacle call.
	/// </summary>
	private float squishToRootFraction = 0f;
	private JointResetter jointResetter;

	/// <summary>
	/// Both are -1 while no ease-out runs. A positive duration marks an active one, and the time
	/// grows by frame deltas until it reaches that duration.
	/// </summary>
	private float lerpFromRootDuration = -1;
	private float lerpFromRootTime = -1;

	public void Reset()
	{
		jointResetter.Reset ();
	}

	public void Disable()
	{
		jointResetter.Disable ();
	}

	void Awake() 
	{
		jointResetter = GetComponent<JointResetter> ();
	}

	public void ApplyToTentacle(Tentacle tentacle, Transform clawTransform, float speed)
	{
		// Direction from root to clavicle, taken from the unblended positions, so it stays the
		// same even while the joints are collapsed.
		Vector3 dir = (clavicle.position - root.position).normalized;

		if(lerpFromRootDuration > 0)
		{
			lerpFromRootTime += Time.deltaTime;
			if(lerpFromRootTime >= lerpFromRootDuration)
			{
				squishToRootFraction = 0;
				lerpFromRootDuration = -1;
				lerpFromRootTime = -1;
			}
			else
			{
				// Falls linearly from 1 to 0. For example, duration 0.5 and elapsed 0.2 give 1 -
				// 0.4 = 0.6, so each joint sits 60% of the way toward the root.
				squishToRootFraction = 1 - (lerpFromRootTime / lerpFromRootDuration);
			}
		}
		else
		{
			squishToRootFraction = 0;
		}

		if(squishToRootFraction > 0)
		{
			Vector3 r = root.position;
			// The claw position is passed unblended, so the tentacle's end stays at the claw while
			// the joints before it are drawn in.
			tentacle.SetControlledPositions(dir, Vector3.Lerp (r, r, squishToRootFraction), Vector3.Lerp (clavicle.position, r, squishToRootFraction), Vector3.Lerp (shoulder.position, r, squishToRootFraction), Vector3.Lerp (elbow.position, r, squishToRootFraction), Vector3.Lerp (wrist.position, r, squishToRootFraction), clawTransform.position, speed);
		}
		else
		{
			tentacle.SetControlledPositions(dir, root.position, clavicle.position, shoulder.position, elbow.position, wrist.position, clawTransform.position, speed);
		}
	}

	public void LerpFromRoot(float duration)
	{
		// A duration of zero or less starts nothing, because ApplyToTentacle only counts while the
		// duration is positive.
		lerpFromRootDuration = duration;
		lerpFromRootTime = 0;
	}

	public override void Unity_Serialize()
	{
		// Writes the six references in the same order Unity_Deserialize reads them. Reordering one
		// side alone shifts every field.
		SerializedStateWriter.Instance.WriteUnityEngineObject(root);
		SerializedStateWriter.Instance.WriteUnityEngineObject(clavicle);
		SerializedStateWriter.Instance.WriteUnityEngineObject(shoulder);
		SerializedStateWriter.Instance.WriteUnityEngineObject(elbow);
		SerializedStateWriter.Instance.WriteUnityEngineObject(wrist);
		SerializedStateWriter.Instance.WriteUnityEngineObject(hand);
	}

	public override void Unity_Deserialize()
	{
		root = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
		clavicle = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
		shoulder = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
		elbow = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
		wrist = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
		hand = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
	}

	public override void Unity_RemapPPtrs()
	{
		// Each reference is swapped for its replacement only when it is set, so null references
		// stay null.
		if(root != null)
		{
			root = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(root) as Transform;
		}
		if(clavicle != null)
		{
			clavicle = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(clavicle) as Transform;
		}
		if(shoulder != null)
		{
			shoulder = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(shoulder) as Transform;
		}
		if(elbow != null)
		{
			elbow = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(elbow) as Transform;
		}
		if(wrist != null)
		{
			wrist = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(wrist) as Transform;
		}
		if(hand != null)
		{
			hand = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(hand) as Transform;
		}
	}
}
