/*
 * Component action that, when fired, broadcasts an EnableShootingInput message built from its
 * disablerName string through MessageSystem. Its serialized state is the shared base fields
 * followed by that string. It has no object references of its own, so remapping touches only the
 * conditions list.
 */
using UnityEngine;
using ElvaRen.Framework;

using static ElvaRen.Messages.Tentacles2Touch.InputMessages;

public class EnableShootingInputAction : BaseAction, IUnitySerializable
{
	/// <summary>
	/// Passed unchanged into the message on each activation; it is also written and read as the
	/// last value of the stream.
	/// </summary>
	public string disablerName;

	protected override void DoOnActivate()
	{
		base.DoOnActivate();

		// A new message instance is built on each activation, and null is passed as the second
		// argument to Send.
		MessageSystem.Send<EnableShootingInput>( new EnableShootingInput(disablerName), null );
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
		// The base fields are written in a fixed order that the reader must repeat.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)logic);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(reactivationTime);    
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(addAllConditions); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn); UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

		// The string is the final item written, so ReadString must also be the final read.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(disablerName);
	}
	
	public override void Unity_Deserialize()
	{
		// The count read sets the capacity, and exactly that many references are read back: a
		// count of 1 gives one Add call.
		conditions = new System.Collections.Generic.List<BaseCondition>( UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() );
		for ( int i = 0; i < conditions.Capacity; i++ )
			conditions.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition );
		logic = (ActivatorBool)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();    
		activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		reactivationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();    
		addAllConditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		resetOnRespawn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean(); UnityEngine.Serialization.SerializedStateReader.Instance.Align();

		// This read comes after all base fields, matching the write order.
		disablerName = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
	}
	
	public override void Unity_RemapPPtrs()
	{
		// Only the conditions list holds object references to remap here.
		if ( conditions != null )
		{
			for ( int i = 0; i < conditions.Count; i++ )
				conditions[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( conditions[i] ) as BaseCondition;
		}
	}

	#endregion
}
