/*
 * Draws a wireframe sphere gizmo. On each gizmo pass it clamps its two settings and asks
 * IcosaHedron.GeoSphereStrips for rows of unit directions, each carrying the radius in w. It then
 * joins consecutive points of each row with lines; the other members save and load the settings in
 * a fixed order.
 */
using System;
using UnityEngine;

public class GeoSphere : MonoBehaviour, UnityEngine.IUnitySerializable 
{
	public int segments = 1;
	public float radius = 1;
	
	public GeoSphere ()
	{
	}
		
	void OnDrawGizmos () 
	{
		// The clamps are written back to the fields, so the component keeps segments within 1 to
		// 100 and radius at least 0.01.
		this.segments = Mathf.Max (1, this.segments);
		this.segments = Mathf.Min (100, this.segments);
		
		this.radius = Mathf.Max (0.01f, this.radius);
		
		Vector4[,] strips = IcosaHedron.GeoSphereStrips (radius, segments);
		
		
		
		// The loop bounds match the array shape GeoSphereStrips returns: 5 * segments rows of 4 *
		// segments + 2 points, e.g. 5 rows of 6 points for segments = 1.
		for (int i = 0; i != this.segments * 5; i ++)
		{
			// last starts as the zero vector, which no real point can equal because each lies at
			// least 0.01 from the origin, so the first point of a row draws no line.
			Vector3 last = Vector3.zero * -1.0f;
			for (int j = 0; j != this.segments * 4 + 2; j ++)
			{
				Vector3 pos =  (new Vector3 (strips[i, j] [0], strips [i, j] [1], strips [i, j] [2]) * strips [i, j] [3]);
				
				if (last != Vector3.zero * -1.0f) 
				{
					Gizmos.DrawLine (pos, last);
				}
				last = pos;
			}
		}
		
	}
		
	
    /// <summary>
    /// Writes segments then radius; Unity_Deserialize must read them in the same order.
    /// </summary>
    public override void Unity_Serialize() {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.segments);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.radius);
    }

    public override void Unity_Deserialize() {
        this.segments = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.radius = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
    }

    public override void Unity_RemapPPtrs() {
    }

    protected internal GeoSphere(UIntPtr dummy) : base(dummy) {
    }
    public static float GetRadius(object instance) {
        return ((GeoSphere)instance).radius;
    }

    public static void SetRadius(object instance, float value) {
        ((GeoSphere)instance).radius = value;
    }

    public static unsafe long OnDrawGizmosInterop(long instance, long* args) {
        ((GeoSphere)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDrawGizmos();
        return -1;
    }

    public static unsafe long DeserializeInterop(long instance, long* args) {
        ((GeoSphere)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    public static unsafe long RemapPPtrsInterop(long instance, long* args) {
        ((GeoSphere)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long SerializeInterop(long instance, long* args) {
        ((GeoSphere)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }

}
