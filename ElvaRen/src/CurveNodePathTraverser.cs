/*
 * Keeps a cursor on a CurveNodePath as a node plus a distance past that node, and asks the path
 * for world positions, rotations and directions at that cursor. The activeNode setter zeroes the
 * local distance, so every caller that sets both assigns the node first. The cursor is moved by
 * path distance through pathPosition or by a world point through FindClosestFromWorldPosition.
 */
using UnityEngine;
using System;
using WinRTBridge;

/*
 * This code tracks a path's current position and the node at that position.  Also has some useful methods.
 */

public class CurveNodePathTraverser
{
	public CurveNodePath path;

	//traversal values
	float _activeNodePosition;
	CurveNode _activeNode;

	//---CONSTRUCTION---//
	public CurveNodePathTraverser(CurveNodePath path)
	{
		this.path = path;
		// SetTransforms runs Awake on every node before firstNode is read; with an empty node list
		// firstNode is null, and so is activeNode.
		path.SetTransforms();
		activeNode = path.firstNode;
	}

	//---PUBLIC VARIABLES---//
	public float activeNodePosition
	{
		get {return _activeNodePosition;}
		protected set {_activeNodePosition = value;}
	}

	/// <summary>
	/// Gets and sets the path position global to the entire path.
	/// </summary>
	public float pathPosition
	{
		get {return activeNode.distanceFromFirst + activeNodePosition;}
		set 
		{
			// NodeAtDistance picks the node whose span holds value, and the remainder becomes the
			// local offset; e.g. nodes starting at 0, 40 and 70 with value 55 pick the node at 40
			// and leave 15, so the getter again gives 55.
			activeNode = path.NodeAtDistance(value);
			activeNodePosition = value - activeNode.distanceFromFirst;
		}
	}

	/// <summary>
	/// Returns the current interpolated position in 3-space using the active node.
	/// </summary>
	public Vector3 pathWorldPosition
	{
		// Steps from the node's own position along its forward axis by the local offset, a
		// straight-line estimate that does not use the path's curve queries as
		// CurrentWorldPosition does.
		get {return activeNode.transform.position + activeNode.transform.forward * _activeNodePosition;}
	}

	public CurveNode activeNode
	{
		get {return _activeNode;}
		set
		{
			_activeNode = value;
			// Any node change puts the cursor back at that node's start.
			activeNodePosition = 0.0f;
		}
	}

	public float pathLength
	{
		get {return path.pathLength;}
	}

	//---METHODS---//
	public virtual void FindClosestFromWorldPosition(Vector3 worldPosition)
	{
		float tDist;
		CurveNode node;
		float lastActiveNodePosition;

		// The Lookup search ranks segments by straight-line distance, then checks the neighbour
		// ahead or behind; the distance to the path in tDist is discarded.
		path.GetClosestPathInfoLookup(worldPosition, out tDist, out lastActiveNodePosition, out node);

		activeNode = node;
		// Assigned after activeNode, whose setter would otherwise wipe this value.
		activeNodePosition = lastActiveNodePosition;
	}

	public Vector3 CurrentWorldPosition()
	{
		return CurrentWorldPosition(0);
	}

	public Vector3 CurrentWorldPosition(float offset)
	{
		// PositionOnPath wraps the sum on a circular path and clamps it to [0, pathLength]
		// otherwise: with length 100, pathPosition 90 and offset 20, this gives 10 on a loop and
		// 100 on an open path.
		return path.PositionOnPath(this.pathPosition + offset);
	}

	public Quaternion CurrentWorldRotation()
	{
		return CurrentWorldRotation(0.0f);
	}

	public Quaternion CurrentWorldRotation(float offset)
	{
		return path.RotationOnPath(this.pathPosition + offset);
	}

	public Vector3 CurrentPathDirection(float offset)
	{
		return path.ForwardVectorOnPath(this.pathPosition + offset);
	}

	/// <summary>
	/// Sets a new path for this path traverser.  Resets the traverser and initializes the nodes.
	/// </summary>
	public void SetNewPath(CurveNodePath path)
	{
		this.path = path;
		path.SetTransforms();
		activeNode = path.firstNode;
		_activeNodePosition = 0.0f;
	}

	// Constructors
	protected internal CurveNodePathTraverser (UIntPtr dummy)
	{
	}

	/// <summary>
	/// Each Bridge method resolves the instance handle, reads any float argument by reinterpreting
	/// its slot, and returns the result as a GC handle; methods with no result return -1.
	/// </summary>
	public static unsafe long BridgeCurrentPathDirection(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).CurrentPathDirection(*(float*)args));
	}

	public static unsafe long BridgeCurrentWorldPosition(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).CurrentWorldPosition());
	}

	public static unsafe long BridgeCurrentWorldPositionWithOffset(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).CurrentWorldPosition(*(float*)args));
	}

	public static unsafe long BridgeCurrentWorldRotation(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).CurrentWorldRotation());
	}

	public static unsafe long BridgeCurrentWorldRotationWithOffset(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).CurrentWorldRotation(*(float*)args));
	}

	public static unsafe long BridgeFindClosestFromWorldPosition(long instance, long* args)
	{
		((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).FindClosestFromWorldPosition((UnityEngine.Vector3)(GCHandledObjects.GCHandleToObject(*args)));
		return -1L;
	}

	public static unsafe long BridgeGetActiveNode(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).activeNode);
	}

	public static unsafe long BridgeGetActiveNodePosition(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).activeNodePosition);
	}

	public static unsafe long BridgeGetPathLength(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).pathLength);
	}

	public static unsafe long BridgeGetPathPosition(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).pathPosition);
	}

	public static unsafe long BridgeGetPathWorldPosition(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).pathWorldPosition);
	}

	public static unsafe long BridgeSetActiveNode(long instance, long* args)
	{
		((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).activeNode = (CurveNode)(GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long BridgeSetActiveNodePosition(long instance, long* args)
	{
		((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).activeNodePosition = *(float*)args;
		return -1L;
	}

	public static unsafe long BridgeSetPathPosition(long instance, long* args)
	{
		((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).pathPosition = *(float*)args;
		return -1L;
	}

	public static unsafe long BridgeSetNewPath(long instance, long* args)
	{
		((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject (instance))).SetNewPath((CurveNodePath)(GCHandledObjects.GCHandleToObject(*args)));
		return -1L;
	}
}
