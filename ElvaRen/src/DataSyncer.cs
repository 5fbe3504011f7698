/*
 * Loads every DataSyncer asset from the "Sync" resources folder into a static map keyed by asset
 * name, and announces each one with an offline SyncDone. When NewSyncData arrives, SyncAll hands
 * each syncer its own section of the data, unless online sync is disabled or an editor rule skips
 * that syncer. ReadData matches the incoming keys to SyncInfo entries, and TransferValues then
 * writes the values by reflection into each ConnectedObject, recursing into nested dictionaries
 * and lists. Member lookups are cached per type in a static dictionary that all syncers share. The
 * Unity_ methods write and read Data and then SyncInEditor, in an order that must match on both
 * sides.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Messages;
using DataSyncMessages = ElvaRen.Messages.DataSyncMessages;
using static ElvaRen.Messages.Tentacles2Touch.IdentityMessages;

using JsonFx.Json;
using UnityEngine;


public class DataSyncer : ScriptableObject, IUnitySerializable {

    /// <summary>
    /// When false, SyncAll skips this syncer while running in the editor (Application.isEditor).
    /// </summary>
    public bool SyncInEditor;
    [Serializable]
    public class SyncInfo : IComparable<SyncInfo>, IUnitySerializable
    {
        public String Key;
        public UnityEngine.Object ConnectedObject;
        public Boolean Active;

        /// <summary>
        /// Orders entries by Key so that Data.Sort in SortByKey works. A null other sorts this
        /// entry after it.
        /// </summary>
        public int CompareTo(SyncInfo other)
        {
            if (other == null)
            {
                return 1;
            }
            return Key.CompareTo(other.Key);
        }

        #region IUnitySerializable Members

        /// <summary>
        /// Key, object reference and flag are written in this order and then aligned, and
        /// Unity_Deserialize must read them in the same order.
        /// </summary>
        public virtual void Unity_Serialize()
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(Key);
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(ConnectedObject);
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(Active);
            UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        }

        public virtual void Unity_Deserialize()
        {
            Key = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
            ConnectedObject = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Object;
            Active = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
            UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        }

        /// <summary>
        /// Swaps ConnectedObject for the instance the remapper maps it to, leaving a null reference
        /// untouched.
        /// </summary>
        public virtual void Unity_RemapPPtrs()
        {
            if (ConnectedObject != null)
                ConnectedObject = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(ConnectedObject) as UnityEngine.Object;
        }

        #endregion
    }

    public List<SyncInfo> Data = new List<SyncInfo>();
    /// <summary>
    /// Maps each Key to its index in Data. It is rebuilt lazily by the lookup property whenever its
    /// count differs from Data.Count.
    /// </summary>
    private Dictionary<String, Int32> _lookup = new Dictionary<String, int>();

    /// <summary>
    /// Known syncers loaded from resources
    /// </summary>
    private static Dictionary<String, DataSyncer> _syncers = new Dictionary<String, DataSyncer>();

    /// <summary>
    /// Creates a cache of reflection info
    /// </summary>
    private static Dictionary<String, Dictionary<String, MemberInfo>> _fieldCache = new Dictionary<string, Dictionary<string, MemberInfo>>();

    /// <summary>
    /// Loads all the sync data resources and sends a message for them to be synced when data comes in.
    /// </summary>
    public static void LoadAllSyncers()
    {
        // Both handlers are registered here, so SyncAll and IdentityConnected only run after this
        // call.
        MessageSystem.Register<DataSyncMessages.NewSyncData>(SyncAll);
        MessageSystem.Register<LiftLoginDone>(IdentityConnected);

        UnityEngine.Object[] syncers = Resources.LoadAll("Sync");
        for (int i = 0; i < syncers.Length; i++)
        {
            DataSyncer syncer = syncers[i] as DataSyncer;
            if (syncer != null)
            {
                // Dictionary.Add throws if two assets under Sync share a name.
                _syncers.Add(syncer.name, syncer);
                // OfflineSync true marks data that comes from the asset as stored, before any
                // online data has been applied.
                MessageSystem.Send(new DataSyncMessages.SyncDone(syncer, true));
            }
        }
    }

    /// <summary>
    /// When online sync is disabled, SyncAll applies nothing, so login alone completes the sync
    /// step by sending SyncAllDone.
    /// </summary>
    private static void IdentityConnected(LiftLoginDone signal)
    {
		if (BuildVersionInfo.Get().DisableSyncItemsOnline ) {
			MessageSystem.Send(new DataSyncMessages.SyncAllDone());
		}
    }

    private static void SyncAll(DataSyncMessages.NewSyncData message)
    {
		if (!BuildVersionInfo.Get().DisableSyncItemsOnline) {
			foreach (var item in _syncers) {
				if ( item.Value.SyncInEditor == false && Application.isEditor ) {
					continue;
				}

				// Returns null when the message has no section named after this syncer asset, and
				// such a syncer is left untouched.
				Dictionary<String, object> data = message.GetData(item.Key);
				if (data != null)
				{
					item.Value.ReadData(data);
				}
			}
		}
        // Sent after every NewSyncData, including when online sync is disabled, so listeners
        // always see a pass end.
        MessageSystem.Send(new DataSyncMessages.SyncAllDone());
    }

    public void SortByKey()
    {
        Data.Sort();
        // Sorting changes the indices, so clearing forces lookup to rebuild on its next access
        // (count 0 differs from Data.Count unless Data is empty).
        _lookup.Clear();
    }

    /// <summary>
    /// Rebuilds only when the counts differ. The backward pass keeps the last entry for each
    /// duplicate key and removes the earlier ones from Data itself; RemoveAt only shifts entries
    /// already visited. The second pass then rewrites the shifted indices. Example with keys
    /// [a,b,a]: a is stored at 2 and b at 1, then index 0 is removed, leaving [b,a], which is
    /// re-indexed as b→0 and a→1.
    /// </summary>
    private Dictionary<string, int> lookup 
    {
        get
        {
            if (_lookup.Count != Data.Count)
            {
                _lookup.Clear();
                for (int i = Data.Count - 1; i >= 0; i--)
                {
                    String key = Data[i].Key;
                    if (_lookup.ContainsKey(key))
                    {
                        Data.RemoveAt(i);
                    }
                    else
                    {
                        _lookup.Add(key, i);
                    }
                }
                for (int i = 0; i < Data.Count; i++)
                {
                    _lookup[Data[i].Key] = i;
                }
            }
            return _lookup;
        }
    }

    private void ReadData(Dictionary<String, object> data)
    {
        // localLookup is the same dictionary as _lookup. The removals below make its count fall
        // short of Data.Count, so the next access rebuilds it.
        Dictionary<string, int> localLookup = lookup;
        int dataApplied = 0;
        if (data.Count > 0)
        {
            foreach (var item in data)
            {
                if (localLookup.ContainsKey(item.Key))
                {
                    TransferValues(Data[localLookup[item.Key]].ConnectedObject, item.Value);
                    localLookup.Remove(item.Key);
                    dataApplied++;
                }
            }
            Debug.Log(String.Format("Syncer {0} read {1} objects. Updated {2}.", name, data.Count, dataApplied));
        }
        else
        {
            Debug.Log(String.Format("Syncer {0}. No new data.", name));
        }
        // Sent after every ReadData call with OfflineSync false, even when nothing was applied.
        MessageSystem.Send(new DataSyncMessages.SyncDone(this, false));
    }

    /// <summary>
    /// value must be a Dictionary&lt;string, object&gt;; anything else is logged as an error. Each
    /// key names a public property or field on destination. Matching members are merged or
    /// overwritten, and a failure on one key is logged while the loop goes on with the next.
    /// </summary>
    private void TransferValues(System.Object destination, System.Object value)
    {
        Dictionary<string, object> data = value as Dictionary<string, object>;
        if (data != null)
        {
            Dictionary<string, MemberInfo> fields = GetFieldCache(destination.GetType());
			List<string> dataKeys = new List<string>( data.Keys );

			for( int i = 0; i < dataKeys.Count; i++ ) {
				var item = data[dataKeys[i]];

				if (fields.ContainsKey(dataKeys[i]))
				{
					var fieldOrProp = fields[dataKeys[i]];
					var type = string.Empty;
					try
					{
						var field = fieldOrProp as FieldInfo;
						if (field != null)
						{
							type = field.FieldType.FullName;
							object v;
							// The attribute replaces the field whole by round-tripping the
							// incoming value through JSON into the field type, instead of merging
							// into the existing object.
							if (field.IsDefined(typeof(OverwriteObjectOnSyncAttribute), true) == true)
							{
								var defaultValueString = JsonWriter.Serialize(item);
								var defaultValue = JsonReader.Deserialize(defaultValueString, field.FieldType);
								field.SetValue(destination, defaultValue);
							}
							else if (item is Dictionary<string, object>)
							{
								// Nested dictionaries merge into the existing object. For value
								// types GetValue returns a boxed copy, so the edited copy must be
								// written back, or a struct field such as a Vector3 would keep its
								// old value.
								object nested = field.GetValue(destination);
								TransferValues(nested, item);
								if (field.FieldType.IsValueType)
								{
									field.SetValue(destination, nested);
								}
							}
							else if (item is IList)
							{
								// Lists are updated element by element in place; the field itself
								// is never reassigned.
								TransferCollection(field.GetValue(destination) as IList, item as IList);
							}
							else if (GetValue(field.FieldType, item, out v))
							{
								field.SetValue(destination, v);
							}
							else
							{
								Debug.LogWarning(String.Format("Could not get value of field {0} in {1} of type {2}. Value to parse {3}", dataKeys[i], destination.GetType(), type, item));
							}
						}
						else
						{
							var prop = fieldOrProp as PropertyInfo;
							// Read-only properties are skipped without a log entry.
							if (prop != null && prop.CanWrite)
							{
								type = prop.PropertyType.FullName;
								object v;
								if (prop.IsDefined(typeof(OverwriteObjectOnSyncAttribute), true))
								{
									// Unlike fields, overwritten properties are converted with
									// CoerceType and not by a JSON round trip.
									prop.SetValue(destination, JsonReader.CoerceType(prop.PropertyType, item), null);
								}
								else if (item is Dictionary<string, object>)
								{
									object nested = prop.GetValue(destination, null);
									TransferValues(nested, item);
									if (prop.PropertyType.IsValueType)
									{
										prop.SetValue(destination, nested, null);
									}
								}
								else if (item is IList)
								{
									TransferCollection(prop.GetValue(destination, null) as IList, item as IList);
								}
								else if (GetValue(prop.PropertyType, item, out v))
								{
									prop.SetValue(destination, v, null);
								}
								else
								{
									Debug.LogWarning(String.Format("Could not get value of field {0} in {1} of type {2}. Value to parse {3}", dataKeys[i], destination.GetType(), type, item));
								}
							}
						}
					}
					catch (Exception e)
					{
						// type is still empty if the exception happened before the member type was
						// read.
						Debug.LogError(String.Format("Could not set value of field {0} in {1} of type {2}. {3}", dataKeys[i], destination.GetType(), type, e.Message));
					}
				}
				else
				{
					Debug.Log( String.Format("Type {0} does not have a member {1}.", destination.GetType(), dataKeys[i]) );
				}
			}
		} else {
			Log.Error( "Sync data is unknown " + value );
		}
	}

    /// <summary>
    /// Updates only the first Math.Min(count) elements: no elements are added or removed. With 3
    /// existing and 5 incoming items, items 0–2 are updated and the last two incoming items are
    /// ignored. A null destination list throws, and that is caught by TransferValues' handler.
    /// </summary>
    private void TransferCollection(IList destinationCollection, IList valueCollection)
    {
        int count = Math.Min(destinationCollection.Count, valueCollection.Count);
        for (int i = 0; i < count; i++)
        {
            var dc = destinationCollection[i];
            var vc = valueCollection[i];
            
            if ( vc is Dictionary<string, object>)
            {
                TransferValues(dc, vc);
                // Boxed struct elements must be stored back into the list, or the changes would be
                // lost.
                if (dc != null && dc.GetType().IsValueType)
                {
                    destinationCollection[i] = dc;
                }
            }
            else if (vc is IList)
            {
                TransferCollection(dc as IList, vc as IList);
            }
            else
            {
                object v;
                // Uses the current element's runtime type as the target, so a null element throws
                // here.
                if (GetValue(dc.GetType(), vc, out v))
                {
                    destinationCollection[i] = v;
                }
                else
                {
                    Debug.LogWarning(String.Format("Could not get value for collection of type {0}. Value to parse {1}", dc.GetType(), vc));
                }
            }
        }
    }

    /// <summary>
    /// Returns true with null for a null value, and passes the value through when its runtime type
    /// equals fieldType exactly. A string converts only to an enum, through Enum.Parse, which
    /// throws on an unknown name. Any non-string converts to float through Convert.ToSingle (a
    /// double 1.5 becomes 1.5f). All other mismatches return false, and the caller logs a warning.
    /// </summary>
    private bool GetValue(System.Type fieldType, object value, out object returnValue)
    {
        if (value == null)
        {
            returnValue = null;
            return true;
        }
        if (value.GetType() == fieldType)
        {
            returnValue = value;
            return true;
        }
        if (value is string)
        {
            var v = (value as string);
            if (fieldType.IsEnum)
            {
                returnValue = Enum.Parse(fieldType, v);
                return true;
            }
            returnValue = null;
            return false;
        } 
        else if (fieldType == typeof(float))
        {
            returnValue = Convert.ToSingle(value);
            return true;
        }
        returnValue = null;
        return false;
    }

    /// <summary>
    /// Public properties are added before public fields, so on a name clash the property wins and
    /// the field is logged as a duplicate. Entries are cached by Type.FullName for the life of the
    /// process.
    /// </summary>
    private Dictionary<string, MemberInfo> GetFieldCache(Type tp)
    {
        if (!_fieldCache.ContainsKey(tp.FullName))
        {
            Dictionary<string, MemberInfo> result = new Dictionary<string,MemberInfo>();
            PropertyInfo[] properties = tp.GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo prop = properties[i];
                if (result.ContainsKey(prop.Name))
                {
                    Debug.LogError(String.Format("Duplicate property key: " + prop.Name));
                }
                else
                {
                    result.Add(prop.Name, prop);
                }
            }
            FieldInfo[] fields = tp.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo field = fields[i];
                if (result.ContainsKey(field.Name))
                {
                    Debug.LogError(String.Format("Duplicate field key: " + field.Name));
                }
                else
                {
                    result.Add(field.Name, field);
                }
            }
            _fieldCache.Add(tp.FullName, result);
            return result;
        }
        return _fieldCache[tp.FullName];
    }

    #region IUnitySerializable Members

    public override void Unity_Serialize()
    {
        if (Data == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(Data.Count);
            for (int i = 0; i < Data.Count; i++)
            {
                // A null entry is written as an empty SyncInfo, so the count written above still
                // matches the number of records.
                SyncInfo info = Data[i] ?? new SyncInfo();
                info.Unity_Serialize();
            }
        }
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(SyncInEditor);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize()
    {
        int count = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        // Replaces Data with a new list built from exactly count records. Count, entries and flag
        // are read in Unity_Serialize's order.
        Data = new List<SyncInfo>(count);
        for (int i = 0; i < count; i++)
        {
            SyncInfo info = new SyncInfo();
            info.Unity_Deserialize();
            Data.Add(info);
        }
        SyncInEditor = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }

    public override void Unity_RemapPPtrs()
    {
        if (Data != null)
        {
            for (int i = 0; i < Data.Count; i++)
            {
                if (Data[i] != null)
                    Data[i].Unity_RemapPPtrs();
            }
        }
    }

    #endregion
}


/// <summary>
/// Marks a field or property that TransferValues replaces whole instead of merging incoming values
/// into it.
/// </summary>
[System.AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class OverwriteObjectOnSyncAttribute : Attribute
{
    public OverwriteObjectOnSyncAttribute() { }
}
