/*
 * Keeps the app's main Start tile showing the current tier, the eyes still needed and the active
 * challenge. BeginLiveTiles takes the tile and refreshes it when core components load and at each
 * pit stop. Update copies game state into static fields on the Unity thread, and UpdateLiveTile
 * then builds the flip tile from those fields on the UI dispatcher.
 */
using UnityEngine;
using System;
using System.Linq;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using Microsoft.Phone.Shell;
using static ElvaRen.Messages.Tentacles2Touch.CoreMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;

namespace Template.Native
{
    static class LiveTiles
    {
        static ShellTile mainTile;

        private static int score = 0;
        private static int neededScore = 0;
        private static string tier = "";
        private static int currentHighScore = 0;
        private static string currentChallenge = "";
        private static string progress = "";

        public static void BeginLiveTiles()
        {
            // ShellTile.ActiveTiles lists the app's primary tile first; First throws if the list
            // is empty.
            mainTile = ShellTile.ActiveTiles.First();
            MessageSystemWP.Register<CoreComponentsLoaded>((signal) =>
            {
                Update();
            });
            MessageSystemWP.Register<EnterPitStop>((signal) =>
            {
                Update();
            });

        }
        
        static void Update()
        {
            // Game state is read on the Unity thread; the tile is then redrawn back on the phone UI
            // dispatcher, so it shows the values just read.
            UnityPlayer.UnityApp.BeginInvoke(() =>
            {
                score = SessionHandler.GameSession.RippedEyes;
                neededScore = SprintTier.CurrentTier.RequiredEyesToComplete;
                tier = SprintTier.CurrentTier.Name;
                currentHighScore = SessionHandler.Instance.SaveGame.Highscore;
                // Keeps the high score at least the current run's score; a score of 120 against a
                // saved 100 gives 120.
                if (score > currentHighScore)
                {
                    currentHighScore = score;
                }

                // Set the Challenge
                SetData(ChallengeHandler.Instance.ActiveChallenge);

                // Update the tile
                Microsoft.ElvaRen.Tentacles2.Win8.PluginBootstrapper.Dispatcher.BeginInvoke(UpdateData);
            });
        }
        /// <summary>
        /// A required count of -1 yields an empty string; otherwise for example 500 needed and 320
        /// ripped gives "180 eyes to go", and the number goes negative once the score passes the
        /// target.
        /// </summary>
        static string NeededEyes
        {
            get
            {
                if (neededScore == -1)
                {
                    return "";
                }
                return (neededScore - score) + " eyes to go";
            }
        }

        static void UpdateData()
        {
            UpdateLiveTile();
        }

        /// <summary>
        /// A null challenge leaves the earlier name and progress in place, so the tile keeps
        /// showing the last challenge.
        /// </summary>
        static void SetData(BaseChallenge challenge)
        {
            if (challenge != null)
            {
                currentChallenge = challenge.challengeName.Text;
                progress = challenge.GetProgressString();
            }
        }

        public static void UpdateLiveTile()
        {
            // The normal back shows tier and eyes on two lines; the wide back puts them on one
            // line and adds challenge and progress lines only when a challenge name is set.
            string backData = tier + Environment.NewLine + NeededEyes;

            string wideBackData = tier + " " + NeededEyes;
            if (!string.IsNullOrWhiteSpace(currentChallenge))
            {
                wideBackData += Environment.NewLine + currentChallenge + Environment.NewLine + progress;
            }

            var flipTile = new FlipTileData
            {
                Title = "Tentacles: ETM",
                BackTitle = "Tentacles: ETM",
                BackContent = backData,
                WideBackContent = wideBackData
            };

            mainTile.Update(flipTile);
        }
    }
}
