/*
 * Takes a snapshot of the direct children at Start and turns the condition true once enough of
 * them are destroyed, checked on every batched update. It only ever sets true, so going back to
 * false is left to the base reset.
 */
using UnityEngine;
using ElvaRen.Framework;
using UnityEngine.Serialization;

/// <summary>
/// Check if a child object is destroyed
/// </summary>
public class ChildrenDestroyedCondition : BaseCondition
{
	public int howMany = -1;
	private GameObject[] gameObjects;

	protected override void Start()
	{
		base.Start();
		// Children added after Start are not tracked.
		gameObjects = new GameObject[gameObject.transform.childCount];
		for (int i = 0; i < gameObjects.Length; i++)
		{
			gameObjects[i] = gameObject.transform.GetChild(i).gameObject;
		}
	}

	protected override void UpdateCondition(float deltaTime)
	{
		int numDestroyed = 0;
		for (int i = 0; i < gameObjects.Length; i++)
		{
			// Destroyed Unity objects compare equal to null, so each one counts here.
			if (gameObjects[i] == null)
			{
				numDestroyed++;
			}
		}
		// -1 means every tracked child must be gone; with no children, 0 == 0 makes it true at
		// once.
		if (howMany == -1)
		{
			if (numDestroyed == gameObjects.Length)
			{
				SetConditionStatus(true);
			}
		}
		else
		{
			if (numDestroyed >= howMany)
			{
				SetConditionStatus(true);
			}
		}
	}

	#region IUnitySerializable implementation
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
		SerializedStateWriter.Instance.WriteInt32(howMany);
	}

	public override void Unity_Deserialize()
	{
		resetOnLateUpdateAfter = SerializedStateReader.Instance.ReadSingle();
		howMany = SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
	}
	#endregion
}
