/*
 * Shows one row of the brain leaderboard: SetEntry fills the name, score, rank, picture and
 * background tint from a LeaderboardRow, and marks the local player's row with a frame. The
 * serialized fields are UI references, which the three Unity_ methods write, read and remap in one
 * fixed order. Each static method takes a GC handle to an instance plus argument slots and
 * forwards to an instance member, so the members can be reached through handles.
 */
using ElvaRen.Framework;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

namespace ElvaRen.Tentacles2Touch {
    public class BrainLeaderboardEntry : MonoBehaviour, IUnitySerializable {
        [SerializeField]
        protected AnimatedPanel _animatedPanel;
        [SerializeField]
        protected UILabel _name;
        [SerializeField]
        protected UILabel _score;
        [SerializeField]
        protected UILabel _rank;
        [SerializeField]
        protected UISprite _bgColor;
        [SerializeField]
        protected UISprite _highlight;
        [SerializeField]
        protected FacebookImageController _picture;
        [SerializeField]
        protected GameObject _playerFrame;

        public BrainLeaderboardEntry() {
        }

        public AnimatedPanel AnimatedPanel {
            get {
                return this._animatedPanel;
            }
        }

        /// <summary>
        /// Raw score of the last row given to SetEntry. It stays 0 until a valid row is set,
        /// because null rows return before it is assigned.
        /// </summary>
        public long Score {
            get;
            private set;
        }

        /// <summary>
        /// Write-only: it sets only the rank label text, so the rank number itself is not kept on
        /// the component.
        /// </summary>
        public int Rank {
            set {
                this._rank.text = value.ToString();
            }
        }

        /// <summary>
        /// Reads back the label text, so for a long name this is the shortened form ending in
        /// "...", not the row's full name.
        /// </summary>
        public string Name {
            get {
                return this._name.text;
            }
        }

        public void SetEntry(LeaderboardRow row, int rank, Color color) {
            // A null row, or a row without a Person, leaves every label and field from the
            // previous call in place.
            if (row == null || row.Person == null) {
                return;
            }

            this.Score = row.Score;
            string str = row.Person.Name;
            // Names longer than 15 characters keep their first 15 characters and get "..." added.
            // For example, a 20-character name shows as 18 characters.
            if (str.Length > 15) {
                str = str.Substring(0, 15);
                str += "...";
            }

            this._name.text = str;
            this._score.text = row.Score.ToString();
            this._picture.Person = row.Person;
            this.Rank = rank;
            this._bgColor.color = color;
            // The highlight is switched off on every fill, so a pooled entry reused from an
            // earlier list never keeps its old highlight.
            this._highlight.gameObject.SetActive(false);
            // The frame shows only when IdentityHandler.IsThisMe returns true for this row's
            // person.
            this._playerFrame.SetActive(MonoSingleton<IdentityHandler>.Instance.IsThisMe(row.Person));
        }

        /// <summary>
        /// Writes the eight references in a fixed order. Unity_Deserialize reads them back in
        /// exactly this order, so adding, removing or reordering a field means changing both
        /// methods together.
        /// </summary>
        public override void Unity_Serialize() {
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._animatedPanel);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._name);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._score);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._rank);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._bgColor);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._highlight);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._picture);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._playerFrame);
        }

        public override void Unity_Deserialize() {
            this._animatedPanel = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimatedPanel;
            this._name = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
            this._score = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
            this._rank = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
            this._bgColor = SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
            this._highlight = SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
            this._picture = SerializedStateReader.Instance.ReadUnityEngineObject() as FacebookImageController;
            this._playerFrame = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
        }

        /// <summary>
        /// Replaces each non-null reference with the instance PPtrRemapper returns for it. Null
        /// fields are skipped and stay null.
        /// </summary>
        public override void Unity_RemapPPtrs() {
            if ((object)this._animatedPanel != null) {
                this._animatedPanel = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._animatedPanel) as AnimatedPanel;
            }
            if ((object)this._name != null) {
                this._name = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._name) as UILabel;
            }
            if ((object)this._score != null) {
                this._score = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._score) as UILabel;
            }
            if ((object)this._rank != null) {
                this._rank = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._rank) as UILabel;
            }
            if ((object)this._bgColor != null) {
                this._bgColor = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._bgColor) as UISprite;
            }
            if ((object)this._highlight != null) {
                this._highlight = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._highlight) as UISprite;
            }
            if ((object)this._picture != null) {
                this._picture = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._picture) as FacebookImageController;
            }
            if ((object)this._playerFrame == null) {
                return;
            }
            this._playerFrame = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._playerFrame) as GameObject;
        }

        /// <summary>
        /// Passes the pointer straight to the base constructor and sets no fields.
        /// </summary>
        protected internal BrainLeaderboardEntry(UIntPtr dummy) : base(dummy) {
        }

        /// <summary>
        /// Turns the instance handle back into the entry and returns a handle to its AnimatedPanel.
        /// </summary>
        public static unsafe long GetAnimatedPanel(long instance, long* args) {
            BrainLeaderboardEntry entry = (BrainLeaderboardEntry)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(entry.AnimatedPanel);
        }

        /// <summary>
        /// Returns a handle to the current name label text, as shortened by SetEntry.
        /// </summary>
        public static unsafe long GetName(long instance, long* args) {
            BrainLeaderboardEntry entry = (BrainLeaderboardEntry)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(entry.Name);
        }

        /// <summary>
        /// Reads the rank as an int from the first argument slot. It returns -1 because the setter
        /// has no result.
        /// </summary>
        public static unsafe long SetRank(long instance, long* args) {
            BrainLeaderboardEntry entry = (BrainLeaderboardEntry)GCHandledObjects.GCHandleToObject(instance);
            entry.Rank = *(int*)args;
            return -1L;
        }

        /// <summary>
        /// Argument slots: slot 0 holds a handle to the LeaderboardRow, slot 1 holds the rank as an
        /// int stored in the slot itself, and slot 2 holds a handle to the Color.
        /// </summary>
        public static unsafe long InvokeSetEntry(long instance, long* args) {
            BrainLeaderboardEntry entry = (BrainLeaderboardEntry)GCHandledObjects.GCHandleToObject(instance);
            LeaderboardRow row = (LeaderboardRow)GCHandledObjects.GCHandleToObject(args[0]);
            int rank = *(int*)(args + 1);
            Color color = (Color)GCHandledObjects.GCHandleToObject(args[2]);
            entry.SetEntry(row, rank, color);
            return -1L;
        }

        /// <summary>
        /// Like the other Invoke methods, this resolves the handle, runs the instance method and
        /// returns -1 in place of a result.
        /// </summary>
        public static unsafe long InvokeDeserialize(long instance, long* args) {
            ((BrainLeaderboardEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeRemapPPtrs(long instance, long* args) {
            ((BrainLeaderboardEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeSerialize(long instance, long* args) {
            ((BrainLeaderboardEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }
    }
}
