/*
 * Component action that turns a set of GameObjects on when it fires, and can switch them all off
 * when the scene starts. Start hides the objects if disableAtStart is set, and DoOnActivate shows
 * every one of them. The three Unity_ methods write, read and remap the base fields first, then
 * gameObjects and disableAtStart. The reader must consume values in exactly the order the writer
 * emits them.
 */
using System.Collections.Generic;
using UnityEngine;
public class EnableGameObjectAction : BaseAction, IUnitySerializable
{
	/// <summary>
	/// Targets for both Start and DoOnActivate; each loop calls SetActive on every entry without a
	/// null check.
	/// </summary>
	public GameObject[] gameObjects;

	/// <summary>
	/// When true, Start deactivates all targets so they stay hidden until activation; false leaves
	/// their scene state as authored.
	/// </summary>
	public bool disableAtStart = false;

	protected override void Start()
	{
		// Base start logic runs before the early return, so it happens whether or not the targets
		// are hidden.
		base.Start();
		
		if(!disableAtStart) return;
		
		for (int i = 0; i < gameObjects.Length; i++)
		{
			gameObjects[i].SetActive(false);
		}
	}
		
	protected override void DoOnActivate()
	{
		base.DoOnActivate();
		
		for (int i = 0; i < gameObjects.Length; i++)
		{
			gameObjects[i].SetActive(true);
		}
	}
	
	#region Override and inherit ISerializable serialization of custom variables.

	public override void Unity_Serialize()
	{
		// A null list is written as a count of zero, so it reads back as an empty list rather than
		// null.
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
		// The enum is stored as its integer value and cast back to ActivatorBool on read.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)logic);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(reactivationTime);    
		// Each boolean is followed by Align in both writer and reader, which keeps the two streams
		// at matching positions.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(addAllConditions); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

		
		// Fields of this class come after all base fields; a null array is stored as length 0 and
		// reads back as an empty array.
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
		// The stored count becomes the list capacity, and the loop adds exactly that many items: a
		// count of 3 gives capacity 3 and three reads, and Add never grows the list past it.
		conditions = new List<BaseCondition>( UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() );
		for ( int i = 0; i < conditions.Capacity; i++ )
			conditions.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition );
		logic = (ActivatorBool)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();    
		activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		reactivationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		addAllConditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		resetOnRespawn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();

		
		// The length read here sizes the array, and that many object references follow; an entry
		// that is not a GameObject becomes null through the as cast.
		gameObjects = new GameObject[ UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() ];
		for ( int i = 0; i < gameObjects.Length; i++ )
			gameObjects[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		
		disableAtStart = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();

	}

	public override void Unity_RemapPPtrs()
	{
		// Each stored reference is replaced by the instance the remapper maps it to, and the as
		// cast turns a result of another type into null.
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
