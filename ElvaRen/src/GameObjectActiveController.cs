/*
 * Shows one group of game objects at a time. Each LateUpdate activates every object in the group
 * whose index equals enabledGroup cast to an integer and deactivates the objects in all other
 * groups. ActiveGroup holds a named object list and does the switching. Both classes write, read
 * and remap their data through the shared serialization writer, reader and remapper singletons,
 * and store each array as a count followed by its elements.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class GameObjectActiveController : MonoBehaviour, IUnitySerializable
{
	public GameObjectActiveController()
	{
	}

	protected internal GameObjectActiveController(System.UIntPtr dummy) : base(dummy)
	{
	}

	
	/// <summary>
	/// enabled group index
	/// </summary>
	public float enabledGroup;
	
	public ActiveGroup[] groups;
	
	private void Start()
	{
	}
	
	private void LateUpdate()
	{
		for(int i = 0; i < groups.Length; i++)
		{
			// The cast truncates toward zero, so 1.9 selects group 1, and a value outside 0 to
			// Length-1 leaves every group inactive.
			if(i == (int)enabledGroup)
			{
				groups[i].SetActive(true);
			}
			else
			{
				groups[i].SetActive(false);
			}
		}
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteSingle(enabledGroup);
		if (this.groups == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(this.groups.Length);
			for(int i = 0; i < this.groups.Length; i++)
			{
				ActiveGroup activeGroup;
				// A null entry is written as an empty ActiveGroup, so the count written above
				// still matches the number of entries that follow it.
				if (this.groups[i] == null)
				{
					activeGroup = new ActiveGroup();
				}
				else
				{
					activeGroup = this.groups[i];
				}
				activeGroup.Unity_Serialize();
			}
		}
	}

	public override void Unity_Deserialize()
	{
		enabledGroup = SerializedStateReader.Instance.ReadSingle();
		// This count is the value Unity_Serialize wrote right after enabledGroup, so the read
		// order has to mirror the write order exactly.
		this.groups = new ActiveGroup[SerializedStateReader.Instance.ReadInt32()];
		for(int i = 0; i < this.groups.Length; i++)
		{
			this.groups[i] = new ActiveGroup();
			this.groups[i].Unity_Deserialize();
		}
	}

	public override void Unity_RemapPPtrs()
	{
		if(this.groups != null)
		{
			for(int i = 0; i < this.groups.Length; i++)
			{
				if(this.groups[i] != null)
				{
					this.groups[i].Unity_RemapPPtrs();
				}
			}
		}
	}
}

[Serializable]
public class ActiveGroup : IUnitySerializable
{
	public string name;
	public GameObject[] gameObjects;
	
	public void SetActive(bool active)
	{
		for(int i = 0; i < gameObjects.Length; i++)
		{
			gameObjects[i].SetActive(active);
		}
	}

	public virtual void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteString((string)this.name);
		if (this.gameObjects == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(this.gameObjects.Length);
			for(int i = 0; i < this.gameObjects.Length; i++)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(this.gameObjects[i]);
			}
		}
	}

	public virtual void Unity_Deserialize()
	{
		this.name = (SerializedStateReader.Instance.ReadString() as string);
		this.gameObjects = new GameObject[SerializedStateReader.Instance.ReadInt32()];
		for(int i = 0; i < this.gameObjects.Length; i++)
		{
			this.gameObjects[i] = (SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject);
		}
	}

	public virtual void Unity_RemapPPtrs()
	{
		if(this.gameObjects != null)
		{
			for(int i = 0; i < this.gameObjects.Length; i++)
			{
				this.gameObjects[i] = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.gameObjects[i]) as GameObject);
			}
		}
	}
}
