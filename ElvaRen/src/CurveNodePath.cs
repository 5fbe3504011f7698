using UnityEngine;
using System;
using System.Collections.Generic;
using WinRTBridge;

/*
 * This code allows you to build a series of CurveNodes and at runtime query a path specified by them.
 * It's a simple interface for splines or circuits.
 */

public class CurveNodePath : MonoBehaviour, IUnitySerializable
{
	//---CONSTRUCTION---//
	public List<CurveNode> nodes = new List<CurveNode>();

	/// <summary>
	/// Parameterless constructor; the nodes list is already created by its field initializer.
	/// </summary>
	public CurveNodePath()
	{
	}

	//---PUBLIC VARIABLES---//
	public event Action OnDestroyed;

	/// <summary>
	/// An empty list also reports true, since firstNode and lastNode are then both null.
	/// </summary>
	public bool isCircular	//is teh circuit a loop?
	{
		// True when Initialize found the chain looping back to the start node and appended it
		// again as the last entry.
		get {return lastNode == firstNode;}
	}
	public CurveNode lastNode
	{
		get {return nodes.Count == 0 ? null : nodes[nodes.Count-1];}
	}
	public CurveNode firstNode
	{
		get{
			// Checks for null because Unity_Deserialize and the remapper can replace the list.
			if(nodes == null)
				return null;
			if(nodes.Count == 0)
				return null;
			else
				return nodes[0];
		}
	}

	//---METHODS---//
	public void Add(CurveNode node)
	{
		nodes.Add(node);
	}

	public bool Contains(CurveNode node)
	{
		return nodes.Contains(node);
	}

	/// <summary>
	/// Read from the last entry's cumulative distance, so it is only valid after Initialize has
	/// filled distanceFromFirst.
	/// </summary>
	public float pathLength
	{
		get{return nodes.Count == 0 ? 0 : lastNode.distanceFromFirst;}
	}



	/// <summary>
	/// Finds the next closest node to the last found closest node.  This approach assumes some information is known, i.e.
	/// the result does not return the true closest node to a world position, but the closest node to a WORLD POSITION AND LAST CLOSEST POSITION.
	/// This approach is meant to save time used in iteratively searching through every node, which is extremely time-inefficient.  This approach
	/// is also a bit unconventional, in that it requires knowing two things to operate correctly.
	/// </summary>
	public void GetAdjustedClosestPathInfo(Vector3 worldPosition, float oldLocalPathPos, CurveNode oldNode, out float distance, out float localPathPos, out CurveNode newNode)
	{
		// oldNode must be non-null. Only it and one neighbour are tested, so the result can drift
		// if the position jumps more than a segment between calls.
		CurveNode node0 = oldNode;
		// Throughout, x is the distance to the path and y is the local path position along that
		// node's segment.
		Vector2 node0Distance = node0.DistanceToNodePathExpensive(worldPosition);

		// -1 is a placeholder; it is only read when node1 is set.
		Vector2 node1Distance = new Vector2(-1.0f, -1.0f);
		CurveNode node1 = null;
		// Past the halfway point the next segment is the likelier match, otherwise the previous
		// one. Example: distanceToNext 10 and local position 6 test the next node.
		if (node0.nextNode != null && node0Distance.y > node0.distanceToNext * 0.5f)
		{ 
			node1Distance = node0.nextNode.DistanceToNodePathExpensiveBeginning(worldPosition);
			node1 = node0.nextNode;
		} else if (node0.previousNode != null)
		{
			node1Distance = node0.previousNode.DistanceToNodePathExpensiveEnd(worldPosition);
			node1 = node0.previousNode;
		}

		// Ties keep node0. The returned localPathPos is relative to whichever node is returned.
		if (node1 != null && node1Distance.x < node0Distance.x)
		{
			distance = node1Distance.x;
			localPathPos = node1Distance.y;
			newNode = node1;
		} else
		{
			distance = node0Distance.x;
			localPathPos = node0Distance.y;
			newNode = node0;
		}
	}

