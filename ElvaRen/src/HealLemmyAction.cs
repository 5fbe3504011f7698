/*
 * Action component whose serialized state is only the shared base fields. Its serialization
 * writes, reads and remaps the conditions list and the base settings in the same order as the
 * other actions. Its two constructors add nothing beyond construction.
 */
using UnityEngine;

public class HealLemmyAction : BaseAction, IUnitySerializable
{
	/// <summary>
	/// Parameterless constructor with no work of its own.
	/// </summary>
	public HealLemmyAction()
	{
	}

	/// <summary>
	/// Forwards its pointer argument to the matching base constructor.
	/// </summary>
	protected internal HealLemmyAction(System.UIntPtr dummy) : base(dummy)
	{
	}

	protected override void DoOnActivate()
	{
	}

	#region Override and inherit ISerializable serialization of custom variables.

	public override void Unity_Serialize()
	{
		// A null list is stored as count 0 and reads back as an empty list.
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
		// The enum is written as an int and cast back to ActivatorBool on read.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)logic);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(reactivationTime);    
		// Align after each boolean keeps the writer and reader at matching positions.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(addAllConditions); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize()
	{
		// The count read sets the list capacity, and the loop adds exactly that many references: a
		// count of 2 gives two reads.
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
		// Each condition reference is swapped for the instance the remapper returns.
		if ( conditions != null )
		{
			for ( int i = 0; i < conditions.Count; i++ )
				conditions[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( conditions[i] ) as BaseCondition;
		}
	}

	#endregion
}
