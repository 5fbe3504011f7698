/*
 * Builds an arc of a ring around Vector3.up that spans MaxAngle, with constant width and a colour
 * that shades from StartColour to EndColour. The mesh is generated once, on the first Update after
 * Start.
 */
using UnityEngine;

namespace Lift
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(MeshFilter))]
	[RequireComponent(typeof(MeshRenderer))]
	public class GeneratedMeshCircleSection : MonoBehaviour
	{
		Mesh Mesh;
		public float StartRadius = 10.0f;
		public float Width = 1.0f;
		public Color StartColour = Color.white;
		public Color EndColour = Color.white;

		public int NumSegments = 100;
		public float MaxAngle = 360.0f;
		
		/// <summary>
		/// Only this initialiser and Start set the flag, so no public call can request another
		/// rebuild.
		/// </summary>
		bool RegenerateMesh = true;
		
		void Start()
		{
			GameObject go = gameObject;
			Mesh = new Mesh();
			MeshFilter filter = go.GetComponent<MeshFilter>();
			filter.mesh = Mesh;
			RegenerateMesh = true;
		}

		void Update()
		{
			if(RegenerateMesh)
			{
				bool closeStrip = false;
				// Any angle of 360 or more becomes exactly 360 and closes the strip, so 450 gives
				// a full closed ring while 270 leaves an open arc.
				if(MaxAngle >= 360.0f)
				{
					MaxAngle = 360.0f;
					closeStrip = true;
				}

				RegenerateMesh = false;
				// The colour lerps from StartColour to EndColour as amount advances along the
				// strip, while the width stays fixed.
				StripGenerator.GenerateStrip ((float amount) => { return StripGenerator.SplineFunctionCircleSection(Vector3.up,MaxAngle,StartRadius, amount); },
				                              NumSegments,
				                              (float amount) => { return StripGenerator.WidthFunctionLerp(Width,Width,amount); },
				                              (float amount) => { return StripGenerator.ColourFunctionLerp(StartColour,EndColour,amount); },
				                              closeStrip,
				                              ref Mesh);
			}
		}
	}
}
