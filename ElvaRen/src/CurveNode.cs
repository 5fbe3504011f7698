/*
 * Describes one node in a chain of nodes that together form a path of straight segments between
 * node positions, with rounded corners at the interior nodes. Init measures the segment to the
 * next node, turns the node to face along it and precomputes the corner points (smoothInPos,
 * smoothPosition, smoothOutPos, smoothDir). ChainInit runs Init down the chain, so each node finds
 * its predecessor already prepared. Queries take a distance measured from this node along its
 * segment, hand it to the previous or next node when it falls outside, and return a position,
 * direction, rotation or XY scale. Distance queries measure how far a point is from the segment,
 * the corner or sampled path positions.
 */
using UnityEngine;

public class CurveNode : MonoBehaviour {

    /// <summary>
    /// The user should set the properties below (except the hidden ones,
    /// which are set automatically).
    /// </summary>
	
	[HideInInspector]
	public float distanceFromFirst;
	
	/// <summary>
	/// Straight-line length from this node to nextNode, measured in Init and 0 for the last node.
	/// Most path queries treat it as the end of this node's local distance range.
	/// </summary>
	[HideInInspector]
	public float distanceToNext;
	
	/// <summary>
	/// Replaces the inherited transform property and stays null until Awake assigns it, so Awake
	/// must run before Init or any query that reads it.
	/// </summary>
	public Transform transform { get; private set; }
	
	public CurveNode previousNode;
	public CurveNode nextNode;

    /// <summary>
    /// -1 means "use the default": the smoothIn and smoothOut getters then return half the length
    /// of the adjoining segment.
    /// </summary>
    public float _smoothIn = -1;
    public float _smoothOut = -1;

	public float horizontalRotation;
	public float verticalRotation;
    public float forwardRotation;

    [HideInInspector]
    public Vector3 smoothPosition;
    [HideInInspector]
    public Vector3 smoothInPos;
    [HideInInspector]
    public Vector3 smoothOutPos;
    [HideInInspector]
    public Vector3 smoothDir;

    /// <summary>
    /// Negative because the previous node sits behind this one, at local distance -distanceToNext
    /// of that node; 0 when there is no previous node.
    /// </summary>
    public float distanceFromPrevious
    {
		get 
		{
			if (previousNode == null) {
				return 0;
			}
		
			return -previousNode.distanceToNext;
		}
	}

    /// <summary>
    /// Uses Unity's object truthiness, so a destroyed previous node also counts as missing.
    /// </summary>
    public bool isFirst
    {
        get { return !previousNode; }
    }

    public bool isLast
    {
        get { return !nextNode; }
    }

    /// <summary>
    /// With the default of -1 and a previous segment 10 long, this returns 5; without a previous
    /// node it returns _smoothIn unchanged, -1 by default.
    /// </summary>
    public float smoothIn
    {
        get
        {
            if (_smoothIn == -1.0f && previousNode != null) return (previousNode.distanceToNext * 0.5f);
            return _smoothIn;
        }
        set
        {
            _smoothIn = value;
        }
    }
    /// <summary>
    /// Same default rule applied to this node's own segment: distanceToNext 8 gives 4. The last
    /// node returns the stored value.
    /// </summary>
    public float smoothOut
    {
        get
        {
            if (_smoothOut == -1.0f && nextNode != null) return (distanceToNext * 0.5f);
            return _smoothOut;
        }
        set
        {
            _smoothOut = value;
        }
    }

    public CurveNodePath path;

    /// <summary>
    /// x and y of localScale are later read back as the path's XY scale, so after this reset they
    /// differ from 1 only if set after Awake.
    /// </summary>
    public void Awake()
	{
		transform = gameObject.transform;
        
        // Set transform scale to (1, 1, 1), because we have no use for scaling.
        transform.localScale = Vector3.one;
    }
	
