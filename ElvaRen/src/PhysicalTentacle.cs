/*
 * Shows or hides the assigned model object; only that reference is serialized, and it is remapped
 * when not null.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class PhysicalTentacle : MonoBehaviour, IUnitySerializable
{
	public GameObject model;

	public void Disable()
	{
		// Requires model to be assigned.
		model.SetActive(false);
	}

	public void Enable()
	{
		model.SetActive(true);
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(model);
	}

	public override void Unity_Deserialize()
	{
		model = (SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject);
	}

	public override void Unity_RemapPPtrs()
	{
		if (model != null)
		{
			model = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(model) as GameObject);
		}
	}
}
