/*
 * Component action that starts the level-finish sequence by sending a StartFinishLevelSequence
 * message when it fires. It also marks its position in the editor with an icon. It adds no fields
 * of its own, so it writes and reads only the base fields and remaps only the conditions list.
 */
using UnityEngine;
using ElvaRen.Framework;

using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;

public class FinishLevelAction : BaseAction, IUnitySerializable
{
	/// <summary>
	/// Parameterless constructor with no work of its own.
	/// </summary>
	public FinishLevelAction()
	{
	}

	/// <summary>
	/// Forwards its pointer argument to the matching base constructor and does nothing else.
	/// </summary>
	protected internal FinishLevelAction(System.UIntPtr dummy) : base(dummy)
	{
	}

	protected override void DoOnActivate()
	{
		base.DoOnActivate();
		
		// The message carries no data, and a fresh instance is sent on each activation.
		MessageSystem.Send<StartFinishLevelSequence>( new StartFinishLevelSequence( ), null );
	}

	/// <summary>
	/// Unity calls this when drawing gizmos in the Scene view; the icon is looked up by name in the
	/// project's Gizmos folder.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.DrawIcon( transform.position, "icon_level_exit" );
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
		// Base fields are written in the same order Unity_Deserialize reads them, ending with the
		// two aligned booleans.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)logic);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(reactivationTime);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(addAllConditions); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize()
	{
		// The count read sets the capacity, and the loop reads exactly that many references: a
		// count of 0 gives an empty list.
		conditions = new System.Collections.Generic.List<BaseCondition>( UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() );
		for ( int i = 0; i < conditions.Capacity; i++ )
			conditions.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition );
		logic = (ActivatorBool)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();    
		activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		reactivationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		addAllConditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		resetOnRespawn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();

	}

	public override void Unity_RemapPPtrs()
	{
		// Each condition reference is replaced in place by the remapped instance; a result that is
		// not a BaseCondition becomes null.
		if ( conditions != null )
		{
			for ( int i = 0; i < conditions.Count; i++ )
				conditions[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( conditions[i] ) as BaseCondition;
		}
	}

	#endregion
}
