/*
 * Component action that hides every Renderer under a set of GameObjects when it fires, and shows
 * them again when the action is reset. Start gathers the renderers once into a cached list, so
 * DoOnActivate and DoOnReset only walk that list. The class serializes the base fields plus the
 * gameObjects references. The renderer cache is not part of the stream and is rebuilt in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnableRendererAction : BaseAction, IUnitySerializable
{
	/// <summary>
	/// Roots whose renderers are collected in Start; changing this array after Start does not
	/// change which renderers are toggled.
	/// </summary>
	public GameObject[] gameObjects;
	
	/// <summary>
	/// Filled once by Start; renderers added under the targets after that are not included.
	/// </summary>
	private List<Renderer> renderers = new List<Renderer>();
	
	protected override void Start()
	{
		for (int i = 0; i < gameObjects.Length; i++)
		{
			// GetComponentsInChildren includes the object's own renderer and, by default, only
			// active children. A renderer reachable from two listed roots is added twice.
			renderers.AddRange(gameObjects[i].GetComponentsInChildren<Renderer>());
		}
	}
	
	protected override void DoOnActivate()
	{
		base.DoOnActivate();
		
		for (int i = 0; i < renderers.Count; i++)
		{
			// Only drawing is switched off; the GameObjects themselves stay active.
			renderers[i].enabled = false;
		}
	}
	
	/// <summary>
	/// This calls base.DoOnReset before showing the renderers again.
	/// </summary>
	protected override void DoOnReset()
	{
		base.DoOnReset();
		
		// Every cached renderer is enabled, including any that were already disabled before
		// activation.
		for (int i = 0; i < renderers.Count; i++)
		{
			renderers[i].enabled = true;
		}
	}
	
	#region Override and inherit ISerializable serialization of custom variables.

	public override void Unity_Serialize()
	{
		if (conditions == null)
		{
			// A null list is stored as count 0 and reads back as an empty list.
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
		// The base fields are written in the same order the reader expects them.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)logic);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(reactivationTime);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(addAllConditions); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

		
		// Nothing follows the array, so the stream ends after the object references.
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
	}
	
	public override void Unity_Deserialize()
	{
		// The count read sets the capacity, and the loop runs exactly that many times: a count of
		// 4 gives four reads and four Add calls.
		conditions = new List<BaseCondition>( UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() );
		for ( int i = 0; i < conditions.Capacity; i++ )
			conditions.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition );
		logic = (ActivatorBool)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();    
		activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		reactivationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		addAllConditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		resetOnRespawn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();

		
		// The array is sized from the stored length, and that many references follow; a
		// non-GameObject value becomes null.
		gameObjects = new GameObject[ UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() ];
		for ( int i = 0; i < gameObjects.Length; i++ )
			gameObjects[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		
	}

	public override void Unity_RemapPPtrs()
	{
		// Each stored reference is replaced in place by the instance the remapper maps it to.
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
