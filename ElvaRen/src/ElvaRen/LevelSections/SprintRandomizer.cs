/*
 * Builds a sprint, an ordered set of level sections, from a debug sprint, from the sections
 * already placed in the scene, or by solving a constraint problem over a section library. Random
 * picks are weighted by per-section probabilities kept in a static dictionary that persists across
 * calls. CreateSprint first prunes the library, then raises each pruned entry's weight back toward
 * its base value, and after a solution is found it cuts the weight of every chosen section.
 * ResetProbabilities clears that memory, so every weight restarts from its base value. Multipliers
 * come from SprintRandomizerSettings, loaded once when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace ElvaRen.LevelSections
{
    public class SprintRandomizer
    {
        /// <summary>
        /// Current weight per section, shared by all calls. The weighted enumerator reads it
        /// through a lambda, so every entry in the pruned library must already have a key before
        /// solving starts.
        /// </summary>
        static readonly IDictionary<LevelSectionDatabaseEntry, float> _currentProbablities = new Dictionary<LevelSectionDatabaseEntry, float>();
        /// <summary>
        /// Reused scratch list, rebuilt by UpdatePrunedLibrary on each CreateSprint call.
        /// </summary>
        static readonly List<LevelSectionDatabaseEntry> _prunedLibrary = new List<LevelSectionDatabaseEntry>();

        static readonly SprintRandomizerSettings settings = SprintRandomizerSettings.Load();

        public SprintRandomizer() { }

        public static SprintData CreateSprint(List<LevelSectionDatabaseEntry> library, SprintData lastSprint, int sprintDuration, LevelSectionDatabaseEntry startPitstop, LevelSectionDatabaseEntry endPitstop, System.Random random)
        {
            float start = Time.realtimeSinceStartup;

            // The variables are named "1" through "24": one added below and 23 from the loop,
            // giving 24 variables.
            int sectionCount = 25;
            var newSprint = SprintData.CreateFromPrevious(lastSprint);

            // Pruning must run before UpdateProbabilities, so weights are added or recovered only
            // for sections that are eligible this sprint.
            UpdatePrunedLibrary(library, newSprint);
            UpdateProbabilities(_prunedLibrary);

            var enumerator = new ElvaRen.Framework.CSPSolver.WeightedRandomEnumerator<LevelSectionDatabaseEntry>(_prunedLibrary, (entry) => { return _currentProbablities[entry]; }, random);
            var domain = new ElvaRen.Framework.CSPSolver.Domain<LevelSectionDatabaseEntry>(enumerator);

            var solver = new ElvaRen.Framework.CSPSolver.Solver();


            // In campaign mode the first variable may be pinned to the tier's signature section;
            // otherwise it draws freely like the others.
            if (ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign)
            {
                //SIGNATURE SECTION (Only in the first sprint, or when the tier changes - or the signature section will be added everytime)
                if (newSprint.sprintNumber == 1 || lastSprint.CurrentTierIndex != Tentacles2Touch.SprintTier.CurrentTier.TierIndex)
                {
                    if (Tentacles2Touch.SprintTier.CurrentTier.signatureSection != null)
                    {
                        // UpdatePrunedLibrary appends the signature section to the list that feeds
                        // the domain. This loop looks up its index there, and -1 is passed on if
                        // the section is not found.
                        int indexOfLockedSection = -1;
                        for (int i = 0; i < domain.Count; i++)
                        {
                            if (domain[i] == Tentacles2Touch.SprintTier.CurrentTier.signatureSection)
                            {
                                indexOfLockedSection = i;
                                break;
                            }
                        }

                        solver.AddVariable("1", domain, indexOfLockedSection);
                    }
                    else
                        solver.AddVariable("1", domain);
                }
                else
                    solver.AddVariable("1", domain);
            }
            else
                solver.AddVariable("1", domain);


            for (int i = 2; i < sectionCount; i++)
            {
                solver.AddVariable(i.ToString(CultureInfo.InvariantCulture), domain);
            }

            solver.AddConstraint(new ElvaRen.Framework.CSPSolver.UniqueConstraint());
            // Total gameplay duration must fall between sprintDuration and 1.5 times it, rounded;
            // for 60 that is 60 to 90. GetSprintDuration supplies each chosen value's duration.
            solver.AddConstraint(new ElvaRen.Framework.CSPSolver.SumConstraint(sprintDuration, Mathf.RoundToInt((sprintDuration * 1.5f)), GetSprintDuration));
            solver.AddConstraint(new SpatialOverlapConstraint(startPitstop, endPitstop));
            solver.AddConstraint(new CategoryBlacklistConstraint());

            ElvaRen.Framework.CSPSolver.Solution solution = null;
            try
            {
                solution = solver.FirstSolution();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            // On failure the sprint is returned with no entries added and weights unchanged. The
            // logs include the overlap counters and up to ten candidate solutions.
            if (solution == null)
            {
                Debug.LogError(string.Format("      <-----------------------> The solver could not find a valid solution - defaulting. Last Sprint: {0}\n Domain:{1}", lastSprint.ToString(), domain.ToString()));
                Debug.LogError(string.Format("Found and disallowed {0} spatial overlaps and {1} overlaps with end pitstop", SpatialOverlapConstraint.overlapsDetected, SpatialOverlapConstraint.overlapsDetectedWithEndPitstop));
                int i = 0;
                foreach (var solutionFromSolutions in solver.Solutions())
                {
                    ++i;
                    // i is incremented before this check, so at most the first ten enumerated
                    // solutions are logged.
                    if (i > 10)
                        break;
                    Debug.LogError(solutionFromSolutions.Values.ToCsvString());
                }
            }
            else
            {
                foreach (var id in solution.Values)
                {
                    var currentEntry = domain[id];

                    // With the default multiplier of 0.125, a weight of 0.8 becomes 0.1. The 0.001
                    // floor keeps a section that is chosen again and again from ever reaching zero
                    // weight.
                    _currentProbablities[currentEntry] = Mathf.Max(0.001f, _currentProbablities[currentEntry] * settings.SelectionChanceDecreaseOnSelection);

                    newSprint.AddEntry(currentEntry);
                }
            }

            return newSprint;
        }

        /// <summary>
        /// New entries start at their base probability. A weight below base is multiplied by the
        /// increase setting and capped at base. With the default of 2, a weight of 0.1 becomes 0.2,
        /// then 0.4, then 0.8, reaching a base of 0.8 after three calls in which the section stays
        /// in the pruned library.
        /// </summary>
        private static void UpdateProbabilities(List<LevelSectionDatabaseEntry> library)
        {
            for (int i = 0; i < library.Count; i++)
            {
                var entry = library[i];
                float currentProbability;
                if (_currentProbablities.TryGetValue(entry, out currentProbability) == false)
                {
                    _currentProbablities.Add(entry, entry.data.probability);
                    currentProbability = entry.data.probability;
                }

                if (currentProbability < entry.data.probability)
                {
                    _currentProbablities[entry] = Mathf.Min(entry.data.probability, currentProbability * settings.SelectionChanceIncreaseBeforeSelection);
                }
            }
        }

        public static void ResetProbabilities()
        {
            _currentProbablities.Clear();
        }

        private static void UpdatePrunedLibrary(List<LevelSectionDatabaseEntry> library, SprintData sprint)
        {
            // Cleared first because the list is static and would otherwise still hold the previous
            // sprint's entries.
            _prunedLibrary.Clear();
            for (int i = 0; i < library.Count; i++)
            {
                // An entry is kept only if its allowed tiers include this sprint's tier and its
                // sectionID was not among the previous sprint's sections.
                if (library[i].data.allowedTiers.Contains(sprint.CurrentTierIndex) == false)
                    continue;
                if (sprint.lastSprintSections.Contains(library[i].sectionID))
                    continue;

                _prunedLibrary.Add(library[i]);
            }

            if (Tentacles2Touch.SprintTier.CurrentTier.signatureSection != null)
                _prunedLibrary.Add(Tentacles2Touch.SprintTier.CurrentTier.signatureSection);
        }

        /// <summary>
        /// Duration callback for the SumConstraint: it maps the variable's domain index i to that
        /// section's gameplayDuration.
        /// </summary>
        static int GetSprintDuration(int i, ElvaRen.Framework.CSPSolver.Variable variable)
        {
            var entry = variable.GetDomainValue<LevelSectionDatabaseEntry>(i);
            return entry.data.gameplayDuration;
        }


        public static SprintData CreateSceneSectionsSprint(SprintData lastSprint)
        {
            // With no previous sprint a start sprint is created. Its entries are then replaced by
            // the loader's list of sections placed in the scene.
            var newSprint = (lastSprint == null) ? SprintData.CreateStartSprint() : SprintData.CreateFromPrevious(lastSprint);
            newSprint.entries = ElvaRen.Framework.MonoSingleton<LevelSectionsLoader>.Instance.originalSectionsInScene;
            return newSprint;
        }

        public static SprintData CreateDebugSprint(SprintData lastSprint)
        {
            return ElvaRen.Framework.MonoRSCSingleton<DebugManager, DebugManager.Creator>.Instance.DebugSprint;
        }

        public static SprintData CreateSceneSectionsORRandomLibrarySprint(SprintData lastSprint, int sprintDuration, LevelSectionDatabaseEntry startPitstop, LevelSectionDatabaseEntry endPitstop, System.Random random)
        {
            // Order of preference: the debug sprint when the debug menu is allowed and enabled,
            // then the scene's sections, and only when the scene provides none, a solved sprint
            // built from the active library entries.
            if (DebugManager.AllowDebugMenu == true && ElvaRen.Framework.MonoRSCSingleton<DebugManager, DebugManager.Creator>.Instance.UseDebugSprint == true)
            {
                return CreateDebugSprint(lastSprint);
            }
            else
            {
                var sprint = CreateSceneSectionsSprint(lastSprint);
                if (sprint.entries.Count == 0)
                    sprint = CreateSprint(ElvaRen.Framework.MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>.Instance.GetActiveSectionEntries(true), lastSprint, sprintDuration, startPitstop, endPitstop, random);
                return sprint;
            }
        }



        protected internal SprintRandomizer(System.UIntPtr dummy) { }

        /// <summary>
        /// Bridge entry points read arguments from consecutive 64-bit slots in args. Objects arrive
        /// as GC handles and ints are read from the start of their slot. Results are returned as GC
        /// handles, and void methods return -1.
        /// </summary>
        public static unsafe long InvokeCreateDebugSprint(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(SprintRandomizer.CreateDebugSprint((SprintData)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
        }

        public static unsafe long InvokeCreateSceneSectionsORRandomLibrarySprint(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(SprintRandomizer.CreateSceneSectionsORRandomLibrarySprint((SprintData)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), *(int*)(args + 1), (LevelSectionDatabaseEntry)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 2)), (LevelSectionDatabaseEntry)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 3)), (global::System.Random)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 4))));
        }

        public static unsafe long InvokeCreateSceneSectionsSprint(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(SprintRandomizer.CreateSceneSectionsSprint((SprintData)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
        }

        public static unsafe long InvokeGetSprintDuration(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(SprintRandomizer.GetSprintDuration(*(int*)args, (ElvaRen.Framework.CSPSolver.Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 1))));
        }

        public static unsafe long InvokeResetProbabilities(long instance, long* args)
        {
            SprintRandomizer.ResetProbabilities();
            return -1;
        }

    }
}
