/*
 * Rotates its GameObject every frame at DegreesPerSecond, around its own or world axes according
 * to RotationSpace. It writes and reads those two fields in matching order for Unity's serializer.
 */
using UnityEngine;

/// <summary> Rotates the gameobject </summary>
[AddComponentMenu("Lift/Spin")]
public class Spin : MonoBehaviour, IUnitySerializable {
    public Vector3 DegreesPerSecond = new Vector3(0f, 360f, 0f);
    public Space RotationSpace = Space.Self; 

    public void Update() {        
        // Scaling by deltaTime keeps the speed independent of frame rate; the default turns 360
        // degrees about Y each second.
        transform.Rotate (DegreesPerSecond * Time.deltaTime, RotationSpace);
    }

	public override void Unity_Serialize () {
		DegreesPerSecond.Unity_Serialize ();
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align ();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32 ((int)RotationSpace);
	}

	public override void Unity_Deserialize () {
		DegreesPerSecond.Unity_Deserialize ();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align ();
		// Must mirror Unity_Serialize: the vector, then alignment, then the space as an int.
		RotationSpace = (Space)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32 ();
	}

	public override void Unity_RemapPPtrs () {
	}
}