	/// <summary>
	/// The smoothing part reads previousNode's distanceToNext and corner points, so the previous
	/// node must have had Init run first.
	/// </summary>
	public void Init()
	{
		// Set the distance to the next node
		if (nextNode) {
			// Back-links the next node so its own Init finds this node as its predecessor.
			nextNode.previousNode = this;
		
			// Points the forward axis at the next node, so a point on the straight segment is
			// position + forward * distance.
			transform.LookAt(nextNode.transform.position, transform.up);
			
			distanceToNext = (nextNode.transform.position - transform.position).magnitude;
		}
		// Last node in the chain
		else if (previousNode) {
			// The last node has no segment of its own, so it faces along the incoming segment
			// instead.
			distanceToNext = 0;
			transform.rotation = Quaternion.LookRotation(transform.position - previousNode.transform.position, transform.up);
		}

        // Safeguard against scaling of nodes
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 1);
        // lossyScale differs from localScale only when a parent GameObject carries a scale.
        if (transform.localScale != transform.lossyScale)
            Debug.LogWarning("WARNING!!!! CurveNode is nested under a scaled GameObject. This will probably result in bad curve evaluations");

        // Smoothing
        if (!isFirst)
        {
            // A temporary GameObject supplies a transform for converting smoothOutPos into a frame
            // aligned with the corner, and it is destroyed at the end of this block.
            GameObject tmpGO = new GameObject();
            Transform node = tmpGO.transform;
            tmpGO.name = "SmoothingHelper";

            node.parent = transform;

            // The entry point lies smoothIn before this node on the previous segment, and the exit
            // point lies smoothOut after it on this segment. With default values on 10-long
            // segments, each lookup sits 5 from the node, exactly at a smoothing-zone edge, so it
            // takes the straight-line branch.
            smoothInPos = previousNode.WorldPositionFromLocalPathPosition(previousNode.distanceToNext - smoothIn);
            smoothOutPos = this.WorldPositionFromLocalPathPosition(smoothOut);

            smoothDir = smoothOutPos - smoothInPos;
            // The cross product of the two segment directions is the normal of the plane the
            // corner bends in. It is used as the helper's up and is zero on a straight run.
            Vector3 up = Vector3.Cross(previousNode.transform.forward, transform.forward);
            // smoothDir is zero when the entry and exit points coincide, which gives LookRotation
            // no direction, so the node's own rotation is used instead.
            if (smoothDir != Vector3.zero)
                node.rotation = Quaternion.LookRotation(smoothDir, up);
            else
                node.rotation = transform.rotation;
            // A zero parent-relative position places the helper exactly at this node.
            node.localPosition = Vector3.zero;

            // Detaching the helper and resetting its scale leaves an unscaled frame for the point
            // conversions below.
            node.parent = null;
            node.localScale = Vector3.one;

            // In the helper frame z runs along the entry-to-exit line and x is sideways. Keeping
            // half of smoothOutPos's x offset and dropping y and z moves smoothPosition halfway,
            // sideways, from the node toward that line.
            Vector3 smoothIn2 = node.InverseTransformPoint(smoothOutPos);
            smoothIn2 = new Vector3(smoothIn2.x * 0.5f, 0, 0);
            smoothPosition = node.TransformPoint(smoothIn2);
            
            // DestroyImmediate removes the helper within this call rather than at the end of the
            // frame.
            DestroyImmediate(tmpGO);
        }
        else
        {
            // The first node has no corner, so all corner points collapse to its position and
            // smoothDir is its forward axis.
            smoothInPos = transform.position;
            smoothOutPos = transform.position;
            smoothPosition = transform.position;
            smoothDir = transform.forward;
        }
    }
	
	/// <summary>
	/// Converts into node space and multiplies back by lossyScale, so the result is in world-sized
	/// units that can be compared with distanceToNext.
	/// </summary>
	public Vector3 ToLocalPosition(Vector3 worldPosition) 
	{
		Vector3 localPosition = transform.InverseTransformPoint(worldPosition);
        
        Vector3 scale = transform.lossyScale;
		
		localPosition = new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z * scale.z);
		
		return localPosition;
	}

    /// <summary>
    /// Measures to smoothPosition, the rounded corner point, and not to the node's transform
    /// position.
    /// </summary>
    public float DistanceToNode(Vector3 fromWorldPosition)
    {
        return (smoothPosition - fromWorldPosition).magnitude;
    }
	
	/// <summary>
	/// Cache of sampled path positions. It is built on the first DistanceToNodePathLookUp call and
	/// rebuilt only while lookUpWorldPos is null.
	/// </summary>
	protected float[] lookUpLocalPos;
    protected Vector3[] lookUpWorldPos;
	
	public Vector2 DistanceToNodePathLookUp(Vector3 fromWorldPosition) 
	{
        if (lookUpWorldPos == null)
        {
            // Takes one sample per 2 units, with at least 1 and at most 100. For example,
            // distanceToNext 25 gives 12 samples about 2.08 apart, from 0 up to about 22.9, so the
            // segment end itself is not sampled. The last node gets a single sample at its own
            // position.
            int samples = Mathf.Min(Mathf.Max(1, (int)(distanceToNext / 2)), 100);
            lookUpWorldPos = new Vector3[samples];
            lookUpLocalPos = new float[samples];
            float stride = distanceToNext / samples;
            for (int i = 0; i < samples; i++)
            {
                lookUpLocalPos[i] = i * stride;
                lookUpWorldPos[i] = WorldPositionFromLocalPathPosition(lookUpLocalPos[i]);
            }
        }

        // Compares squared distances and takes the square root only once, for the winner.
        float minDist = Mathf.Infinity;
        float bestDist = 0;
        for (int i = 0; i < lookUpWorldPos.Length; i++)
        {
            float dist = (fromWorldPosition - lookUpWorldPos[i]).sqrMagnitude;
            if (dist < minDist)
            {
                minDist = dist;
                bestDist = lookUpLocalPos[i];
            }
        }

        // x is the distance to the nearest sample, and y is that sample's local path distance from
        // this node.
        return new Vector2(Mathf.Sqrt(minDist), bestDist);
	}

	/// <summary>
	/// Performs the same search as the lookup version but resamples the path on every call, so it
	/// follows the current node state. -1 marks "no sample yet".
	/// </summary>
	public Vector2 DistanceToNodePathExpensive(Vector3 fromWorldPosition)
	{
		int samples = Mathf.Min(Mathf.Max(1, (int)(distanceToNext / 2)), 100);
		float stride = distanceToNext / samples;

		float minDist = -1;
		float bestDist = -1;
		float localSample = 0;
		
		Vector3 curSample;

		for (int i = 0; i < samples; i++)
        {
			localSample = i * stride;
			curSample = WorldPositionFromLocalPathPosition(localSample);
			float sqrdist = (fromWorldPosition - curSample).sqrMagnitude;
			
			if (minDist == -1 || sqrdist < minDist) 
            {
				minDist = sqrdist;
				bestDist = localSample;
			}
        }

        return new Vector2(Mathf.Sqrt(minDist), bestDist);
	}
	
	public Vector2 DistanceToNodePathExpensiveBeginning(Vector3 fromWorldPosition) 
	{
		// Searches only the first half of the segment, with one sample per 4 units and no upper
		// cap. For example, distanceToNext 20 gives 5 samples, at 0, 2, 4, 6 and 8.
		int samples = Mathf.Max(1, (int)(distanceToNext / 4));
		float stride = (distanceToNext * 0.5f) / samples;
		
		float minDist = -1;
		float bestDist = -1;
		float localSample = 0;
		
		Vector3 curSample;
		
		for (int i = 0; i < samples; i++) 
        {
			localSample = i * stride;
			curSample = WorldPositionFromLocalPathPosition(localSample);
			float sqrdist = (fromWorldPosition - curSample).sqrMagnitude;
			
			if (minDist == -1 || sqrdist < minDist) 
            {
				minDist = sqrdist;
				bestDist = localSample;
			}
		}
		
		return new Vector2(Mathf.Sqrt(minDist), bestDist);
	}
	
	public Vector2 DistanceToNodePathExpensiveEnd(Vector3 fromWorldPosition)
	{
		int samples = Mathf.Max(1, (int)(distanceToNext / 4));
		// Searches the second half: distanceToNext 20 gives samples at 10, 12, 14, 16 and 18.
		float start = (distanceToNext * 0.5f);
		float stride = start / samples;
		
		float minDist = -1;
		float bestDist = -1;
		float localSample = 0;
		
		Vector3 curSample;
		
		for (int i = 0; i < samples; i++) 
        {
			localSample = start + i * stride;
			curSample = WorldPositionFromLocalPathPosition(localSample);
			float sqrdist = (fromWorldPosition - curSample).sqrMagnitude;
			
			if (minDist == -1 || sqrdist < minDist) 
            {
				minDist = sqrdist;
				bestDist = localSample;
			}
		}
		
		return new Vector2(Mathf.Sqrt(minDist), bestDist);
	}


    /// <summary>
    /// Finds the distance from a position to the curve.
    /// </summary>
    public float DistanceToNodePath(Vector3 fromWorldPosition)
	{
		// Just to make sure this doesn't fail
		if (isLast) 
        {
			// The last node has no segment, so only its corner point is measured.
			return DistanceToNode(fromWorldPosition);
		}
		
		// In node space z runs along the segment, from 0 at this node to distanceToNext at the
		// next one.
		Vector3 localPosition = ToLocalPosition(fromWorldPosition);
		
		// A point behind the node is handed back up the chain until a segment contains it; the
		// first node measures straight to its own origin.
		if (localPosition.z < 0) 
        {
			if (previousNode == null) 
            {
				return localPosition.magnitude;
			}
			
			return previousNode.DistanceToNodePath(fromWorldPosition);
		} 
        else if (localPosition.z > distanceToNext) 
        {
			// Past the segment end only the next node's corner point is measured, not the next
			// segment.
			return nextNode.DistanceToNode(fromWorldPosition);
		}
		
		// Dropping z leaves the perpendicular offset from the straight segment. The corner point
		// is also checked, and the smaller of the two distances wins.
		localPosition = new Vector3(localPosition.x, localPosition.y, 0);
		
		float distance = (smoothPosition - fromWorldPosition).magnitude;
		
		if (distance < localPosition.magnitude)
        {
			return distance;
		}
		
		return localPosition.magnitude;
	}
	
	/// <summary>
	/// Works like DistanceToNodePath without recursion: points before the segment measure to this
	/// node's corner point, and points past it measure to the next node's, or to this node's own on
	/// the last node.
	/// </summary>
	public float DistanceToStraightLineNodePath(Vector3 fromWorldPosition)
	{
		Vector3 localPosition = ToLocalPosition(fromWorldPosition);
		
		if (localPosition.z < 0) 
        {
			return DistanceToNode(fromWorldPosition);
		} 
        else if (localPosition.z > distanceToNext) 
        {
			if (nextNode != null) 
            {
				return nextNode.DistanceToNode(fromWorldPosition);
			}
			return DistanceToNode(fromWorldPosition);
		}
		
		localPosition = new Vector3(localPosition.x, localPosition.y, 0);
		
		return localPosition.magnitude;
	}
	
	/// <summary>
	/// The frame's origin is smoothPosition with z along smoothDir, so z is the distance along the
	/// corner's line and x, y are the offset from it.
	/// </summary>
	public Vector3 ToSmoothLineLocal(Vector3 worldPosition)
	{
		Matrix4x4 matrix = Matrix4x4.TRS(smoothPosition, Quaternion.LookRotation(smoothDir, transform.up), Vector3.one).inverse;
		Vector3 localPosition = matrix.MultiplyPoint3x4(worldPosition);

		return localPosition;
	}
	
	/// <summary>
	/// Perpendicular distance from the corner's line, found as in ToSmoothLineLocal with z dropped.
	/// </summary>
	public float DistanceToSmoothLine(Vector3 worldPosition)
	{
		Matrix4x4 matrix = Matrix4x4.TRS(smoothPosition, Quaternion.LookRotation(smoothDir, transform.up), Vector3.one).inverse;
		Vector3 localPosition = matrix.MultiplyPoint3x4(worldPosition);
		
		localPosition = new Vector3(localPosition.x, localPosition.y, 0);
		
		return localPosition.magnitude;
	}
	
	/// <summary>
	/// Projects onto whichever line is closer sideways, the node's segment or the corner line, and
	/// adds that projection to distanceFromFirst. The result is a distance along the whole chain
	/// and is not clamped to the segment.
	/// </summary>
	public float ClosestPathPosition(Vector3 worldPosition)
	{
		Vector3 localPosition = ToLocalPosition(worldPosition);
		Vector3 smoothLocalPosition = ToSmoothLineLocal(worldPosition);
		
		if (new Vector3(smoothLocalPosition.x, smoothLocalPosition.y, 0).magnitude < new Vector3(localPosition.x, localPosition.y, 0).magnitude) 
        {
			return distanceFromFirst + smoothLocalPosition.z;
		}
		
		return distanceFromFirst + localPosition.z;
	}

    /// <summary>
    /// Picks the segment the same way the position lookup does. It then orients along the path
    /// direction, applies the interpolated horizontal, vertical and roll angles, and blends the up
    /// vector between this node and the next.
    /// </summary>
    public Quaternion WorldRotationFromLocalPathPosition(float localDistance)
    {
        if (isLast)
        {
            return transform.rotation;
        }

        // On the first node a negative distance falls through, and Unity's Lerp clamps the
        // fraction, so the angles and up stay equal to this node's own.
        if (localDistance < 0 && !isFirst)
        {
            return previousNode.WorldRotationFromLocalPathPosition(previousNode.distanceToNext + localDistance);
        }

        if (localDistance > distanceToNext && !isLast)
        {
            return nextNode.WorldRotationFromLocalPathPosition(localDistance - distanceToNext);
        }

        Vector3 forward = PathDirectionFromLocalPathPosition(localDistance);

        float hSum = horizontalRotation;
        float vSum = verticalRotation;

        if (!isLast)
        {
            // Fraction along the segment: distance 3 on a 12-long segment gives 0.25, so
            // horizontal angles of 10 and 30 blend to 15.
            float lerp = localDistance / distanceToNext;
            hSum = Mathf.Lerp(horizontalRotation, nextNode.horizontalRotation, lerp);
            vSum = Mathf.Lerp(verticalRotation, nextNode.verticalRotation, lerp);
        }

        Vector3 up = transform.up;
        if (distanceToNext > 0)
        {
            float lerp = localDistance / distanceToNext;
            up = Vector3.Lerp(transform.up, nextNode.transform.up, lerp);
        }
        Vector3 side = Vector3.Cross(forward, up);

        Quaternion qh = Quaternion.AngleAxis(hSum, up);
        Quaternion qv = Quaternion.AngleAxis(vSum, side);

        forward = qh * qv * forward;

        float fSum = forwardRotation;
        if (distanceToNext > 0)
        {
            float lerp = localDistance / distanceToNext;
            // up is blended afresh, so the roll angle fSum is applied once, about the final
            // forward axis.
            up = Vector3.Lerp(transform.up, nextNode.transform.up, lerp);
            fSum = Mathf.Lerp(forwardRotation, nextNode.forwardRotation, lerp);
            up = Quaternion.AngleAxis(fSum, forward) * up;
        }
        return Quaternion.LookRotation(forward, up);
    }

    /// <summary>
    /// Interpolates the x and y of localScale between this node and the next. Init fixes z at 1,
    /// and the conversion to Vector2 drops it.
    /// </summary>
    public Vector2 XYScaleFromLocalPathPosition(float localDistance)
    {
        if (isLast)
        {
            Vector3 exactS = transform.localScale;
            return new Vector2(exactS.x, exactS.y);
        }
        else if (localDistance == 0.0f)
        {
            Vector3 exactS = transform.localScale;
            return new Vector2(exactS.x, exactS.y);
        }

        if (localDistance < 0)
        {
            if (!isFirst)
            {
                return previousNode.XYScaleFromLocalPathPosition(previousNode.distanceToNext + localDistance);
            }

            Vector3 exactS = transform.localScale;
            return new Vector2(exactS.x, exactS.y);
        }

        if (localDistance > distanceToNext)
        {
            if (!isLast)
            {
                return nextNode.XYScaleFromLocalPathPosition(localDistance - distanceToNext);
            }

            Vector3 exactS = transform.localScale;
            return new Vector2(exactS.x, exactS.y);
        }

        if (distanceToNext > 0)
        {
            float lerp = localDistance / distanceToNext;
            // Distance 2 on a 4-long segment with x scales 1 and 3 gives 2.
            Vector2 lerpS = Vector2.Lerp(transform.localScale, nextNode.transform.localScale, lerp);
            return lerpS;
        }

        Vector3 exactScale = transform.localScale;
        return new Vector2(exactScale.x, exactScale.y);
    }

    /// <summary>
    /// WorldPosition is a local path position evaluated in world space.
    /// Local meaning between this node and the next one.
    /// </summary>
    public Vector3 WorldPositionFromLocalPathPosition(float localDistance)
    {
		if (isLast) 
        {
			return transform.position; // Cannot calculate world position if there is no bezier point anywhere
		}
		
		// A negative distance is re-expressed from the previous node. For example, -3 with a
		// previous segment of 10 becomes 7 on that segment; before the first node the result
		// clamps to its position.
		if (localDistance < 0) 
        {
			if (isFirst) 
            {
				return transform.position;
			}
			
			// Ask the node before with how much distance is left
			return previousNode.WorldPositionFromLocalPathPosition(previousNode.distanceToNext + localDistance);
		} 
		else if (localDistance > distanceToNext) 
        {
			if (isLast) 
            {
				return transform.position;
			}
			
			return nextNode.WorldPositionFromLocalPathPosition(localDistance - distanceToNext);
		}

        // Inside the exit zone of this node's corner, the result blends from smoothPosition at
        // distance 0 into the straight line at smoothOut. Lerping between two lerps with the same
        // fraction gives a curve rather than a kink. The first node skips this zone, and where
        // zones overlap this one takes priority.
        if (!isFirst && smoothOut > 0 && localDistance < smoothOut)
        {
            // With smoothOut 5 and distance 2, the fraction is 0.4. The point then lies 40% of the
            // way from the point 40% along smoothPosition→smoothOutPos toward the straight-line
            // point.
            float lerp = localDistance / smoothOut;
            Vector3 forward = transform.position + transform.forward * localDistance;
            Vector3 smoothLine = Vector3.Lerp(smoothPosition, smoothOutPos, lerp);
            return Vector3.Lerp(smoothLine, forward, lerp);
        }
        else if (!isLast && nextNode.smoothIn > 0 && distanceToNext - localDistance < nextNode.smoothIn)
        {
            // Inside the next node's entry zone the fraction rises from 0 at the zone start to 1
            // at the next node. For example, segment 10, next smoothIn 5 and distance 8 leave 2,
            // so the fraction is 1 - 2/5 = 0.6; at the node the result reaches the next node's
            // smoothPosition.
            float lerp = 1 - ((distanceToNext - localDistance) / nextNode.smoothIn);
            Vector3 forward = transform.position + transform.forward * localDistance;
            Vector3 smoothLine = Vector3.Lerp(nextNode.smoothInPos, nextNode.smoothPosition, lerp);
            return Vector3.Lerp(forward, smoothLine, lerp);
        }

        // Outside both zones the point lies on the straight segment along the node's forward axis.
        return transform.position + transform.forward * localDistance;
	}

	/// <summary>
	/// Estimates the direction numerically from two path positions, then turns it by the blended
	/// horizontal and vertical angles.
	/// </summary>
	public Vector3 PathDirectionFromLocalPathPosition(float localDistance)
	{
		if (localDistance < 0) 
        {
            if (!isFirst)
            {
                return previousNode.PathDirectionFromLocalPathPosition(previousNode.distanceToNext + localDistance);
            }
            // Before the first node, and past the last segment, the direction at the nearest end
            // is used.
            return PathDirectionFromLocalPathPosition(0);
		} 
		else if (localDistance > distanceToNext) 
        {
			if (!isLast) 
            {
				return nextNode.PathDirectionFromLocalPathPosition(localDistance - distanceToNext);
			}
			return PathDirectionFromLocalPathPosition(distanceToNext);
		}

		// Calculate the path direction without using simple equations to ensure
		// we get the expected world path direction, even if there is a nested parent 
		// game object with a rotation assigned.
		Vector3 worldPosition1 = WorldPositionFromLocalPathPosition(localDistance + 0.02f * distanceToNext);
		// The ahead sample lies 2% of the segment length forward, while the behind sample is a
		// fixed 0.02 units back; at distance 0 the behind sample reaches into the previous
		// segment.
		Vector3 worldPosition2 = WorldPositionFromLocalPathPosition(localDistance - 0.02f);
		Vector3 direction = worldPosition1 - worldPosition2;

        // On the last node both samples coincide, since all its positions are its own, so its
        // forward axis is used instead.
        if (direction == Vector3.zero)
        {
            direction = transform.forward;
        }

        float hSum = horizontalRotation;
        float vSum = verticalRotation;

        if (!isLast)
        {
            float lerp = localDistance / distanceToNext;
            hSum = Mathf.Lerp(horizontalRotation, nextNode.horizontalRotation, lerp);
            vSum = Mathf.Lerp(verticalRotation, nextNode.verticalRotation, lerp);
        }

        Vector3 up = transform.up;
        if (distanceToNext > 0)
        {
            float lerp = localDistance / distanceToNext;
            up = Vector3.Lerp(transform.up, nextNode.transform.up, lerp);
        }

        Vector3 side = Vector3.Cross(direction, up);

        Quaternion qh = Quaternion.AngleAxis(hSum, up);
        Quaternion qv = Quaternion.AngleAxis(vSum, side);

        return qh * qv * direction;
	}
	
	/// <summary>
	/// Turns the node to face the next one while keeping its up as close as possible to the
	/// previous node's up. The first node is left unchanged, and the last node copies its
	/// predecessor's rotation.
	/// </summary>
	public void Straighten()
	{
		if (previousNode == null) 
        {
			return;
		}
		
		if (nextNode == null) 
        {
			transform.rotation = previousNode.transform.rotation;
			return;
		}

        Vector3 forward = transform.position - previousNode.transform.position;
        Vector3 nextDir = nextNode.transform.position - transform.position;

        // Crossing twice yields the previous node's up with its component along nextDir removed,
        // and that becomes the up of the new rotation.
        Vector3 up = Vector3.Cross(previousNode.transform.up, nextDir);
        Vector3 side = Vector3.Cross(nextDir, up);

        float angle = Vector3.Angle(forward, nextDir);

        if (angle < 90)
        {
            transform.rotation = Quaternion.LookRotation(nextDir, side);
        }
        else
        {
            transform.rotation = Quaternion.LookRotation(nextDir, side);
        }
	}
	
	/// <summary>
	/// Runs Init here and then on each following node in order, which keeps the rule that a node's
	/// predecessor is prepared first. Nodes before this one are not touched.
	/// </summary>
	public void ChainInit()
	{
		Init();
		
		CurveNode currentNode = nextNode;
		
		// Stops at the end of the chain, or when a closed chain leads back to this node.
		while(currentNode && currentNode != this) 
        {
			currentNode.Init();
			
			currentNode = currentNode.nextNode;
		}
	}
}