	/// <summary>
	/// Finds distance to closest node using a straight line distance calculation.  This can result in nodes that are actually far away being chosen, but is usually an efficient way
	/// of finding a decent node in most scenarios.
	/// </summary>
	public void GetClosestPathInfoFaster(Vector3 worldPosition, out float distance, out float localPathPos, out CurveNode node)
	{
		//Find closest node using a straight line distance calculation
		CurveNode closestNode = null;
		// Infinity makes the first tested segment always win the first comparison.
		float closestSqrLength = Mathf.Infinity;
		float t = 0.0f;
		// Needs at least one node with a nextNode before the first one without; otherwise
		// closestNode stays null at the lookup below.
		foreach (CurveNode n in nodes)
		{
			// Stops at the first node with no successor, which is the end of an open chain.
			if (n.nextNode == null)
				break;

			// t is written by the call but not read here.
			Vector3 point = MathUtils.ClosestPtPointSegment(worldPosition, n.transform.position, n.nextNode.transform.position, ref t);
			float sqrLength = Vector3.SqrMagnitude(point - worldPosition);
			if (sqrLength < closestSqrLength)
			{
				closestNode = n;
				closestSqrLength = sqrLength;
			}
		}

		Vector2 tempDistance = closestNode.DistanceToNodePathLookUp(worldPosition);
		distance = tempDistance.x;
		localPathPos = tempDistance.y;
		node = closestNode;
	}


	/// <summary>
	/// Finds minimum distance node using a straight line distance calculation, then compares this node with adjacent nodes for potentially better placement.
	/// </summary>
	public void GetClosestPathInfoLookup(Vector3 worldPosition, out float distance, out float localPathPos, out CurveNode node)	//fastest approach
	{
		//First, find relative closest node using the distance from worldPosition to each node.  This can lead to wrong results, but is a decent bet analytically.
		float currentMinimumSqrDistance = -1;
		// -1 marks "no candidate yet"; squared distances are never negative, so it cannot clash
		// with a real value.
		CurveNode node0 = null;
		float t = 0.0f;
		for (int nodeIndex = 0; nodeIndex < nodes.Count; nodeIndex++)
		{
			if (nodes[nodeIndex].nextNode == null)
				break;

			Vector3 point = MathUtils.ClosestPtPointSegment(worldPosition, nodes[nodeIndex].transform.position, nodes[nodeIndex].nextNode.transform.position, ref t);
			float sqrDistance = Vector3.SqrMagnitude(point - worldPosition);
			if (currentMinimumSqrDistance == -1 || sqrDistance < currentMinimumSqrDistance)
			{
				node0 = nodes[nodeIndex];
				currentMinimumSqrDistance = sqrDistance;
			}
		}

		// Same precondition as GetClosestPathInfoFaster: node0 is null if no node has a nextNode.
		Vector2 nodeClosestDistance = node0.DistanceToNodePathLookUp(worldPosition);


		Vector2 node1Distance = new Vector2(-1.0f, -1.0f);
		CurveNode node1 = null;

		//Determines if actual closest node is in front of or behind the closest node we discovered.
		//Since nodes are linear between each other, we can compare the expected distances from localPathPosition=0 and localPathPosition=node.distanceToNext, then choose from those.
		if (node0.nextNode != null && nodeClosestDistance.y > node0.distanceToNext * 0.5f)
		{ 
			node1Distance = node0.nextNode.DistanceToNodePathLookUp(worldPosition);
			node1 = node0.nextNode;
		} else if (node0.previousNode != null)
		{
			node1Distance = node0.previousNode.DistanceToNodePathLookUp(worldPosition);
			node1 = node0.previousNode;
		}

		if (node1 != null && node1Distance.x < nodeClosestDistance.x)
		{
			distance = node1Distance.x;
			localPathPos = node1Distance.y;
			node = node1;
		} else
		{
			distance = nodeClosestDistance.x;
			localPathPos = nodeClosestDistance.y;
			node = node0;
		}
	}

