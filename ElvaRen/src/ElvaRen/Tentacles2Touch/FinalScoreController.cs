/*
 * Runs the end-of-game score count-up. On enable it splits the session's ripped eyes into the tier
 * threshold and the part above it. Update then advances one step each time more than _countDelta
 * seconds of real time have passed, revealing one eye object and playing the drop sound per step.
 * The shown total rises from the threshold to the full ripped count. The high score panel opens
 * once that total passes the stored leaderboard score for the current game mode. Awake gathers the
 * eye objects whose count OnEnable uses to size each step.
 */
using ElvaRen.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

namespace ElvaRen.Tentacles2Touch {
    public class FinalScoreController : MonoBehaviour, IUnitySerializable {
        [SerializeField]
        protected UILabel _label;
        [SerializeField]
        protected Transform _eyeRoot;
        [SerializeField]
        protected AnimatedPanel _highscoreAward;
        [SerializeField]
        protected FabricAudioEventTrigger _eyeDropAudioTrigger;
        /// <summary>
        /// Seconds of real time between two count steps. Update advances only once more than this
        /// has passed.
        /// </summary>
        [SerializeField]
        protected float _countDelta = 0.25f;
        /// <summary>
        /// Children of _eyeRoot whose names start with "Eye", in hierarchy order. One is revealed
        /// per step.
        /// </summary>
        private List<GameObject> _eyes = new List<GameObject>();
        private float _currentScore;
        private int _currentEye;
        private float _currentProgress;
        private int _realScore;
        private int _scoreDiff;
        private float _eyeFraction;
        private bool _isCounting;

        public FinalScoreController() {
        }

        /// <summary>
        /// The last saved campaign leaderboard score when the session is in Campaign mode,
        /// otherwise the endless one.
        /// </summary>
        private int OldHighscore {
            get {
                return MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign ? MonoSingleton<SessionHandler>.Instance.SaveGame.LastCampaignLeaderboardScore : MonoSingleton<SessionHandler>.Instance.SaveGame.LastEndlessLeaderboardScore;
            }
        }

        private void Awake() {
            // Iterating a Transform yields only its direct children, so deeper objects are not
            // collected. Every collected eye then starts hidden.
            foreach (Transform transform in this._eyeRoot) {
                if (transform.name.StartsWith("Eye")) {
                    this._eyes.Add(transform.gameObject);
                }
            }
            for (int index = 0; index < this._eyes.Count; ++index) {
                this._eyes[index].gameObject.SetActive(false);
            }
        }

        private int SortGameObject(GameObject a, GameObject b) {
            return a.name.CompareTo(b.name);
        }

        private void OnEnable() {
            // Without an initial tier in the session nothing is reset, and Update stays idle too
            // because it checks the same condition.
            if (SessionHandler.GameSession.initialTier == null) {
                return;
            }

            // Example: 130 ripped eyes with a tier threshold of 100 gives _realScore 30 and
            // _scoreDiff 100, so the displayed total runs from 100 up to 130.
            this._realScore = SessionHandler.GameSession.RippedEyes - SprintTier.CurrentTier.EyesRequiredToGetToThisTier;
            this._scoreDiff = SessionHandler.GameSession.RippedEyes - this._realScore;
            this._currentScore = 0.0f;
            this._currentEye = 0;
            // The label first shows 0, not the threshold. The first step jumps it to the threshold
            // plus one step.
            this._label.text = this._currentScore.ToString();
            this._currentProgress = Time.realtimeSinceStartup;
            this._isCounting = true;
            // Score added per step, at least 1. With 30 to count and 10 eyes, each step adds 3, so
            // 10 steps light all 10 eyes. With 5 to count and 10 eyes, the step is 1, counting
            // ends after 5 steps and only 5 eyes appear.
            this._eyeFraction = Mathf.Max((float)this._realScore / (float)this._eyes.Count, 1f);
            // The award is closed on each enable so it can open again during this count.
            this._highscoreAward.Close();
        }

        private void Update() {
            // realtimeSinceStartup is not scaled by Time.timeScale, so the count keeps its pace
            // even when the time scale is changed.
            if (!this._isCounting || SessionHandler.GameSession.initialTier == null || ((double)Time.realtimeSinceStartup - (double)this._currentProgress <= (double)this._countDelta)) {
                return;
            }

            // Counting stops on the first tick after _currentScore reaches _realScore, so the
            // label keeps the last value written.
            if (this._currentScore >= (double)this._realScore) {
                this._isCounting = false;
            } else {
                // Steps past the last eye still add score but reveal nothing more.
                if (this._currentEye < this._eyes.Count) {
                    this._eyes[this._currentEye].gameObject.SetActive(true);
                    this._eyeDropAudioTrigger.PostEvent();
                }
                this._currentScore += this._eyeFraction;
                ++this._currentEye;
                // Opens at most once per count, because it is skipped while the award object is
                // active in the hierarchy.
                if (!this._highscoreAward.gameObject.activeInHierarchy && this._currentScore + this._scoreDiff > this.OldHighscore) {
                    this._highscoreAward.Open();
                }
                this._currentProgress = Time.realtimeSinceStartup;
                // The displayed value is capped at the full ripped count, so float steps never
                // show more than the total.
                this._label.text = Math.Min((int)(this._currentScore + this._scoreDiff), this._realScore + this._scoreDiff).ToString();
            }
        }

