/*
 * Turns the condition true once enough of an assigned array of GameObjects have been destroyed,
 * checked on every batched update. The array and threshold are written and read by the Unity
 * serialization methods, and Unity_RemapPPtrs swaps each reference through PPtrRemapper.
 */
using UnityEngine;
using ElvaRen.Framework;
using UnityEngine.Serialization;

/// <summary>
/// Check if a game object is destroyed
/// </summary>
public class GameObjectsDestroyedCondition : BaseCondition
{
	public GameObjectsDestroyedCondition()
	{
	}

	protected internal GameObjectsDestroyedCondition(System.UIntPtr dummy) : base(dummy)
	{
	}

	public int howMany = -1; // If it is -1 then all of the items have to be destroyed
	public GameObject[] gameObjects;

	protected override void UpdateCondition(float deltaTime)
	{
		int numDestroyed = 0;
		for (int i = 0; i < gameObjects.Length; i++)
		{
			if (gameObjects[i] == null)
			{
				numDestroyed++;
			}
		}
		// Example: with 4 objects and howMany 2, two destroyed gives 2 >= 2 and sets true, while
		// -1 needs all 4 gone. Only true is ever set here.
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
		// The layout is reset delay, object count, each object, then howMany. A null array is
		// written as count 0 and reads back as an empty array.
		if (gameObjects != null)
		{
			SerializedStateWriter.Instance.WriteInt32(gameObjects.Length);
			for (int i = 0; i < gameObjects.Length; i++)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(gameObjects[i]);
			}
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		SerializedStateWriter.Instance.WriteInt32(howMany);
	}

	public override void Unity_Deserialize()
	{
		resetOnLateUpdateAfter = SerializedStateReader.Instance.ReadSingle();
		gameObjects = new GameObject[SerializedStateReader.Instance.ReadInt32()];
		for (int i = 0; i < gameObjects.Length; i++)
		{
			gameObjects[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		}
		howMany = SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
		if (gameObjects != null)
		{
			for (int i = 0; i < gameObjects.Length; i++)
			{
				// The as cast turns any replacement that is not a GameObject into null, and
				// UpdateCondition then counts it as destroyed.
				gameObjects[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(gameObjects[i]) as GameObject;
			}
		}
	}
	#endregion
}
