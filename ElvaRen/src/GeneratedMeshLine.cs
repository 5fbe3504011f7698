/*
 * Builds a straight ribbon mesh along the object's local forward axis, with a constant width and a
 * colour blended from Colour to EndColour, by handing three sampling callbacks to StripGenerator.
 * Update builds the mesh once after Start through a one-shot flag. DoLineFromTo moves and rotates
 * the transform so the ribbon spans two world points, then rebuilds at once. The mesh object is
 * created on first use and reused by later rebuilds.
 */
using UnityEngine;
using Lift;

[ExecuteInEditMode, RequireComponent(typeof(MeshRenderer)), RequireComponent(typeof(MeshFilter))]
public class GeneratedMeshLine : MonoBehaviour {
	public GeneratedMeshLine()
	{
	}

	protected internal GeneratedMeshLine(System.UIntPtr dummy) : base(dummy)
	{
	}


	/// <summary>
	/// Created on the first Generate call and attached to the MeshFilter. It is passed by ref, so
	/// StripGenerator may fill it or replace it.
	/// </summary>
	private Mesh Mesh = null;
	public float Length = 10;
	public float Width = 1;
	public Color Colour = Color.white;
	public Color EndColour = Color.white;
	public int NumSegments = 10;
	
	/// <summary>
	/// One-shot flag that Update clears before building. After the first build, only DoLineFromTo
	/// rebuilds the mesh.
	/// </summary>
	private bool RegenerateMesh = true;
	
	// Use this for initialization
	void Start () {
		RegenerateMesh = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (RegenerateMesh)
		{

			RegenerateMesh = false;
			Generate();
		}
	}
	
	private void Generate()
	{
		if (Mesh == null)
		{
			Mesh = new Mesh();
			GetComponent<MeshFilter>().mesh = Mesh;
		}
		
		
		StripGenerator.GenerateStrip(SplineFunction, NumSegments, WidthFunction, ColourFunction, false, ref Mesh);
	}

	public void DoLineFromTo(Vector3 start, Vector3 end)
	{
		// Uses world forward as the up hint and a width of 1.
		DoLineFromTo(start, end, Vector3.forward, 1.0f);
	}

	public void DoLineFromTo(Vector3 start, Vector3 end, Vector3 up, float width = 1.0f)
	{
		transform.position = start;
		// The ribbon runs from the local origin along local +Z, so pointing +Z at end makes it run
		// from start to end. For example, start (0,0,0) and end (0,0,5) give Length 5.
		transform.rotation =  Quaternion.LookRotation( (end - start).normalized, up);
		Length = (end - start).magnitude;
		Width = width;

		Generate();
	}

	Vector3 SplineFunction(float amount)
	{
		return StripGenerator.SplineFunctionLine(Vector3.zero, Vector3.forward * Length, amount);
	}

	float WidthFunction(float amount)
	{
		// Both ends use Width, so the ribbon has the same width along its whole length.
		return StripGenerator.WidthFunctionLerp(Width, Width, amount);
	}

	Color ColourFunction(float amount)
	{
		return StripGenerator.ColourFunctionLerp(Colour, EndColour, amount);
	}

#region Unity Serialization

	/// <summary>
	/// Fields are written in a fixed order, with an Align after each colour. Unity_Deserialize must
	/// read them back in the same order.
	/// </summary>
	public override void Unity_Serialize()
	{
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.Length);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.Width);
		this.Colour.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		this.EndColour.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.NumSegments);
	}

	public override void Unity_Deserialize()
	{
		this.Length = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.Width = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.Colour.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.EndColour.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.NumSegments = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
	}


	public override void Unity_RemapPPtrs()
	{
	}

#endregion

}