        /// <summary>
        /// Writes the three references, then the audio trigger's own state inline, then
        /// _countDelta. A missing trigger is created first so its part of the stream is always
        /// present. Unity_Deserialize reads in the same order.
        /// </summary>
        public override void Unity_Serialize() {
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._label);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._eyeRoot);
            SerializedStateWriter.Instance.WriteUnityEngineObject((object)this._highscoreAward);
            if (this._eyeDropAudioTrigger == null) {
                this._eyeDropAudioTrigger = new FabricAudioEventTrigger((IUnitySerializable)null);
            }
            this._eyeDropAudioTrigger.Unity_Serialize();
            SerializedStateWriter.Instance.WriteSingle(this._countDelta);
        }

        public override void Unity_Deserialize() {
            this._label = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
            this._eyeRoot = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
            this._highscoreAward = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimatedPanel;
            if (this._eyeDropAudioTrigger == null) {
                this._eyeDropAudioTrigger = new FabricAudioEventTrigger((IUnitySerializable)null);
            }
            this._eyeDropAudioTrigger.Unity_Deserialize();
            this._countDelta = SerializedStateReader.Instance.ReadSingle();
        }

        public override void Unity_RemapPPtrs() {
            if ((object)this._label != null) {
                this._label = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._label) as UILabel;
            }
            if ((object)this._eyeRoot != null) {
                this._eyeRoot = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._eyeRoot) as Transform;
            }
            if ((object)this._highscoreAward != null) {
                this._highscoreAward = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this._highscoreAward) as AnimatedPanel;
            }
            // After the three references, the trigger remaps its own references. A null trigger is
            // skipped.
            if (this._eyeDropAudioTrigger == null) {
                return;
            }
            this._eyeDropAudioTrigger.Unity_RemapPPtrs();
        }

        protected internal FinalScoreController(UIntPtr dummy) : base(dummy) {
        }

        /// <summary>
        /// Field accessors that take the controller as a plain object.
        /// </summary>
        public static float GetCountDelta(object instance) {
            return ((FinalScoreController)instance)._countDelta;
        }

        public static void SetCountDelta(object instance, float value) {
            ((FinalScoreController)instance)._countDelta = value;
        }

        public static unsafe long InvokeAwake(long instance, long* args) {
            ((FinalScoreController)GCHandledObjects.GCHandleToObject(instance)).Awake();
            return -1L;
        }

        /// <summary>
        /// Returns a handle to the high score int, not the raw value.
        /// </summary>
        public static unsafe long GetOldHighscore(long instance, long* args) {
            FinalScoreController controller = (FinalScoreController)GCHandledObjects.GCHandleToObject(instance);
            return GCHandledObjects.ObjectToGCHandle(controller.OldHighscore);
        }

        public static unsafe long InvokeOnEnable(long instance, long* args) {
            ((FinalScoreController)GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1L;
        }

        /// <summary>
        /// args[0] and args[1] hold handles to the two GameObjects. The result is a handle to their
        /// name comparison result.
        /// </summary>
        public static unsafe long InvokeSortGameObject(long instance, long* args) {
            FinalScoreController controller = (FinalScoreController)GCHandledObjects.GCHandleToObject(instance);
            GameObject first = (GameObject)GCHandledObjects.GCHandleToObject(args[0]);
            GameObject second = (GameObject)GCHandledObjects.GCHandleToObject(args[1]);
            return GCHandledObjects.ObjectToGCHandle(controller.SortGameObject(first, second));
        }

        public static unsafe long InvokeDeserialize(long instance, long* args) {
            ((FinalScoreController)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1L;
        }

        public static unsafe long InvokeRemapPPtrs(long instance, long* args) {
            ((FinalScoreController)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1L;
        }

        public static unsafe long InvokeSerialize(long instance, long* args) {
            ((FinalScoreController)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1L;
        }

        /// <summary>
        /// Like the other Invoke wrappers, this resolves the instance, runs the method and returns
        /// -1.
        /// </summary>
        public static unsafe long InvokeUpdate(long instance, long* args) {
            ((FinalScoreController)GCHandledObjects.GCHandleToObject(instance)).Update();
            return -1L;
        }
    }
}
