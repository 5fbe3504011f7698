/*
 * Loads a sprint's sections, lines them up end to end between an optional start and end pitstop,
 * gives each a rising difficulty, spawns enemies, pickups and tombstones, and copies their camera
 * nodes into one new main camera path. State lives in static fields set by LoadAndSetupSections,
 * because the loader reports back later through SectionsLoaded. SectionsLoaded fires the load
 * callback and then FinalizeSprintSetup, which runs once per load and then fires the setup
 * callback. Sections are aligned before the path is built, so the node copies take their aligned
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;

namespace ElvaRen.LevelSections {
    public class LevelSectionSequencer {
        public delegate void SectionsSetupDone();

        /// <summary>
        /// Fired at most once, since it is cleared right after being invoked.
        /// </summary>
        static SectionsSetupDone sectionsSetupDone = null;
        static System.Action sectionLoadingDone = null;
        static Transform m_origin = null;
        static LevelSection m_currentPitstop = null;
        static LevelSection m_endPitstop = null;
        /// <summary>
        /// Only the loaded sections, without either pitstop.
        /// </summary>
        static List<LevelSection> m_suspendedSections = null;
        /// <summary>
        /// Reset on each load so that FinalizeSprintSetup, which is public, does its work only once
        /// per load.
        /// </summary>
        static bool m_finalizeWasCalled = false;
        static SprintData currentSprintData = null;
        static System.Random m_random;

        public static List<LevelSection> LevelSections {
            get { return m_suspendedSections; }
        }

        /// <summary>
        /// Every static field is assigned before loading starts because SectionsLoaded and
        /// FinalizeSprintSetup read them.
        /// </summary>
        public static void LoadAndSetupSections(LevelSection currentPitstop, LevelSection endPitstop, Transform origin, SprintData sprintData, 
                                                System.Action sectionsLoadedCallback, SectionsSetupDone sectionsSetupDoneCallback, System.Random random){
            m_origin = origin;
            m_currentPitstop = currentPitstop;
            m_endPitstop = endPitstop;
            m_finalizeWasCalled = false;
            m_random = random;
            currentSprintData = sprintData;
            sectionsSetupDone = sectionsSetupDoneCallback;
            sectionLoadingDone = sectionsLoadedCallback;
            LevelSectionsLoader.Instance.LoadCollectionOfSectionsIntoScene(sprintData.entries, SectionsLoaded);
            MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SectionMessages.SprintDataLoaded(sprintData));
        }

        static void SectionsLoaded(List<LevelSection> sections)
        {
            // Null entries are only logged and stay in the list.
            m_suspendedSections = sections;
            for (int i = 0; i < m_suspendedSections.Count; i++)
			{
                if (m_suspendedSections[i] == null) {
                    Debug.LogError("SectionsLoaded: Section was null ");
                }
			}
            
            if (sectionLoadingDone != null) {
                sectionLoadingDone();
                sectionLoadingDone = null;
            }
            // Passes the Random stored at load time, not a new one.
            FinalizeSprintSetup(m_random);
        }

        public static void FinalizeSprintSetup(System.Random random) {
            if (m_finalizeWasCalled) return;
            m_finalizeWasCalled = true;
            // The order is start pitstop, loaded sections, end pitstop; with both pitstops and
            // three loaded sections this gives five entries.
            List<LevelSection> fullSections = new List<LevelSection>();
            if (m_currentPitstop != null)
                fullSections.Add(m_currentPitstop);
            fullSections.AddRange(m_suspendedSections);
            if (m_endPitstop != null)
                fullSections.Add(m_endPitstop);
            SetupSectionsAndPath(fullSections, m_origin, currentSprintData.GameplayStartDuration, random);
            if (sectionsSetupDone != null) {
                sectionsSetupDone();
                sectionsSetupDone = null;
            }
        }

        /// <summary>
        /// Alignment must come first, since the path copies node positions from the aligned
        /// sections.
        /// </summary>
        public static void SetupSectionsAndPath(List<LevelSection> sections, Transform origin, int gameplayStartDuration, System.Random random) {
            LineupSections(sections, origin, gameplayStartDuration, random);
            StringTogetherNewMainPath(sections);
        }
        
        static void LineupSections(List<LevelSection> sections, Transform origin, int gameplayStartDuration, System.Random random) {
            LevelSectionsLoader.Instance.SetActiveSectionsInScene(sections);

            // Lining Up the sections.
            sections[0].AlignFrom(origin, true);
            // Each section is aligned to the end node of the one before it, so the order of the
            // list is the order along the track.
            for (int i = 0; i < sections.Count - 1; i++)
            {
                sections[i].nextSection = sections[i + 1]; // link these two..
                sections[i + 1].AlignFrom(sections[i].endNode.transform, true);
            }
            sections[sections.Count - 1].nextSection = null; // Just to make sure
        
            // Setting difficulty on the sections
            int currentCalculatedDifficulty = gameplayStartDuration;
            SprintTier currentTier = SprintTier.CurrentTier;
            for (int i = 0; i < sections.Count; i++)
            {
                sections[i].SetDifficulty(currentCalculatedDifficulty, random);
				if (MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign)
				{
			        currentCalculatedDifficulty += (int)(sections[i].gameplayDuration * currentTier.PerSectionDifficultyModifier);
				}
				else
				{
					// In battle mode, difficulty should increase with eye count from section, not distance
					int eyeCount =  sections[i].GetEyeCount();
					// For example, 3 eyes at 2 per eye add 6.
					currentCalculatedDifficulty += eyeCount*(currentTier.PerEyeAddedDifficulty);
				}
			}
		
			// Spawn all the sections' enemies 
			if (Core.IsLowMemPhone)
			{
				// Low memory phone - only init the first two sections to save memory..
				if (sections.Count > 0) 
				{
					// SpawnEnemy returns true while it still spawns something.
					while (sections[0].SpawnEnemy()) {}
				}
				if (sections.Count > 1) 
				{
					while (sections[1].SpawnEnemy()) {}
				}
			}
			else
			{
				for (int i = 0; i < sections.Count; i++)
				{
					while (sections[i].SpawnEnemy()) {} // Spawns until it spawns nothing more
				}			
			}

            // The sum of all increments, including the one added after the last section.
            currentSprintData.totalDuration = currentCalculatedDifficulty - gameplayStartDuration;

			// Spawn PickUps
			MonoSingleton<EggsAndHammers>.Instance.RandomizePickupsInSections(sections);
            
            // Place Tombstones
            MonoRSCSingleton<TombstoneHandler, TombstoneHandler.Creator>.Instance.PlaceTombstones(sections);
		}


        static void StringTogetherNewMainPath(List<LevelSection> sections)
        {
            // Holds the node copies and becomes the path object.
            GameObject go = new GameObject();
            CurveNode previousNode = null;
            List<CurveNode> mainPathNodes = new List<CurveNode>();
            for (int i = 0; i < sections.Count; i++)
            {

                CurveNode currentNode = sections[i].startNode;
                // The last node of each section's chain, which has no nextNode, is not copied.
                while(currentNode != null && currentNode.nextNode != null)
                {
                    CurveNode node = (CurveNode)GameObject.Instantiate(currentNode,currentNode.transform.position,currentNode.transform.rotation);
                    mainPathNodes.Add(node);
                    node.transform.parent = go.transform;
                    currentNode = currentNode.nextNode;
                    if(previousNode != null)
                    {
                        // Links the previous copy to this one, so the copies chain across section
                        // boundaries.
                        previousNode.nextNode = node;
                    }
                    previousNode = node;
                }
            }
            for (int i = 0; i < mainPathNodes.Count; i++)
            {
                // Called only after all links are set.
                mainPathNodes[i].Init();
            }
			if (mainPathNodes.Count == 0)
			{
                string s = "No camera nodes present! Sections: ";
                Debug.LogException(new System.Exception(s + System.String.Join("", new List<string>(System.Linq.Enumerable.Select(sections, section => section.name + " ")).ToArray())));
				
			}
            CurveNodePath path = go.AddComponent<CurveNodePath>();
            go.name = "NewMainPath";
            OrganizeSceneHierachy.MoveToGameplayFolder(go.gameObject);
            // The path starts at the first copied node.
            path.Initialize(mainPathNodes[0]);
			
			CameraPathHandler.Instance.SetNewMainPath(path);
        }
    }
}
