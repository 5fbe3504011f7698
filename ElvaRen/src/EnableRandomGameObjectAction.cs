/*
 * Component action that, each time it fires, switches off every GameObject in its list and then
 * switches on one picked at random. After an activation, one entry from the list is active. With
 * disableAtStart set, which is the default here, Start hides all of them first. Serialization
 * follows the shared layout: base fields, then the gameObjects references, then disableAtStart,
 * with reader and writer in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
public class EnableRandomGameObjectAction : BaseAction, IUnitySerializable
{
	/// <summary>
	/// Candidates for the random pick; both Start and DoOnActivate call SetActive on every entry.
	/// </summary>
	public GameObject[] gameObjects;

	/// <summary>
	/// Defaults to true, so none of the candidates are visible before the first pick.
	/// </summary>
	public bool disableAtStart = true;

	protected override void Start()
	{
		base.Start();
		
		// Base start logic has already run, so returning here skips only the hiding loop.
		if(!disableAtStart) return;
		
		for (int i = 0; i < gameObjects.Length; i++)
		{
			gameObjects[i].SetActive(false);
		}
	}
	
	protected override void DoOnActivate()
	{
		base.DoOnActivate();
		
		// Clearing all first means a repeat activation hides the previous pick instead of adding a
		// second visible object.
		for (int i = 0; i < gameObjects.Length; i++)
		{
			gameObjects[i].SetActive(false);
		}
		
		// The int overload of Random.Range excludes its upper bound, so with three objects rnd is
		// 0, 1 or 2. The array needs at least one entry for this line and the next.
		int rnd = Random.Range(0, gameObjects.Length);
		
		gameObjects[rnd].SetActive(true);
	}
	
	#region Override and inherit ISerializable serialization of custom variables.

	public override void Unity_Serialize()
	{
		// A null list is stored as count 0 and comes back as an empty list.
		if (conditions == null)
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( 0 );
		}
		else
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( conditions.Count );
			for ( int i = 0; i < conditions.Count; i++ )
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( conditions[i] );
			}
		}
		// Base fields are written in a fixed order that Unity_Deserialize repeats one for one.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)logic);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(reactivationTime);    
		// Align after each boolean keeps writer and reader positions in step.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(addAllConditions); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

		
		// A null array is stored as length 0 and reads back as an empty array.
		if (gameObjects == null)
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( 0 );
		}
		else
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( gameObjects.Length );
			for ( int i = 0; i < gameObjects.Length; i++ )
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( gameObjects[i] );
			}
		}
		
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean( disableAtStart ); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize()
	{
		// The count read sets the list capacity, and the loop reads exactly that many references:
		// a count of 2 gives capacity 2 and two Add calls.
		conditions = new List<BaseCondition>( UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() );
		for ( int i = 0; i < conditions.Capacity; i++ )
			conditions.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition );
		logic = (ActivatorBool)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();    
		activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		reactivationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		addAllConditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		resetOnRespawn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();

		
		// The array is sized from the stored length, and each slot takes one reference; a value
		// that is not a GameObject becomes null.
		gameObjects = new GameObject[ UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() ];
		for ( int i = 0; i < gameObjects.Length; i++ )
			gameObjects[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		
		disableAtStart = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();

	}
	
	public override void Unity_RemapPPtrs()
	{
		// Both reference collections are remapped in place, each element swapped for the instance
		// the remapper returns.
		if ( conditions != null )
		{
			for ( int i = 0; i < conditions.Count; i++ )
				conditions[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( conditions[i] ) as BaseCondition;
		}
		
		if ( gameObjects != null )
		{
			for ( int i = 0; i < gameObjects.Length; i++ )
				gameObjects[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( gameObjects[i] ) as GameObject;
		}
	}

	#endregion
}
