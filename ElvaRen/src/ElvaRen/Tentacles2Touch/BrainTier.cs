/*
 * Builds the leaderboard section for one sprint tier. Initialize resolves the tier from
 * _tierIndex, writes the tier's name and required eye count into the labels, fetches the entry
 * pool and tints sprites with the tier colours. SetFromPlayer first returns earlier entries to the
 * pool. It then pops one BrainLeaderboardEntry under the grid for each row that falls in this
 * tier, picks out the player's new and old rows for the caller, resizes the background and
 * repositions the grid. OnDisable hands every entry back to the pool, so _entries holds objects
 * only while the tier is filled. The Unity_ methods store the inspector references and arrays in a
 * fixed order, and the static methods reach the members through GC handles.
 */
using ElvaRen.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

namespace ElvaRen.Tentacles2Touch {
    public class BrainTier : MonoBehaviour, IUnitySerializable {
        [SerializeField]
        protected UILabel _name;
        [SerializeField]
        protected UILabel _score;
        [SerializeField]
        protected UISprite _checkmark;
        [SerializeField]
        protected UISprite _bgScaler;
        [SerializeField]
        protected UIGrid _leaderboardGrid;
        /// <summary>
        /// Index passed to SprintTier.GetTierFromIndex. It selects which tier this section shows.
        /// </summary>
        [SerializeField]
        protected int _tierIndex;
        /// <summary>
        /// Initialize gives every sprite in this array the tier's MainColor, and every sprite in
        /// the secondary array its SecondaryColor.
        /// </summary>
        [SerializeField]
        protected UISprite[] _tintMainColor;
        [SerializeField]
        protected UISprite[] _tintSecondaryColor;
        [SerializeField]
        protected BrainTierData _data;
        /// <summary>
        /// Resolved in Initialize and null until then. SetFromPlayer therefore makes sure
        /// Initialize has run before it reads the tier.
        /// </summary>
        private SprintTier _tier;
        private StaticPooler _pool;
        /// <summary>
        /// Entries currently taken from the pool and shown under the grid, in the order their rows
        /// were added.
        /// </summary>
        private readonly List<BrainLeaderboardEntry> _entries = new List<BrainLeaderboardEntry>();

        public BrainTier() {
        }

        public int TierIndex {
            get {
                return this._tierIndex;
            }
        }

        /// <summary>
        /// Can run more than once. Labels and tints are rewritten each time, but the pool is
        /// fetched only when none is held yet.
        /// </summary>
        public void Initialize() {
            this._tier = SprintTier.GetTierFromIndex(this._tierIndex);
            // Both labels are optional, and a missing one is skipped.
            if (this._name != (UnityEngine.Object)null) {
                this._name.text = this._tier.Name;
            }
            if (this._score != (UnityEngine.Object)null) {
                this._score.text = this._tier.RequiredEyesToCompleteString;
            }
            if (this._pool == (UnityEngine.Object)null) {
                this._pool = StaticPooler.GetPool("BrainLeaderboardEntry");
            }
            // Unity_Deserialize always builds both tint arrays, leaving them empty when the stream
            // held a count of 0.
            for (int index = 0; index < this._tintMainColor.Length; ++index) {
                this._tintMainColor[index].color = this._tier.MainColor;
            }
            for (int index = 0; index < this._tintSecondaryColor.Length; ++index) {
                this._tintSecondaryColor[index].color = this._tier.SecondaryColor;
            }
        }

        /// <summary>
        /// Walks from the end, pairing each Push of an entry's GameObject with RemoveLast, so the
        /// list is empty when it finishes. SetFromPlayer also calls this to clear the previous
        /// fill.
        /// </summary>
        public void OnDisable() {
            for (int index = this._entries.Count - 1; index >= 0; --index) {
                this._pool.Push(this._entries[index].gameObject);
                this._entries.RemoveLast<BrainLeaderboardEntry>();
            }
        }

