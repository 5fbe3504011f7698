/*
 * In LateUpdate, sets this object's local scale to the world (lossy) scale of the scaler transform
 * whenever a scaler is assigned.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class CopyLossyToLocalScale : MonoBehaviour, IUnitySerializable
{
	public Transform scaler;
	
	private void LateUpdate()
	{
		if(scaler != null)
		{
			// The two scales differ only under a scaled parent. There, assigning a local scale
			// would not produce the copied world scale, so only a warning is logged.
			if(transform.localScale != transform.lossyScale)
			{
				Debug.LogWarning("CopyLossyToLocalScale cannot work beneath a scaled parent");
			}
			else
			{
				transform.localScale = scaler.lossyScale;
			}
		}
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(scaler);
	}

	public override void Unity_Deserialize()
	{
		scaler = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
	}

	public override void Unity_RemapPPtrs()
	{
		if((object)scaler != null)
		{
			scaler = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(scaler) as Transform;
		}
	}
}
