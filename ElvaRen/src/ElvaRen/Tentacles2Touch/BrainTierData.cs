/*
 * Holds the three layout sizes BrainTier uses to size a tier background: the minimum height of the
 * entry area, the height of one entry, and the extra height added to every tier. The values are
 * only read through getters. They are written and read as three Int32 values in one order, and
 * handle-based callers reach them through the static getters.
 */
using ElvaRen.Framework;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

namespace ElvaRen.Tentacles2Touch {
    public class BrainTierData : ScriptableObject, IUnitySerializable {
        [SerializeField]
        protected int _minHeight;
        [SerializeField]
        protected int _entryHeight;
        [SerializeField]
        protected int _tierHeight;

        public BrainTierData() {
        }

        public int EntryHeight {
            get {
                return this._entryHeight;
            }
        }

        public int TierHeight {
            get {
                return this._tierHeight;
            }
        }

        public int MinHeight {
            get {
                return this._minHeight;
            }
        }

        /// <summary>
        /// Order is _minHeight, _entryHeight, _tierHeight. Unity_Deserialize reads in the same
        /// order, so the two methods must change together.
        /// </summary>
        public override void Unity_Serialize() {
            SerializedStateWriter.Instance.WriteInt32(this._minHeight);
            SerializedStateWriter.Instance.WriteInt32(this._entryHeight);
            SerializedStateWriter.Instance.WriteInt32(this._tierHeight);
        }

        public override void Unity_Deserialize() {
            this._minHeight = SerializedStateReader.Instance.ReadInt32();
            this._entryHeight = SerializedStateReader.Instance.ReadInt32();
            this._tierHeight = SerializedStateReader.Instance.ReadInt32();
        }

        /// <summary>
        /// Empty because the asset holds only int values and no object references to remap.
        /// </summary>
        public override void Unity_RemapPPtrs() {
        }

        /// <summary>
        /// Passes the pointer to the base constructor only.
        /// </summary>
        protected internal BrainTierData(UIntPtr dummy) : base(dummy) {
        }

        /// <summary>
        /// Each getter resolves the instance from its handle and returns a handle to the int, not
        /// the raw value.
        /// </summary>
        public static unsafe long GetEntryHeight(long instance, long* args) {
            BrainTierData data = (BrainTierData)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(data.EntryHeight);
        }

        public static unsafe long GetMinHeight(long instance, long* args) {
            BrainTierData data = (BrainTierData)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(data.MinHeight);
        }

        public static unsafe long GetTierHeight(long instance, long* args) {
            BrainTierData data = (BrainTierData)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(data.TierHeight);
        }

        /// <summary>
        /// Runs the instance method and returns -1, since there is no result.
        /// </summary>
        public static unsafe long InvokeDeserialize(long instance, long* args) {
            ((BrainTierData)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeRemapPPtrs(long instance, long* args) {
            ((BrainTierData)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeSerialize(long instance, long* args) {
            ((BrainTierData)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }
    }
}