        /// <summary>
        /// outNewEntry and outOldEntry are assigned only when a matching row is found. Otherwise
        /// they keep whatever the caller passed in.
        /// </summary>
        public void SetFromPlayer(LeaderboardRow newScore, List<LeaderboardRow> rows, int oldScore, ref BrainLeaderboardEntry outNewEntry, ref BrainLeaderboardEntry outOldEntry) {
            if (this._entries.Count > 0) {
                this.OnDisable();
            }
            // _pool doubles as the sign that Initialize has run, since only Initialize assigns it.
            if (this._pool == (UnityEngine.Object)null) {
                this.Initialize();
            }
            bool flag = false;
            if (newScore != null) {
                // The checkmark shows when the new score reaches at least this tier's threshold,
                // and is hidden when there is no new score. For example, with a threshold of 100,
                // a score of 100 shows it and a score of 99 hides it.
                flag = (long)this._tier.EyesRequiredToGetToThisTier <= newScore.Score;
            }
            if ((bool)this._checkmark) {
                this._checkmark.gameObject.SetActive(flag);
            }
            foreach (LeaderboardRow row in rows) {
                // Only rows whose score lies in this tier get an entry. The score is cast to int
                // for IsInTier.
                if (this._tier.IsInTier((int)row.Score)) {
                    // The pooled object is parented under the grid, its scale is reset to one and
                    // it is activated, so a reused object does not keep another scale or stay
                    // hidden.
                    GameObject gameObject = this._pool.Pop(this._leaderboardGrid.transform);
                    gameObject.transform.localScale = Vector3.one;
                    gameObject.SetActive(true);
                    BrainLeaderboardEntry component = gameObject.GetComponent<BrainLeaderboardEntry>();
                    this._entries.Add(component);
                    // Each entry uses the row's own Position as its rank and the tier's MainColor
                    // as its background.
                    component.SetEntry(row, row.Position, this._tier.MainColor);
                    // The player's row is matched by Person.Id. If its score equals the new score
                    // it becomes outNewEntry; otherwise, if it equals oldScore, it becomes
                    // outOldEntry. A row matching both therefore counts as new.
                    if (newScore != null && row.Person.Id == newScore.Person.Id) {
                        if (row.Score == newScore.Score) {
                            outNewEntry = component;
                        }
                        else if (row.Score == (long)oldScore) {
                            outOldEntry = component;
                        }
                    }
                }
            }
            // The background height is the entries' total height, no less than MinHeight, plus
            // TierHeight. For example, with EntryHeight 40, MinHeight 100 and TierHeight 60, three
            // entries give max(120, 100) + 60 = 180, and no entries give 100 + 60 = 160.
            int num = Mathf.Max(this._entries.Count * this._data.EntryHeight, this._data.MinHeight);
            int height = num + this._data.TierHeight;
            this._bgScaler.height = height;
            this.NameEntries();
        }

        /// <summary>
        /// Names the entries by list index with two digits ("Entry_00", "Entry_01" and so on), so
        /// the names compare in list order up to index 99. It then asks the grid to reposition its
        /// children.
        /// </summary>
        private void NameEntries() {
            for (int index = 0; index < this._entries.Count; ++index) {
                this._entries[index].gameObject.name = "Entry_" + index.ToString("00");
            }
            this._leaderboardGrid.Reposition();
        }

