/*
 * Draws a pointer marker made of a sphere at an origin and a cylinder along a direction. Create
 * assembles it from collider-free primitives under one root, gives each part its own transparent
 * material, puts all three objects on one layer and keeps the root across scene loads. After that,
 * Point or PointInDirection places, turns and stretches the marker on each call, and SetEnabled
 * shows or hides the whole thing.
 */
using UnityEngine;

public class DirectionNob : MonoBehaviour 
{
	public Renderer positionRenderer;
	public Renderer directionRenderer;
	
	public float nobRadius;
	public float directionRadius;

	private Material mNob;
	private Material mDir;
	
	/// <summary>
	/// Writes to the material made in Create, so this needs Create to have run first.
	/// </summary>
	public Color nobColor{set{mNob.color = value;}}
	public Color directionColor{set{mDir.color = value;}}

	static public DirectionNob Create(int layer, Color nobColor, Color directionColor, float nobRadius, float directionRadius)
	{
		GameObject go = new GameObject();

		DirectionNob nob = go.AddComponent<DirectionNob>();

		nob.nobRadius = nobRadius;
		nob.directionRadius = directionRadius;

		nob.positionRenderer = GameObject.CreatePrimitive(PrimitiveType.Sphere).GetComponent<Renderer>();
		nob.directionRenderer = GameObject.CreatePrimitive(PrimitiveType.Cylinder).GetComponent<Renderer>();

		// Removing the colliders keeps the marker out of physics contacts and raycasts.
		Destroy(nob.positionRenderer.GetComponent<Collider>());
		Destroy(nob.directionRenderer.GetComponent<Collider>());

		nob.positionRenderer.transform.parent = go.transform;
		nob.directionRenderer.transform.parent = go.transform;

		nob.positionRenderer.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		nob.directionRenderer.transform.localScale = new Vector3(0.01f,0.01f,1f);


		nob.mNob = new Material(Shader.Find ("Transparent/Diffuse"));
		nob.mNob.SetColor("_Color", nobColor);

		nob.positionRenderer.material = nob.mNob;

		nob.mDir = new Material(Shader.Find ("Transparent/Diffuse"));
		nob.mDir.SetColor("_Color", directionColor);

		nob.directionRenderer.material = nob.mDir;

		go.layer = layer;
		nob.positionRenderer.gameObject.layer = layer;
		nob.directionRenderer.gameObject.layer = layer;

		GameObject.DontDestroyOnLoad(nob.gameObject);

		return nob;
	}

	/// <summary>
	/// Turns an offset into an end point: from (1,0,0) with direction (0,0,2) it points at (1,0,2).
	/// </summary>
	public void PointInDirection(Vector3 fromPos, Vector3 direction)
	{
		Point(fromPos, fromPos+direction);
	}

	public void Point(Vector3 fromPos, Vector3 toPos)
	{
		transform.position = fromPos;

		Vector3 diff = toPos - fromPos;

		// A zero offset keeps the last rotation rather than calling LookRotation on a zero vector.
		if(diff != Vector3.zero)
		{
			gameObject.transform.rotation = Quaternion.LookRotation(diff);
		}

		float mag = diff.magnitude;

		// Replaces the scales set in Create. The cylinder's z scale becomes the distance and its
		// centre sits halfway along the forward axis, so a distance of 4 gives z scale 4 at local
		// z 2.
		directionRenderer.transform.localScale = new Vector3(directionRadius, directionRadius, mag);
		directionRenderer.transform.localPosition = new Vector3(0.0f, 0.0f, mag*0.5f);

		positionRenderer.transform.localScale = Vector3.one * nobRadius;
	}

	public void SetEnabled(bool status)
	{
		gameObject.SetActive(status);
	}

}