	public void GetClosestPathInfo(Vector3 worldPosition, out float distance, out float localPathPos, out CurveNode node)	
	{
		float currentMinimumSqrDistance = -1;
		CurveNode node0 = null;
		for (int nodeIndex = 0; nodeIndex < nodes.Count; nodeIndex++)
		{
			// Unlike the Lookup variant, every node is tested, including one without a nextNode.
			float testDist = nodes[nodeIndex].DistanceToStraightLineNodePath(worldPosition);
			if (currentMinimumSqrDistance == -1 || testDist < currentMinimumSqrDistance)
			{
				node0 = nodes[nodeIndex];
				currentMinimumSqrDistance = testDist;
			}
		}

		Vector2 nodeClosestDistance = node0.DistanceToNodePathExpensive(worldPosition);


		Vector2 node1Distance = new Vector2(-1.0f, -1.0f);
		CurveNode node1 = null;

		//Determines if actual closest node is in front of or behind the closest node we discovered.
		//Since nodes are linear between each other, we can compare the expected distances from localPathPosition=0 and localPathPosition=node.distanceToNext, then choose from those.
		if (node0.nextNode != null && nodeClosestDistance.y > node0.distanceToNext * 0.5f)
		{ 
			node1Distance = node0.nextNode.DistanceToNodePathExpensive(worldPosition);
			node1 = node0.nextNode;
		} else if (node0.previousNode != null)
		{
			node1Distance = node0.previousNode.DistanceToNodePathExpensive(worldPosition);
			node1 = node0.previousNode;
		}

		if (node1 != null && node1Distance.x < nodeClosestDistance.x)
		{
			distance = node1Distance.x;
			localPathPos = node1Distance.y;
			node = node1;
		} else
		{
			distance = nodeClosestDistance.x;
			localPathPos = nodeClosestDistance.y;
			node = node0;
		}
	}

	public float GetClosestPathPosition(Vector3 worldPosition)
	{
		CurveNode closestNode = GetClosestNode(worldPosition);

		// Draws for one frame in the editor Scene view and does not affect the result.
		Debug.DrawLine(closestNode.transform.position, worldPosition, Color.red);
		return closestNode.ClosestPathPosition(worldPosition);
	}

	/// <summary>
	/// Returns the CurveNode who's path is closest to an arbitrary worldPosition.
	/// </summary>
	public CurveNode GetClosestNode(Vector3 worldPosition)
	{
		// Throws on an empty list.
		float cachedClosest = nodes[0].DistanceToNodePath(worldPosition);
		int closestIndex = 0;
		for (int i=1; i<nodes.Count; ++i)
		{
			float testClosest = nodes[i].DistanceToNodePath(worldPosition);
			// Using >= keeps the lower index on ties.
			if (testClosest >= cachedClosest)
				continue;

			closestIndex = i;
			cachedClosest = testClosest;
		}
		return nodes[closestIndex];
	}

	public Vector3 PositionOnPath(float distance)
	{
		// Open paths clamp, e.g. -5 becomes 0 and 120 becomes 100 on a path of length 100. Loops
		// wrap instead.
		if (isCircular)
			distance = MathUtils.PositiveModulo(distance, pathLength);
		else
			distance = Mathf.Clamp(distance, 0.0f, pathLength);

		// The whole-path distance is handed to firstNode as a local position measured from the
		// start.
		return firstNode.WorldPositionFromLocalPathPosition(distance);
	}

	public Quaternion RotationOnPath(float distance)
	{
		if (isCircular)
			distance = MathUtils.PositiveModulo(distance, pathLength);
		else
			distance = Mathf.Clamp(distance, 0.0f, pathLength);

		return firstNode.WorldRotationFromLocalPathPosition(distance);
	}

	public Matrix4x4 MatrixOnPath(float distance)
	{
		// PositionOnPath and RotationOnPath wrap or clamp again; an already wrapped or clamped
		// value passes through unchanged.
		if (isCircular)
			distance = MathUtils.PositiveModulo(distance, pathLength);
		else
			distance = Mathf.Clamp(distance, 0.0f, pathLength);

		Vector3 pos = PositionOnPath(distance);
		Quaternion rot = RotationOnPath(distance);

		// Starts as all zeros; every column is set below, giving a rotation with translation and
		// no scale.
		Matrix4x4 transform = new Matrix4x4();
		// Vector3 converts to a Vector4 with w = 0, so only the fourth column carries w = 1.
		transform.SetColumn(0, rot * Vector3.right);
		transform.SetColumn(1, rot * Vector3.up);
		transform.SetColumn(2, rot * Vector3.forward);
		transform.SetColumn(3, new Vector4(pos[0], pos[1], pos[2], 1.0f));

		return transform;
	}

