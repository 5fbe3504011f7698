/*
 * Tracks the state of one run: eyes collected, damage, multiplier, tombstones, pit stops, revive
 * decisions and a run ID. The constructor subscribes to message-system events that raise the eye,
 * pit-stop and revive counters, and Update adds real elapsed time each frame. ResetRun starts a
 * fresh run, while LoadSavegame and SaveToSavegame copy the same eight run fields to and from a
 * SaveGame so a run can be resumed. ResetSavedSession clears those fields in the save only and
 * leaves this object unchanged.
 */
using System;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using UnityEngine;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;

namespace ElvaRen.Tentacles2Touch
{
    public class GameSession
    {
        public float LemmyDamage { get; set; }
        public SprintTier initialTier;

    
        private int _rippedEyes;
        public int SprintStartDuration;

        public int RippedEyes
        {
            get { return _rippedEyes; }
        }


        public int PitstopsThisRunCounter { get; private set; }
        public int ReviveDecisions { get; private set; }
        public Guid RunID { get; private set; }
        public float TimeInSession { get; private set; }



        public GameSession()
        {

            LemmyDamage = 0f;
            // Uses the first configured tier until ResetRun supplies another.
            initialTier = TweakableData.Instance.SprintTiers[0];
            MessageSystem.Register<AwardEyes>(OnAwardEyes);
            MessageSystem.Register<ExitPitStop>(OnExitPitStop);
            MessageSystem.Register<LemmyInLimbo>(LemmyInLimbo);

        }

        public void Update()
        {
            // Unscaled time keeps counting when Time.timeScale is slowed or set to zero.
            TimeInSession += Time.unscaledDeltaTime;
        }

        public void ResetRun(SprintTier initialTier, int score = 0)
        {
            // The run starts with at least the tier's start eyes: with 5 start eyes, a score of 0
            // gives 5 and a score of 12 gives 12.
            _rippedEyes = Mathf.Max(score, initialTier.GetStartEyes()); 
            this.initialTier = initialTier;
            RunID = Guid.NewGuid();
            if (MonoSingleton<SessionHandler>.Instance.DailyMultiplierEnabled)
            {
                // Stores this run's ID in the save while the daily multiplier is on.
                MonoSingleton<SessionHandler>.Instance.SaveGame.CoinDoubleLastGivenRun = RunID;
            }
            ReviveDecisions = 0;
            TimeInSession = 0;
            PitstopsThisRunCounter = 0;
            NewTierReached = false;

        }

        public bool NewTierReached;
        public bool FirstTimeNewTierReached;

        public int TombstonesPickedUp;
        public float MultiplierAmount;

        private void OnAwardEyes(AwardEyes message)
        {
            // Negative awards count as zero, so these messages can only raise the total.
            _rippedEyes += Mathf.Max(0, message.Eyes);
        }

        public void LoadSavegame(SaveGame saveGame)
        {
            // initialTier, NewTierReached and TimeInSession are not read from the save, so they
            // keep whatever values they already had.
            SprintStartDuration = saveGame.CurrentRunDuration;
            _rippedEyes = saveGame.CurrentRunEyes;
            LemmyDamage = saveGame.CurrentRunDamage;
            MultiplierAmount = saveGame.CurrentRunMultiplier;
            TombstonesPickedUp = saveGame.CurrentPickedUpTombstones;
            RunID = saveGame.CurrentRunID;
            PitstopsThisRunCounter = saveGame.CurrentPistops;
            ReviveDecisions = saveGame.CurrentReviveDecisions;
        }

        public void SaveToSavegame(SaveGame saveGame)
        {
            saveGame.CurrentRunDuration = SprintStartDuration;
            saveGame.CurrentRunEyes = RippedEyes;
            saveGame.CurrentRunDamage = LemmyDamage;
            saveGame.CurrentRunMultiplier = MultiplierAmount;
            saveGame.CurrentPickedUpTombstones = TombstonesPickedUp;
            saveGame.CurrentRunID = RunID;
            saveGame.CurrentPistops = PitstopsThisRunCounter;
            saveGame.CurrentReviveDecisions = ReviveDecisions;
        }

        public void ResetSavedSession(SaveGame saveGame)
        {
            // Eyes are set to -1 rather than zero, while the other fields go back to zero or an
            // empty ID.
            saveGame.CurrentRunEyes = -1;
            saveGame.CurrentRunDuration = 0;
            saveGame.CurrentRunDamage = 0.0f;
            saveGame.CurrentRunMultiplier = 0.0f;
            saveGame.CurrentPickedUpTombstones = 0;
            saveGame.CurrentRunID = System.Guid.Empty;
            saveGame.CurrentPistops = 0;
            saveGame.CurrentReviveDecisions = 0;
        }

        private void OnExitPitStop(ExitPitStop obj)
        {
            PitstopsThisRunCounter++;
        }

        private void LemmyInLimbo(LemmyInLimbo message)
        {
            ReviveDecisions++;
        }
    }
}
