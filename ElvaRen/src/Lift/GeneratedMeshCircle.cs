/*
 * Builds a flat ring mesh of constant width and colour on this object's MeshFilter, and rebuilds
 * it in Update only when a flag is set.
 */
using UnityEngine;

namespace Lift
{
	[RequireComponent(typeof(MeshFilter))]
	[ExecuteInEditMode]
	[RequireComponent(typeof(MeshRenderer))]
	public class GeneratedMeshCircle : MonoBehaviour
	{
		Mesh Mesh;
		public float StartRadius = 100.0f;
		public float Width = 10.0f;
		public Color Colour = Color.white;

		public int NumSegments = 100;

		/// <summary>
		/// Start and ForceRegenerateMesh set this flag; changing a field alone does not cause a
		/// rebuild.
		/// </summary>
		bool RegenerateMesh = true;

		public void ForceRegenerateMesh()
		{
			RegenerateMesh = true;
		}

		void Start()
		{
			GameObject go = gameObject;
			// The filter gets a fresh Mesh, which GenerateStrip then fills through ref.
			Mesh = new Mesh();
			MeshFilter filter = go.GetComponent<MeshFilter>();
			filter.mesh = Mesh;
			RegenerateMesh = true;
		}

		void Update()
		{
			if(RegenerateMesh)
			{
				// The flag is cleared before the rebuild, so each request causes exactly one
				// rebuild.
				RegenerateMesh = false;
				// Width and colour lerp between identical values, so they stay constant around the
				// ring; the lambdas read the fields' current values.
				StripGenerator.GenerateStrip ((float amount) => { return StripGenerator.SplineFunctionCircle(Vector3.up,StartRadius, amount); },
				                              NumSegments,
				                              (float amount) => { return StripGenerator.WidthFunctionLerp(Width,Width,amount); },
				                              (float amount) => { return StripGenerator.ColourFunctionLerp(Colour,Colour,amount); },
				                              true,
				                              ref Mesh);
			}
		}
	}
}