	public Vector3 ForwardVectorOnPath(float distance)
	{
		if (isCircular)
			distance = MathUtils.PositiveModulo(distance, pathLength);
		else
			distance = Mathf.Clamp(distance, 0.0f, pathLength);
		
		return firstNode.PathDirectionFromLocalPathPosition(distance);
	}

	/// <summary>
	/// Returns a node at a respective distance.
	/// </summary>
	public CurveNode NodeAtDistance(float distance)
	{
		if (isCircular)
			distance = MathUtils.PositiveModulo(distance, pathLength);
		else
			distance = Mathf.Clamp(distance, 0.0f, pathLength);

		// Exact endpoints are handled first; in a loop lastNode is firstNode.
		if (distance == 0.0f)
			return firstNode;
		if (distance == pathLength)
			return lastNode;
		// Returns the node whose segment contains the distance; a distance exactly on a boundary
		// picks the earlier node. Example: nodes at 0, 10 and 25 give node 0 for 10 and node 1 for
		// 12.
		for (int i = 0; i < nodes.Count-1; ++i)
		{
			CurveNode node = nodes[i];
			if (node.nextNode.distanceFromFirst >= distance)
				return node;
		}
		Debug.LogError("PATH NodeAtDistance IS SOMEHOW NOT RETURNING A NODE. Check initialization methods.");
		return null;
	}

	/// <summary>
	/// Initialize the CurveNodePath from startNode.
	/// </summary>
	public void Initialize(CurveNode startNode)
	{
		// A null start leaves the existing list untouched.
		if (startNode == null)
		{
			Debug.Log("Node path " + name + " contains no start node. Please remove", this);
			return;
		}

		// Cleared first because the walk below uses Contains to detect that the chain has come
		// back round.
		nodes.Clear();

		startNode.ChainInit();
		startNode.name = "0_curveNode";
		Add(startNode);
		startNode.distanceFromFirst = 0.0f;
		startNode.path = this;

		int i = 1;
		CurveNode node = startNode.nextNode;
		// Stops at a missing or destroyed next node, or at one already added, which ends a looping
		// chain.
		while (node && !Contains(node))
		{
			node.name = String.Format("{0}_curveNode", i);
			// Cumulative length. Example: a previous node at 10 with distanceToNext 4 puts this
			// node at 14. Relies on previousNode pointing back along the chain.
			node.distanceFromFirst = node.previousNode.distanceFromFirst + node.previousNode.distanceToNext;
			Add(node);
			node.path = this;
			node = node.nextNode;
			++i;
		}

		// The revisited node is appended a second time and its distanceFromFirst is overwritten
		// with the loop total. It is the same object, so if it is the start node its own value
		// changes too. The Count check keeps a single self-linked node from being added twice.
		if (node && nodes.Count > 1)
		{
			node.distanceFromFirst = node.previousNode.distanceFromFirst + node.previousNode.distanceToNext;
			Add(node);
		}
	}

	/// <summary>
	/// Straightens each node who's transform does not posses an identity quaternion.
	/// </summary>
	public void Straighten()
	{
		for (int i = 0; i < nodes.Count; ++i)
		{
			CurveNode node = nodes[i];
			node.Straighten();
		}
	}

	/// <summary>
	/// Rebuilds the chain from the stored first node.
	/// </summary>
	private void OnSectionReset()
	{
		if (nodes.Count == 0)
		{
			Debug.Log("Node path " + name + " contains no nodes. Please remove", this);
			return;
		}

		Initialize(nodes[0]);
	}

	/// <summary>
	/// Calls each node's Awake directly to re-run its setup; the traverser does this before reading
	/// firstNode.
	/// </summary>
	internal void SetTransforms()
	{
		for (int i = 0; i < nodes.Count; i++)
		{
			CurveNode node = nodes[i];
			node.Awake();
		}
	}

