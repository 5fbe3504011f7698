using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class UIBlingData : IUnitySerializable
{
	public UIBlingPosition.BlingPositionID startPositionID;
	public UIBlingPosition.BlingPositionID endPositionID;
	public float duration = 0.5f;
	public float effectLayerZDepth;
	public UIBling blingPrefab;

	/// <summary>
	/// Fires the bling based on data and returns the new bling.
	/// </summary>
	/// <returns>The bling.</returns>
	/// <param name="onReachEnd">On reach end.</param>
	/// <param name="delay">Delay that bling begins.</param>
	public UIBling FireBling (UIBling.OnReachEnd onReachEnd, float delay = 0)
	{
		UIBlingPosition startBlingPos;
		UIBlingPosition endBlingPos;

		// Both anchors must be registered; if either is missing nothing spawns and null is
		// returned.
		if (UIBlingPosition.blingPositions.TryGetValue (startPositionID, out startBlingPos) && 
		    UIBlingPosition.blingPositions.TryGetValue (endPositionID, out endBlingPos)) {

			UIBling newBling = UIBling.CreateNewBling (blingPrefab, startBlingPos, endBlingPos, duration, delay, onReachEnd);

			return newBling;

		} else {
			Debug.LogError ("Trying to get blingPositionID " + startPositionID + " or " + endPositionID + ". The ID doesn't exist in the dictionary.");
		}

		return null;
	}

	/// <summary>
	/// Fires the bling based on data and returns the new bling.
	/// </summary>
	/// <returns>The bling.</returns>
	/// <param name="onReachEnd">On reach end.</param>
	/// <param name="explodeDir">Explode direction. This overrides the randomly generated explode direction.</param>
	/// <param name="delay">Delay that bling begins.</param>
	public UIBling FireBling (UIBling.OnReachEnd onReachEnd, Vector3 explodeDir, float delay = 0)
	{
		UIBling newBling = FireBling (onReachEnd, delay);

		// Null when an anchor was missing, in which case the explode direction is left unset.
		if (newBling) {
			// Overwrites the random direction picked during spawning, so it must run after
			// FireBling returns.
			newBling.explodeDir = explodeDir;
		}

		return newBling;
	}

	/// <summary>
	/// Writes the fields in declaration order; Unity_Deserialize reads them back in the same order.
	/// </summary>
	public virtual void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteInt32((int)startPositionID);
		SerializedStateWriter.Instance.WriteInt32((int)endPositionID);
		SerializedStateWriter.Instance.WriteSingle(duration);
		SerializedStateWriter.Instance.WriteSingle(effectLayerZDepth);
		SerializedStateWriter.Instance.WriteUnityEngineObject(blingPrefab);
	}

	public virtual void Unity_Deserialize()
	{
		startPositionID = (UIBlingPosition.BlingPositionID)SerializedStateReader.Instance.ReadInt32();
		endPositionID = (UIBlingPosition.BlingPositionID)SerializedStateReader.Instance.ReadInt32();
		duration = SerializedStateReader.Instance.ReadSingle();
		effectLayerZDepth = SerializedStateReader.Instance.ReadSingle();
		blingPrefab = SerializedStateReader.Instance.ReadUnityEngineObject() as UIBling;
	}

	public virtual void Unity_RemapPPtrs()
	{
		if ((object)blingPrefab != null)
		{
			blingPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(blingPrefab) as UIBling;
		}
	}
}
