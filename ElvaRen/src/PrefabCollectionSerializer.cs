/*
 * Rebuilds a group of prefab instances at runtime from stored prefab references and local
 * transforms. A PrefabCollectionSerializer holds a list of PrefabCollection, each a prefab plus a
 * list of TransformPositionData; at Start, when isOptimized is set, it creates one child instance
 * per stored transform. Each class writes and reads its data through the shared serialized-state
 * writer and reader in a fixed order, and nested objects handle their own part in turn. The static
 * Invoke and accessor methods reach these members through a GC handle or an untyped object.
 */
using UnityEngine;
using ElvaRen.Framework;
using UnityEngine.Serialization;

using System;
using System.Collections.Generic;

public class PrefabCollectionSerializer : MonoBehaviour, IUnitySerializable {
	public List<PrefabCollection> collections;
	/// <summary>
	/// Only when this is set does Start rebuild the children.
	/// </summary>
	public bool isOptimized;
	
	public PrefabCollectionSerializer(){
	}
	
	protected internal PrefabCollectionSerializer(UIntPtr dummy) : base(dummy){
	}
	
	void Start () {
		if (isOptimized){
			RecreateCollections();
		}
	}
	
	/// <summary>
	/// Creates one instance per stored transform; for example, collections with 3 and 5 positions
	/// produce 8 children, all made from their own collection's prefab.
	/// </summary>
	void RecreateCollections(){
		for (int i = 0; i < collections.Count; i++){
			for (int j = 0; j < collections[i].positions.Count; j++){
				GameObject tmp = (GameObject)GameObject.Instantiate(collections[i].prefabGO);
				// Parenting happens before the local values are set so that position, rotation and
				// scale are taken relative to this object.
				tmp.transform.parent = transform;
				tmp.transform.localPosition = collections[i].positions[j].localPosition;
				tmp.transform.localRotation = collections[i].positions[j].localRotation;
				tmp.transform.localScale = collections[i].positions[j].localScale;
			}
		}
	}
	
