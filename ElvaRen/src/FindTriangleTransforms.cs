using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Editor tool that hides child meshes whose name starts with findWithPrefix and places an oriented
/// marker at each triangle.
/// </summary>
public class FindTriangleTransforms : MonoBehaviour
{
	[SerializeField]
	public GameObject _container;
	[SerializeField]
	public GameObject[] _triList;


	public bool debugNodePoints;
	public bool debugNodeLinks;
	
	public string findWithPrefix = "monkey_";
	public float archRadius = 6;

	//Contains all Meshes we found for the triangle Transforms
	private readonly List<MeshFilter> _list = new List<MeshFilter>(0);

	/// <summary>
	/// Private and not marked SerializeField, so Unity does not save it. Rebuild the graph after a
	/// reload.
	/// </summary>
	NodeLink[] nodeGraph = new NodeLink[0];

	[System.Serializable]
	class NodeLink
	{
		public Vector3 position;
		public Vector3 direction;
		public List<NodeLink> links;
	}

	[ContextMenu("Find All")]
	void FindAll()
	{
		// Destroying the old container also removes its markers, so repeated runs never pile up
		// markers.
		if(_container != null)
		{
			//we are going to clean house
			DestroyImmediate(_container);
			_list.Clear();
		}

		var meshes = MeshUtilities.GetChildMeshFilters(transform);
		for(int i = 0; i < meshes.Length; i++)
		{
			//Search for the prefix
			if(meshes[i].name.StartsWith(findWithPrefix))
			{
				// Hidden rather than removed, so the source triangles stay in the scene.
				meshes[i].renderer.enabled = false;

				_list.Add(meshes[i]);
			}
		}

		//set up a parent for points
		_container = new GameObject("TriangleTransforms");
		_container.transform.parent = transform;
		_container.transform.localPosition = Vector3.zero;
		_container.transform.localRotation = Quaternion.identity;

		// One marker per matched mesh, in _list order, named by that index.
		_triList = new GameObject[_list.Count];
		Mesh mesh;

		Vector3[] verts = new Vector3[3];
		float[] uvSums = new float[3];
		for(int j = 0; j < _list.Count; j++)
		{
			// Only the first three vertices and uvs are read, so each mesh needs at least three of
			// each.
			mesh = _list[j].sharedMesh;

			//Get a transformed copy of the 3 vertexes
			verts[0] = _list[j].transform.localToWorldMatrix.MultiplyPoint3x4(mesh.vertices[0]); 
			verts[1] = _list[j].transform.localToWorldMatrix.MultiplyPoint3x4(mesh.vertices[1]); 
			verts[2] = _list[j].transform.localToWorldMatrix.MultiplyPoint3x4(mesh.vertices[2]); 
			Vector2[] uvs = mesh.uv;
			for(int s = 0; s < 3; s++)
				uvSums[s] = uvs[s].x + uvs[s].y;

			//This is to find the right angle vertex
			for(int u = 1; u >= 0; u--) // we need to check if [1]->[2] or [0]->[1]
			{
				//actually, the right angle should be the one furthest from the origin
				if(uvSums[u] < uvSums[u+1])
				{
					float tmpSum = uvSums[u];
					uvSums[u] = uvSums[u+1];
					uvSums[u+1] = tmpSum;
					verts[u]+= verts[u+1];
					verts[u+1]= verts[u] - verts[u+1]; //now, verts[u+1] = original verts[u]
					verts[u]-= verts[u+1]; //now, verts[u] = original verts[u+1], and verts[u+1] = original verts[u]
				}
			}

			//right angle - average the other
			Vector3 normal = Vector3.Normalize(verts[0] - (verts[1] + verts[2]) * 0.5f);

			//vertical component
			Vector3 direction = Vector3.Normalize(verts[1] - verts[2]);

			Vector3 right = Vector3.Cross(normal, direction);

			//instantiate the debug shape
			GameObject go = new GameObject("Tri: " + j);
			go.transform.parent = _container.transform;
			go.transform.position = verts[0];
			Quaternion rotation = Quaternion.identity;
			// Forward becomes the normal and up becomes -right. Gizmos and graph nodes read
			// transform.forward.
			rotation.SetLookRotation(normal, -right);
			go.transform.rotation = rotation;
			_triList[j] = go;
		}
	}


	void OnDrawGizmos()
	{
		if (debugNodePoints && _triList.Length != 0)
		{
			for (int i = 0; i < _triList.Length; i++)
			{
				// Serialized entries can be null after markers are deleted by hand.
				if (_triList[i] != null)
				{
					Gizmos.color = Color.green;
					Gizmos.DrawLine(_triList[i].transform.position, _triList[i].transform.position + _triList[i].transform.forward * 15f);
				}
			}
		}

		if (debugNodeLinks && nodeGraph.Length != 0)
		{
			for (int i = 0; i < nodeGraph.Length; i++)
			{
				for (int j = 0; j < nodeGraph[i].links.Count; j++)
				{
					Gizmos.color = Color.magenta;
					Gizmos.DrawLine(nodeGraph[i].position, nodeGraph[i].links[j].position);
				}
			}
		}
	}

	//Build Node Graph
	[ContextMenu("Build Node Graph")]
	void BuildNodeGraph()
	{
		// Requires Find All first. Entries are not null-checked here, so a deleted marker throws.
		if (_triList.Length == 0)
		{
			Debug.Log("No triangle List exists!");
			return;
		}
		//for each
		//link them to all close others
		nodeGraph = new NodeLink[_triList.Length];

		//instantiate the nodes
		for (int i = 0; i < _triList.Length; i++)
		{
			NodeLink node = new NodeLink()
			{
				position = _triList[i].transform.position,
				direction = _triList[i].transform.forward,
				links = new List<NodeLink>(0)
			};
			nodeGraph[i] = node;
		}

		//link them
		int links = 0;
		for (int i = 0; i < nodeGraph.Length; i++)
		{
			// j includes i, so every node links to itself, and each pair within range is linked in
			// both directions. Two nodes 4 apart with radius 6 give 4 links.
			for (int j = 0; j < nodeGraph.Length; j++)
			{
				float distance = Vector3.Distance(nodeGraph[i].position, nodeGraph[j].position);
				// The comparison is strict, so nodes exactly archRadius apart stay unlinked.
				if (distance < archRadius)
				{
					nodeGraph[i].links.Add(nodeGraph[j]);
					links++;
				}
			}
		}
		Debug.Log("total links " + links);
	}
}