        /// <summary>
        /// Write order: the five references, then the tier index, then each tint array as a count
        /// followed by its sprites, then _data. A null array is written as count 0 and so comes
        /// back as an empty array.
        /// </summary>
        public override void Unity_Serialize() {
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._name);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._score);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._checkmark);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._bgScaler);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._leaderboardGrid);
            SerializedStateWriter.Instance.WriteInt32(this._tierIndex);
            if (this._tintMainColor == null) {
                SerializedStateWriter.Instance.WriteInt32(0);
            }
            else {
                SerializedStateWriter.Instance.WriteInt32(this._tintMainColor.Length);
                int index = 0;
                for (; index < this._tintMainColor.Length; ++index) {
                    SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._tintMainColor[index]);
                }
            }
            if (this._tintSecondaryColor == null) {
                SerializedStateWriter.Instance.WriteInt32(0);
            }
            else {
                SerializedStateWriter.Instance.WriteInt32(this._tintSecondaryColor.Length);
                int index = 0;
                for (; index < this._tintSecondaryColor.Length; ++index) {
                    SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._tintSecondaryColor[index]);
                }
            }
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._data);
        }

        public override void Unity_Deserialize() {
            this._name = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
            this._score = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
            this._checkmark = SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
            this._bgScaler = SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
            this._leaderboardGrid = SerializedStateReader.Instance.ReadUnityEngineObject() as UIGrid;
            this._tierIndex = SerializedStateReader.Instance.ReadInt32();
            // The count read first sizes the array, then that many references are read into it,
            // matching the count-prefixed layout from Unity_Serialize.
            this._tintMainColor = new UISprite[SerializedStateReader.Instance.ReadInt32()];
            int index1 = 0;
            for (; index1 < this._tintMainColor.Length; ++index1) {
                this._tintMainColor[index1] = SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
            }
            this._tintSecondaryColor = new UISprite[SerializedStateReader.Instance.ReadInt32()];
            int index2 = 0;
            for (; index2 < this._tintSecondaryColor.Length; ++index2) {
                this._tintSecondaryColor[index2] = SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
            }
            this._data = SerializedStateReader.Instance.ReadUnityEngineObject() as BrainTierData;
        }

        /// <summary>
        /// Each non-null single reference, and every array element, is replaced by the instance
        /// PPtrRemapper returns. Array elements are passed even when null.
        /// </summary>
        public override void Unity_RemapPPtrs() {
            if ((object)this._name != null) {
                this._name = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._name) as UILabel;
            }
            if ((object)this._score != null) {
                this._score = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._score) as UILabel;
            }
            if ((object)this._checkmark != null) {
                this._checkmark = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._checkmark) as UISprite;
            }
            if ((object)this._bgScaler != null) {
                this._bgScaler = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._bgScaler) as UISprite;
            }
            if ((object)this._leaderboardGrid != null) {
                this._leaderboardGrid = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._leaderboardGrid) as UIGrid;
            }
            if (this._tintMainColor != null) {
                for (int index = 0; index < this._tintMainColor.Length; ++index)
                    this._tintMainColor[index] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._tintMainColor[index]) as UISprite;
            }
            if (this._tintSecondaryColor != null) {
                for (int index = 0; index < this._tintSecondaryColor.Length; ++index)
                    this._tintSecondaryColor[index] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._tintSecondaryColor[index]) as UISprite;
            }
            if ((object)this._data == null) {
                return;
            }
            this._data = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._data) as BrainTierData;
        }

        /// <summary>
        /// Passes the pointer to the base constructor only.
        /// </summary>
        protected internal BrainTier(UIntPtr dummy) : base(dummy) {
        }

        /// <summary>
        /// Returns a handle to the tier index value, not the int itself.
        /// </summary>
        public static unsafe long GetTierIndex(long instance, long* args) {
            BrainTier tier = (BrainTier)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(tier.TierIndex);
        }

        /// <summary>
        /// Each Invoke wrapper resolves the instance handle, runs the named method and returns -1,
        /// since there is no result.
        /// </summary>
        public static unsafe long InvokeInitialize(long instance, long* args) {
            ((BrainTier)GCHandledObjects.GCHandleToObject(instance)).Initialize();
            return -1L;
        }

        public static unsafe long InvokeNameEntries(long instance, long* args) {
            ((BrainTier)GCHandledObjects.GCHandleToObject(instance)).NameEntries();
            return -1L;
        }

        public static unsafe long InvokeOnDisable(long instance, long* args) {
            ((BrainTier)GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1L;
        }

        public static unsafe long InvokeDeserialize(long instance, long* args) {
            ((BrainTier)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeRemapPPtrs(long instance, long* args) {
            ((BrainTier)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeSerialize(long instance, long* args) {
            ((BrainTier)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }
    }
}