	/// <summary>
	/// A null list is written as count 0, and a null collection as a default one, so the count
	/// always matches the items written.
	/// </summary>
	public override void Unity_Serialize(){
		if (collections != null){
			SerializedStateWriter.Instance.WriteInt32(collections.Count);
			for (int i = 0; i < collections.Count; i++){
				if (collections[i] != null){
					collections[i].Unity_Serialize();
				}else{
					PrefabCollection temp = new PrefabCollection();
					temp.Unity_Serialize();
				}
			}
		}else{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		SerializedStateWriter.Instance.WriteBoolean(isOptimized);
		// Realigns the stream after the one-byte boolean; Unity_Deserialize performs the same
		// Align at the same point.
		SerializedStateWriter.Instance.Align();
	}
	
	/// <summary>
	/// Always builds a new list, so collections is never null afterwards, even when the count is 0.
	/// </summary>
	public override void Unity_Deserialize(){
		var count = SerializedStateReader.Instance.ReadInt32();
		collections = new List<PrefabCollection>(count);
		for (int i = 0; i < count; i++){
			PrefabCollection tmp = new PrefabCollection();
			tmp.Unity_Deserialize();
			collections.Add(tmp);
		}
		isOptimized = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}
	
	public override void Unity_RemapPPtrs(){
		if (collections != null){
			for (int i = 0; i < collections.Count; i++){
				if (collections[i] != null){
					collections[i].Unity_RemapPPtrs();
				}
			}
		}
	}
	
	/// <summary>
	/// Untyped accessors that cast the object to this component; any other type throws an invalid
	/// cast.
	/// </summary>
	public static bool GetIsOptimized(object instance){
		return ((PrefabCollectionSerializer)instance).isOptimized;
	}
	
	public static void SetIsOptimized(object instance, bool value){
		((PrefabCollectionSerializer)instance).isOptimized = value;
	}
	
	/// <summary>
	/// Bridge entry points: each turns the handle back into the component, calls the method, and
	/// returns -1.
	/// </summary>
	public static unsafe long InvokeRecreateCollections(long instance, long* args){
		((PrefabCollectionSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).RecreateCollections();
		return -1;
	}
	
	public static unsafe long InvokeStart(long instance, long* args){
		((PrefabCollectionSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1;
	}
	
	public static unsafe long InvokeUnityDeserialize(long instance, long* args){
		((PrefabCollectionSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}
	
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args){
		((PrefabCollectionSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}
	
	public static unsafe long InvokeUnitySerialize(long instance, long* args){
		((PrefabCollectionSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
}

/// <summary>
/// One prefab and the local transforms at which RecreateCollections places its copies.
/// </summary>
[Serializable]
public class PrefabCollection : IUnitySerializable {
	public GameObject prefabGO;
	public List<TransformPositionData> positions;
	
	public PrefabCollection(){
	}
	
	protected internal PrefabCollection(UIntPtr dummy){
	}
	
	/// <summary>
	/// Writes the prefab reference, then a count and each position; a null list writes 0, and null
	/// items are written as default data.
	/// </summary>
	public virtual void Unity_Serialize(){
		SerializedStateWriter.Instance.WriteUnityEngineObject(prefabGO);
		if (positions != null){
			SerializedStateWriter.Instance.WriteInt32(positions.Count);
			for (int i = 0; i < positions.Count; i++){
				if (positions[i] != null){
					positions[i].Unity_Serialize();
				}else{
					TransformPositionData temp = new TransformPositionData();
					temp.Unity_Serialize();
				}
			}
		}else{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
	}
	
	/// <summary>
	/// Reads the prefab first, then exactly count positions, matching the order Unity_Serialize
	/// writes.
	/// </summary>
	public virtual void Unity_Deserialize(){
		prefabGO = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject ;
		var count = SerializedStateReader.Instance.ReadInt32();
		positions = new List<TransformPositionData>(count);
		for (int i = 0; i < count; i++){
			TransformPositionData tmp = new TransformPositionData();
			tmp.Unity_Deserialize();
			positions.Add(tmp);
		}
	}
	
	public virtual void Unity_RemapPPtrs(){
		if (prefabGO != null){
			prefabGO = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(prefabGO) as GameObject;
		}
		if (positions != null){
			for (int i = 0; i < positions.Count; i++){
				if (positions[i] != null){
					positions[i].Unity_RemapPPtrs();
				}
			}
		}
	}
	
	public static unsafe long InvokeUnityDeserialize(long instance, long* args){
		((PrefabCollection)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}
	
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args){
		((PrefabCollection)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}
	
	public static unsafe long InvokeUnitySerialize(long instance, long* args){
		((PrefabCollection)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
}

/// <summary>
/// Holds one local position, scale and rotation, captured from a Transform or read back from the
/// serialized stream.
/// </summary>
[Serializable]
public class TransformPositionData : IUnitySerializable {
	public Vector3 localPosition;
	public Vector3 localScale;
	public Quaternion localRotation;
	
	public TransformPositionData(){
	}
	
	public TransformPositionData(Transform transform){
		localPosition = transform.localPosition;
		localScale = transform.localScale;
		localRotation = transform.localRotation;
	}
	
	protected internal TransformPositionData(UIntPtr dummy){
	}
	
	/// <summary>
	/// Aligns after each of the three values, and reading aligns at the same points so both sides
	/// stay in step.
	/// </summary>
	public virtual void Unity_Serialize(){
		localPosition.Unity_Serialize();
		SerializedStateWriter.Instance.Align();
		localScale.Unity_Serialize();
		SerializedStateWriter.Instance.Align();
		localRotation.Unity_Serialize();
		SerializedStateWriter.Instance.Align();
	}
	
	public virtual void Unity_Deserialize(){
		localPosition.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
		localScale.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
		localRotation.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
	}
	
	/// <summary>
	/// Empty because this type holds only value types and no object references to remap.
	/// </summary>
	public virtual void Unity_RemapPPtrs(){
	}
	
	public static unsafe long InvokeUnityDeserialize(long instance, long* args){
		((TransformPositionData)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}
	
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args){
		((TransformPositionData)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}
	
	public static unsafe long InvokeUnitySerialize(long instance, long* args){
		((TransformPositionData)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
}
