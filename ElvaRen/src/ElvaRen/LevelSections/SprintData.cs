using System;
using System.Collections.Generic;
using ElvaRen.LevelSections;
using ElvaRen.Tentacles2Touch;
using static Core;
using UnityEngine;


namespace ElvaRen.LevelSections
{
	[System.Serializable]
	public partial class SprintData
	{
		public int GameplayStartDuration
		{
			get { return _gameplayStartDuration; }
			private set { _gameplayStartDuration = value; }
		}
		
		public Transform origin;
		public int sprintNumber;
		
		[SerializeField]
		protected int _gameplayStartDuration; //this is the start difficulty not the currently start duration which is epending on the progression
		public int totalDuration;
		
		
		//these are already used logically here.
		public Guid SprintID { get; private set; }
		public int CurrentTierIndex{ get; set; }
		
		
		//problem with this over the prior: can't resume directly to sprint. Would have to restart sprint when retrying.
		//i.e reasonable to recreate a sprint. 
		public List<string> entries = new List<string>();
		public List<string> lastSprintSections = new List<string>();
		
		public SprintData()
		{
			//in the search we might start with a base state such as tier 2 and 200 difficulty
			//for now just start default.
			SprintID = Guid.NewGuid();
		}
		
		/// <summary>
		/// Difficulty reached at the end of the sprint, the start plus the summed section
		/// durations.
		/// </summary>
		public int EndPitstopDifficulty
		{
			get{return GameplayStartDuration+totalDuration;} 
		}
		
		public int EndPitstopNumber
		{
			get{return sprintNumber+1;} 
		}
		
		
		
		public static SprintData CreateStartSprint()
		{
			SprintData sprintData = new SprintData();
			
			if(ConfigurationOverride.KioskMode)
			{
				sprintData.GameplayStartDuration = 125;
			}
			else
			{
				sprintData.GameplayStartDuration = SprintTier.CurrentTier.StartDifficulty;
			}
			
			return sprintData;
		}

		public static SprintData CreateFromPrevious(SprintData lastSprint)
		{
			SprintTier nextTier = SprintTier.CurrentTier;
			
			SprintData sprintData = new SprintData();
			
			//CRITICIAL: Check if we see the player for the first time in a runstart.
			//Because we want to adjust for that.
			
			if(SessionHandler.GameSession.NewTierReached)
			{
				if(ConfigurationOverride.KioskMode)
				{
					sprintData.GameplayStartDuration = 125 +SprintTier.CurrentTier.PerSprintAddedDifficulty;
				}
				else
				{
					sprintData.GameplayStartDuration = nextTier.StartDifficulty + nextTier.PerSprintAddedDifficulty;
				}
			}
			else
			{
				
				// Carries on from the last sprint's end difficulty; for example 200 start, 150
				// total and 25 added per sprint gives 375 before clamping.
				sprintData.GameplayStartDuration = lastSprint.GameplayStartDuration + lastSprint.totalDuration + nextTier.PerSprintAddedDifficulty;
			}
			
			//This is the only clamping we do for gameplaystart, the other layml clamping is done elsewhere
			sprintData.GameplayStartDuration = Mathf.Clamp(sprintData.GameplayStartDuration,
			                                               nextTier.StartDifficulty + nextTier.PerSprintAddedDifficulty, 
			                                               nextTier.MaxDifficulty + nextTier.PerDeathAddedDifficulty );
			
			sprintData.sprintNumber = lastSprint.sprintNumber + 1;

			
			// Shares the same list object as the previous sprint's entries, so later changes to
			// either list show in both.
			sprintData.lastSprintSections = lastSprint.entries;
			
			sprintData.CurrentTierIndex = SprintTier.CurrentTier.TierIndex;
			return sprintData;
		}
		
		/// <summary>
		/// Output format is read back by ParseString: line 0 holds label and value pairs, line 1
		/// holds the entries joined by " , ".
		/// </summary>
		public override string ToString()
		{
			string retString = "sprintNumber " + sprintNumber +
					" GameplayStartDuration " + GameplayStartDuration +
					" totalDuration " + totalDuration +
					" currentTier " + CurrentTierIndex +
					"\n";
			for(int i=0;i<entries.Count;i++)
			{
				retString += entries[i] + " , ";
			}
			
			return retString; 
		}
		
		public void ParseString(string str)
		{
			
			// Expects at least two lines; fewer throws on the index.
			string[] lines = str.Split('\n');
			
			string entriesLine = lines[1];
			string[] entriArr = entriesLine.Split(new string[]{" , "},StringSplitOptions.RemoveEmptyEntries);
			
			entries = new List<string>(entriArr);
			// Values sit at odd indices because each follows its label word.
			string[] sprintNumberedStartDifficultyTotalDifficulty = lines[0].Split(' ');
			
			sprintNumber = int.Parse(sprintNumberedStartDifficultyTotalDifficulty[1]);
			GameplayStartDuration = int.Parse(sprintNumberedStartDifficultyTotalDifficulty[3]);
			totalDuration = int.Parse(sprintNumberedStartDifficultyTotalDifficulty[5]);
			CurrentTierIndex = int.Parse(sprintNumberedStartDifficultyTotalDifficulty[7]);
		}
		
		public void AddEntry(LevelSectionDatabaseEntry levelSectionDatabaseEntry)
		{
																	   
			// Skips a section that is already listed so its duration is not counted twice.
			if(entries.Contains(levelSectionDatabaseEntry.sectionID))
				return;
			
			entries.Add(levelSectionDatabaseEntry.sectionID);
			totalDuration += levelSectionDatabaseEntry.data.gameplayDuration;
		}
	}
}
