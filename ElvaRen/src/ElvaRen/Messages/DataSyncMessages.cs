/*
 * Message types for the sync flow. NewSyncData parses a JSON string into a dictionary with one
 * section per syncer name, SyncDone reports one syncer finishing, and SyncAllDone marks the end of
 * a sync pass.
 */
using System;
using System.Collections.Generic;

using JsonFx.Json;
using ElvaRen.Framework;

namespace ElvaRen.Messages
{
    namespace DataSyncMessages
    {
        public struct NewSyncData : Message
        {
            /// <summary>
            /// A dictionary containing the necessary data. Should reffer to a JSON string containing the key value pairs.
            /// </summary>
            public readonly Dictionary<String, Object> Data;

            public NewSyncData(String data)
            {
                Dictionary<String, Object> temp;
                try
                {
                    JsonReaderSettings jsonSettings = new JsonReaderSettings();
                    // Registers JSONReferencedObjectConverter as a type converter on the reader
                    // before deserializing.
                    jsonSettings.AddTypeConverter(new JSONReferencedObjectConverter());
                    JsonReader reader = new JsonReader(data, jsonSettings);

                    temp = (Dictionary<String, Object>)reader.Deserialize();
                }
                catch
                {
                    // Any failure, including invalid JSON or a top-level value that is not an
                    // object, yields an empty dictionary, so every syncer finds no section.
                    temp = new Dictionary<String, Object>();
                }

                Data = temp;
            }

            /// <summary>
            /// Returns null for a missing key, and throws InvalidCastException if the section is
            /// not itself a JSON object.
            /// </summary>
            public Dictionary<string, object> GetData(String key)
            {
                if (Data != null && Data.ContainsKey(key))
                {
                    return (Dictionary<String, Object>)Data[key];
                }
                return null;
            }
        }
        
        /// <summary>
        /// Sent after syncing has been completed.
        /// </summary>
        public struct SyncDone : Message
        {
            public readonly DataSyncer Syncer;
            /// <summary>
            /// True when sent from LoadAllSyncers for asset data, false when sent after ReadData
            /// applies incoming data.
            /// </summary>
            public readonly bool OfflineSync;

            public SyncDone(DataSyncer syncer, bool offlineSync)
            {
                Syncer = syncer;
                OfflineSync = offlineSync;
            }
        }
        public struct SyncAllDone : Message
        {
        }
    }
}
