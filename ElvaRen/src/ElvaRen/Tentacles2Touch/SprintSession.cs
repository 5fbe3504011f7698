/*
 * Tracks per-sprint player progress: the gold balance, gold earned this sprint, unscaled time in
 * the sprint, and the type IDs of picked-up consumables. Gold arrives mostly through AddGold
 * messages. These are scaled by the VIP, score-multiplier and optional daily bonuses before being
 * added, and each one also announces a coin change and may feed the score multiplier.
 */
using System;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class SprintSession
    {
        protected internal SprintSession(System.UIntPtr dummy) { }
        public SprintSession()
        {
            MessageSystem.Register<AddGold>(OnAddGold);
        }

        /// <summary>
        /// Gold is stored as a float so fractional bonus amounts accumulate; the getter truncates,
        /// so 12.7 reads as 12.
        /// </summary>
        public int Gold
        {
            get
            {
                return (int)_gold;
            }
            private set
            {
                _gold = Mathf.Clamp(value, 0, Int32.MaxValue);
            }
        }

        public int TotalGoldThisSprint
        {
            get
            {
                return (int)_totalGoldThisSprint;
            }
            private set
            {
                _totalGoldThisSprint = Mathf.Clamp(value, 0, Int32.MaxValue);
            }
        }

        public float TimeInSprint { get; set; }

        public void Update()
        {
            TimeInSprint += Time.unscaledDeltaTime;
        }

        private float _gold;
        private float _totalGoldThisSprint;
        public List<string> pickedUpConsumables = new List<string>();

        /// <summary>
        /// Negative amounts count as zero, so gold never decreases through this method.
        /// </summary>
        public void AddGold(float goldToAdd)
        {
            _gold += Mathf.Max(0, goldToAdd);
            _totalGoldThisSprint += Mathf.Max(0, goldToAdd);
        }

        public void ResetGold()
        {
            _gold = 0;
            _totalGoldThisSprint = 0;
        }

        private void OnAddGold(AddGold message)
        {
            float bonus = 1f + SessionHandler.Instance.SaveGame.VIPMultiplier;
            // The score multiplier is truncated to an integer before use. For example, Amount 5,
            // multiplier 2 and VIP 0.5 give 5 × 2 × 1.5 = 15. The multiplier increase below uses
            // the raw Amount, not this boosted value.
            float goldAmount = message.Amount * (int)ScoreMultiplierHandler.Instance.scoreMultiplier * bonus;
            if (SessionHandler.Instance.DailyMultiplierEnabled)
            {
                goldAmount *= TweakableData.Instance.DailyMultiplier;
            }
            AddGold(goldAmount);
            if (message.AffectsMultiplier)
            {
                MessageSystem.Send(new IncreaseMultiplier(TweakableData.Instance.MuliplierAmountPerCoin * message.Amount));
            }
            MessageSystem.Send(new CoinsChanged());
        }

        public void ResetPickedUpConsumables()
        {
            pickedUpConsumables.Clear();
        }

        public void AddConsumable(string typeID)
        {
            pickedUpConsumables.Add(typeID);
        }
    }
}
