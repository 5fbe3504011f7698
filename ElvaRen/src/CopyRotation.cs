/*
 * Keeps this object's world rotation equal to copyFrom's, both in play mode and in the editor, and
 * does nothing while copyFrom is unset.
 */
using UnityEngine;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class CopyRotation : MonoBehaviour, IUnitySerializable
{
	public Transform copyFrom;
	
	private void LateUpdate()
	{
		if(copyFrom != null)
			transform.rotation = copyFrom.rotation;
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(copyFrom);
	}

	public override void Unity_Deserialize()
	{
		copyFrom = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
	}

	public override void Unity_RemapPPtrs()
	{
		// Casting to object compares the raw reference, so a destroyed but still referenced
		// Transform is still passed to the remapper.
		if((object)copyFrom != null)
		{
			copyFrom = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(copyFrom) as Transform;
		}
	}
}