	/// <summary>
	/// Subscribers run once, then the list is cleared so the destroyed path no longer holds the
	/// handlers.
	/// </summary>
	private void OnDestroy()
	{
		if (OnDestroyed != null)
			OnDestroyed();
		OnDestroyed = null;
	}

	public override void Unity_Serialize ()
	{
		// A null list is written as count 0, so reading it back gives an empty list rather than
		// null.
		if (nodes == null)
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32 (0);
		}
		else
		{
			// The count must come before the objects, in the order Unity_Deserialize reads them.
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32 (this.nodes.Count);
			for (int i = 0; i < nodes.Count; i++)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (nodes [i]);
			}
		}

	}

	public override void Unity_Deserialize ()
	{
		int nodesLength = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32 ();
		this.nodes = new System.Collections.Generic.List<CurveNode> (nodesLength);
		for (int i = 0; i < nodesLength; i++)
		{
			this.nodes.Add (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject () as CurveNode);
		}
	}

	public override void Unity_RemapPPtrs ()
	{
		if (nodes != null)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				// Replaces each reference in place; the list length never changes.
				nodes [i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance (nodes [i]) as CurveNode;
			}
		}
	}

	// Constructors
	protected internal CurveNodePath (UIntPtr dummy) :
		base (dummy)
	{
	}

	/// <summary>
	/// Void bridge calls return -1. Object arguments arrive as GC handles, floats as raw values in
	/// the argument slots.
	/// </summary>
	public static unsafe long BridgeAdd(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).Add((CurveNode)(GCHandledObjects.GCHandleToObject(*args)));
		return -1L;
	}

	public static unsafe long BridgeAddOnDestroyed(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).OnDestroyed += (Action)(GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long BridgeContains(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).Contains((CurveNode)(GCHandledObjects.GCHandleToObject(*args))));
	}

	public static unsafe long BridgeForwardVectorOnPath(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).ForwardVectorOnPath(*(float*)args));
	}

	public static unsafe long BridgeGetFirstNode(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).firstNode);
	}

	public static unsafe long BridgeGetIsCircular(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).isCircular);
	}

	public static unsafe long BridgeGetLastNode(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).lastNode);
	}

	public static unsafe long BridgeGetPathLength(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).pathLength);
	}

	public static unsafe long BridgeGetClosestNode(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).GetClosestNode((UnityEngine.Vector3)(GCHandledObjects.GCHandleToObject(*args))));
	}

	public static unsafe long BridgeGetClosestPathPosition(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).GetClosestPathPosition((UnityEngine.Vector3)(GCHandledObjects.GCHandleToObject(*args))));
	}

	public static unsafe long BridgeInitialize(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).Initialize((CurveNode)(GCHandledObjects.GCHandleToObject(*args)));
		return -1L;
	}

	public static unsafe long BridgeMatrixOnPath(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).MatrixOnPath(*(float*)args));
	}

	public static unsafe long BridgeNodeAtDistance(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).NodeAtDistance(*(float*)args));
	}

	public static unsafe long BridgeOnDestroy(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).OnDestroy();
		return -1L;
	}

	public static unsafe long BridgeOnSectionReset(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).OnSectionReset();
		return -1L;
	}

	public static unsafe long BridgePositionOnPath(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).PositionOnPath(*(float*)args));
	}

	public static unsafe long BridgeRemoveOnDestroyed(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).OnDestroyed -= (Action)(GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long BridgeRotationOnPath(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).RotationOnPath(*(float*)args));
	}

	public static unsafe long BridgeSetTransforms(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).SetTransforms();
		return -1L;
	}

	public static unsafe long BridgeStraighten(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).Straighten();
		return -1L;
	}

	public static unsafe long BridgeUnityDeserialize(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long BridgeUnityRemapPPtrs(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long BridgeUnitySerialize(long instance, long* args)
	{
		((CurveNodePath)(GCHandledObjects.GCHandleToObject (instance))).Unity_Serialize();
		return -1L;
	}
}
