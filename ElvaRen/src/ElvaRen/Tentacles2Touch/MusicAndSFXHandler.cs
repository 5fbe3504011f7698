/*
 * Drives the music and the creature-count audio layers. Each frame, Update advances a re-enable
 * timer and then UpdateCreatureCountEvents compares BaseEnemy.ActiveCreatureCount with two
 * thresholds, posting an on or off Fabric event only when a layer's state flips. Pit stop
 * messages, registered in Start, switch the layers off and pause that comparison, and leaving a
 * pit stop restarts it after a delay. Separately, PickRandomTrack plays a random track allowed at
 * the current sprint tier, and that track's finish callback picks the next one.
 */
using System.Collections.Generic;
using ElvaRen.Messages.Tentacles2Touch;
using UnityEngine;
using ElvaRen.Framework;
using Random = UnityEngine.Random;

namespace ElvaRen.Tentacles2Touch
{
	public class MusicAndSFXHandler : MonoBehaviour 
	{
		protected internal MusicAndSFXHandler(System.UIntPtr dummy) : base(dummy) { }
		private void Start()
		{
			MessageSystem.Register<LevelMessages.StartPitStopApproach>(OnStartPitstopApproach, gameObject);
			MessageSystem.Register<LevelMessages.ExitPitStop>(OnExitPitstop, gameObject);
			MessageSystem.Register<LevelMessages.ExitFirstPitStop>(OnExitFirstPitstop, gameObject);
		}
		
		private void OnStartPitstopApproach(LevelMessages.StartPitStopApproach message)
		{
			_creatureCountMessagesEnabled = false; // stop sending the messages, so that the pit stop music loop is smooth
			
			// make sure we don't awkwardly jump from 2 to 0 levels of intensity
			if(_mediumCreatureCountActive)
			{
				_mediumCreaturesCountOff.PostEvent();
				_mediumCreatureCountActive = false;
			}
			if(_highCreatureCountActive)
			{
				_highCreatureCountOff.PostEvent();
				_highCreatureCountActive = false;
			}
		}

		private void OnExitPitstop(LevelMessages.ExitPitStop message)
		{
			_reactivateCreatureCountMessagesTime = 0f;
		}


		private void OnExitFirstPitstop(LevelMessages.ExitFirstPitStop message)
		{
			_reactivateCreatureCountMessagesTime = 0f;
		}

		private void OnLemmySpawn()
		{
			PickRandomTrack();
		}
		
		/// <summary>
		/// A value of -1 means no countdown is running. ExitPitStop or ExitFirstPitStop set it to
		/// 0, and Update adds frame time until it reaches _reactivateCreatureCountMessagesDuration,
		/// for example 2 seconds, then returns it to -1.
		/// </summary>
		float _reactivateCreatureCountMessagesTime = -1f;
		[SerializeField]
		protected float _reactivateCreatureCountMessagesDuration = 2f;
		
		[SerializeField]
		protected FabricAudioEventTrigger _mediumCreatureCountOn;
		[SerializeField]
		protected FabricAudioEventTrigger _mediumCreaturesCountOff;
		
		/// <summary>
		/// Thresholds are compared with &gt;=. With both left at 5, a count of 5 turns both layers
		/// on at once and a count of 4 turns both off.
		/// </summary>
		[SerializeField]
		protected int _mediumCreatureCount = 5;
		bool _mediumCreatureCountActive;
		
		[SerializeField]
		protected FabricAudioEventTrigger _highCreatureCountOn;
		[SerializeField]
		protected FabricAudioEventTrigger _highCreatureCountOff;
		
		[SerializeField]
		protected int _highCreatureCount = 5;
		bool _highCreatureCountActive;

		[SerializeField]
		public MusicEntry[] _musicEntries;
		
		/// <summary>
		/// The track whose finish callback currently holds MusicDone; null until the first pick.
		/// </summary>
		MusicEntry _currentTrack;
		
		public Fabric.SequenceComponent MusicSequenceComponent;
		
		List<MusicEntry> _availableTracks = new List<MusicEntry>();
		
		private void Update()
		{
			//if we are waiting, count up the timer
			if (_reactivateCreatureCountMessagesTime != -1f)
			{
				_reactivateCreatureCountMessagesTime += Time.deltaTime;
				if (_reactivateCreatureCountMessagesTime >= _reactivateCreatureCountMessagesDuration){
					_reactivateCreatureCountMessagesTime = -1f;
					_creatureCountMessagesEnabled = true;
				}
			}
			UpdateCreatureCountEvents();
		}
		
		/// <summary>
		/// Keeps the entries whose AvailableFromTier is at or below the current tier. At tier 2,
		/// entries from tiers 0, 2 and 3 leave only the first two.
		/// </summary>
		private void UpdateAvailableTracks()
		{
			_availableTracks.Clear();
			for(int i = 0; i < _musicEntries.Length; i++)
			{
				if(_musicEntries[i].AvailableFromTier <= SprintTier.CurrentTier.TierNumber)
					_availableTracks.Add(_musicEntries[i]);
			}
		}
		
		/// <summary>
		/// Removes MusicDone from the previous track's finish callback so an old track cannot
		/// trigger another pick, then plays the new track with MusicDone on its finish.
		/// </summary>
		private void SetActiveTrack(MusicEntry trackEntry)
		{
			if(_currentTrack != null)
				_currentTrack.AudioComponent._onFinishPlaying -= MusicDone;
			
			_currentTrack = trackEntry;
			_currentTrack.AudioComponent._onFinishPlaying += MusicDone;
			_currentTrack.AudioComponent.Play(_currentTrack.AudioComponent.CreateInstance(gameObject));
		}
		
		private void MusicDone(double time)
		{
			PickRandomTrack();
		}
		
		private void PickRandomTrack()
		{
			UpdateAvailableTracks();
			// Random.Range with int bounds excludes the upper bound, so every index it returns is
			// valid. The list needs at least one entry available at the current tier.
			SetActiveTrack( _availableTracks[Random.Range(0, _availableTracks.Count)]);
		}
		
		/// <summary>
		/// Does nothing while disabled, so no layer changes during a pit stop or before the first
		/// pit-stop exit's delay has passed.
		/// </summary>
		private void UpdateCreatureCountEvents()
		{
			if( !_creatureCountMessagesEnabled )
				return;
			
			if( BaseEnemy.ActiveCreatureCount >= _mediumCreatureCount )
			{
				if( !_mediumCreatureCountActive )
				{
					_mediumCreatureCountOn.PostEvent();
					_mediumCreatureCountActive = true;
				}
			}
			else if(_mediumCreatureCountActive)
			{
				_mediumCreaturesCountOff.PostEvent();
				_mediumCreatureCountActive = false;
			}
			
			if( BaseEnemy.ActiveCreatureCount >= _highCreatureCount)
				{
				if( !_highCreatureCountActive )
				{
					_highCreatureCountOn.PostEvent();
					_highCreatureCountActive = true;
				}
			}
			else if(_highCreatureCountActive)
			{
				_highCreatureCountOff.PostEvent();
				_highCreatureCountActive = false;
			}
				

		}

			/// <summary>
			/// Starts false, so creature-count events stay silent until a pit-stop exit's countdown
			/// completes.
			/// </summary>
			bool _creatureCountMessagesEnabled;

	
	}
}
