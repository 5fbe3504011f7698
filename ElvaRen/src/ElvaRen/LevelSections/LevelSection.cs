/*
 * A Unity component for one level section that follows Lemmy's position on the main path to detect
 * entering the section, leaving it forward and coming back into it, and then updates the current
 * section, render settings and camera controller. Start runs a one-time Initialize, broadcasts
 * OnSectionLoaded, registers for BeforeLemmySpawned and reports the section to the
 * LevelSectionsLoader singleton. Update drives the enter, exit and backtrack transitions through
 * two private flags, which ResetSection and BeforeLemmySpawned clear. The difficulty groups
 * collected in Awake receive the difficulty level, spawn requests and eye counts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElvaRen.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Framework;
using UnityEngine.Serialization;
using Assets.Code.Tentacles2Touch.Core;

namespace ElvaRen.LevelSections
{
	public class LevelSection : MonoBehaviour, IPreBuildOptimizable
    {
        private static LevelSection _currentSection;
        public static LevelSection CurrentSection
        {
            get
            {
                return _currentSection;
            }
            // The setter reads the new section's databaseReference.sectionID, so CurrentSectionID
            // always follows the last section assigned.
            set
            {
                _currentSection = value;
                CurrentSectionID = _currentSection.databaseReference.sectionID;
            }
        }

        public static string CurrentSectionID { private set; get; }

        public LevelSectionDatabaseEntry databaseReference;
        public RenderAndEffectSettings renderSettings;
        public BaseCameraController defaultCamController;
        [SerializeField]
        protected BaseCameraController _backtrackCamController;
        
        [HideInInspector]
        public float spatialBlobRadius = 100f;
        [HideInInspector]
        public int spatialBlobSideBySides = 3;
		public PositionOnMainPath positionOnMainPath;
		public CameraNode startNode;
		public CameraNode endNode;

        [HideInInspector]
        public LevelSection nextSection;

		private bool _enterSectionDispatched = false;
		private bool _exitSectionForward = false;
        [HideInInspector]
        public List<EggAndHammerPickupPosition> eggAndHammerPositions = new List<EggAndHammerPickupPosition>();
		
		private DifficultyGroup[] _difficultyGroups;

        public int gameplayDuration
        {
            get
            {
                if (databaseReference == null)
                {
                    return 0;
                }
                return databaseReference.data.gameplayDuration;
            }
        }

        public float gameplayIntensity
        {
            get
            {
                if (databaseReference == null)
                {
                    return 0;
                }
                return databaseReference.data.gameplayIntensity;
            }
        }

        public bool isUnique
        {
            get
            {
                if (databaseReference == null)
                {
                    return false;
                }
                return databaseReference.data.isUnique;
            }
        }

        /// <summary>
        /// With no database entry this returns 100, so sections without an entry still get a
        /// probability value.
        /// </summary>
        public float probability {
            get
            {
                if (databaseReference == null)
                {
                    return 100;
                }
                return databaseReference.data.probability;
            }
        }

        public List<int> allowedTiers
        {
            get
            {
                // A new list is built on every call, so changes made to the returned default list
                // are not kept.
                if (databaseReference == null)
                {
                    return new List<int>() { 1, 2, 3, 4, 5};
                }
                return databaseReference.data.allowedTiers;
            }
        }

        public string savedBy;

        public string _lastTimeSaved;
        public DateTime lastTimeSaved
        {
            get
            {
                // The text is written with the current culture's DateTime format and read with it,
                // then with the invariant culture; unreadable text maps to DateTime.MinValue.
                if (string.IsNullOrEmpty(_lastTimeSaved))
                    return DateTime.MinValue;

                return LevelSectionEditorData.ParseSavedDate(_lastTimeSaved);
            }
            set
            {
                _lastTimeSaved = value.ToString();
            }
        }

        /// <summary>
        /// This reads databaseReference.editorData directly, so it needs an assigned database
        /// entry.
        /// </summary>
        public bool isInSyncWithDB
        {
            get
            {
                return lastTimeSaved == databaseReference.editorData.lastTimeSaved;
            }
        }

        [HideInInspector]
        public float difficulty = 0f;

        /// <summary>
        /// Groups are gathered once here, so DifficultyGroup children added later are left out of
        /// SetDifficulty, SpawnEnemy and GetEyeCount.
        /// </summary>
        void Awake()
        {
            _difficultyGroups = GetComponentsInChildren<DifficultyGroup>();
        }


		void Start()
		{
            Initialize();
			gameObject.BroadcastMessage("OnSectionLoaded", this, SendMessageOptions.DontRequireReceiver);
			MessageSystem.Register<BeforeLemmySpawned>(BeforeLemmySpawned,gameObject);
            ElvaRen.Framework.MonoSingleton<LevelSectionsLoader>.Instance.OnLevelSectionStart(this);
		}

        public void OnPreBuildOptimize()
        {
        }

        [HideInInspector]
        public bool IsInitialized;

        private void Initialize()
        {
            // The IsInitialized guard makes repeat calls do nothing, so the PositionOnMainPath
            // component below is added only once per instance.
            if (IsInitialized)
            {
                return;
            }
            IsInitialized = true;

            // When no entry is assigned, a runtime entry is created and named after the
            // GameObject, so the name check that follows passes.
            if (databaseReference == null)
            {
                databaseReference = ScriptableObject.CreateInstance<LevelSectionDatabaseEntry>();
                databaseReference.name = gameObject.name;
                databaseReference.sectionID = gameObject.name;
            }

            CheckGameobjectAndSectionEntryNames();

            // The field is replaced with a freshly added component, and Update measures the
            // section's start from it.
            positionOnMainPath = gameObject.AddComponent<PositionOnMainPath>();
            eggAndHammerPositions.Clear();
            eggAndHammerPositions.AddRange(GetComponentsInChildren<EggAndHammerPickupPosition>());
        }

        void Update()
		{

			// Worked case: the section starts at path position 200 and endNode.distanceFromFirst
			// is 50. Entry fires once Lemmy reaches 200, the forward exit at 250, and the
			// backtrack only when Lemmy drops below 240. The 10-unit gap stops Lemmy from
			// switching back and forth at the end.
			if (!_enterSectionDispatched
				//only trigger entering the section based on lemmys current position
				&& Lemmy.Instance.positionOnMainPath.pathPosition >= positionOnMainPath.pathPosition)
			{
				EnterSection();
			}
			else if (_enterSectionDispatched
				&& !_exitSectionForward
				//only trigger exit section when lemmys current position is beyond our end point.
				&& Lemmy.Instance.positionOnMainPath.pathPosition >= positionOnMainPath.pathPosition + endNode.distanceFromFirst)
			{
                ExitSectionForward();
			}
			else if(_exitSectionForward 
				&& Lemmy.Instance.positionOnMainPath.pathPosition < positionOnMainPath.pathPosition + endNode.distanceFromFirst - 10f)
            {
                BacktrackIntoSection();
            }

		}

        public void CheckGameobjectAndSectionEntryNames()
        {
            // When the two names differ, the entry name wins and the GameObject is renamed to
            // match it.
            if (name != databaseReference.name)
            {
                Debug.LogError(String.Format("The section GameObject name {0} and the SectionEntry name {1} does not correspond. Now setting the name if the section gameObject to the entry name, for stuff to work BUT THIS MUST BE FIXED!!", name, databaseReference.name));
                name = databaseReference.name;
            }
        }

		public void EnterSection()
		{
            // CurrentSection is set before the broadcasts, so OnSectionEnter receivers already see
            // this section as current.
            CurrentSection = this;
			_enterSectionDispatched = true;
			BroadcastMessage("OnSectionEnter", SendMessageOptions.DontRequireReceiver);
            MessageSystem.Send(new OnSectionEnter(this), null);
            if(renderSettings != null)
                RenderSettingsHandler.LerpToSettings(renderSettings, 1.5f);
			// A section without its own controller sends ChangeToDefaultCamController instead.
			if (defaultCamController != null)
				MessageSystem.Send(new SetCamController(defaultCamController, null), null);
			else
                MessageSystem.Send(new ChangeToDefaultCamController(), null);

		}

        void ExitSectionForward()
        {
            _exitSectionForward = true;
        }

        /// <summary>
        /// Clearing the entered flag lets Update fire EnterSection again when Lemmy next reaches
        /// this section's start.
        /// </summary>
        public void ExitSectionBack()
        {
            _enterSectionDispatched = false;
        }

        void BacktrackIntoSection()
        {
            // _exitSectionForward stays true after a backtrack, so this branch runs every frame
            // while Lemmy stays back here; this early return keeps those calls from doing
            // anything.
            if (CurrentSection == this)
                return;

            // Resetting the following section means that moving forward again re-triggers its
            // OnSectionEnter.
            if (nextSection != null)
            {
                nextSection.ExitSectionBack();
            }

            CurrentSection = this;
            // Camera choice goes from the backtrack controller, to the default controller, to
            // ChangeToDefaultCamController. Unlike EnterSection, no OnSectionEnter is sent and
            // render settings stay as they are.
            if (_backtrackCamController != null)
                MessageSystem.Send(new SetCamController(_backtrackCamController, null), null);
            else if (defaultCamController != null)
                MessageSystem.Send(new SetCamController(defaultCamController, null), null);
            else
                MessageSystem.Send(new ChangeToDefaultCamController(), null);
        }

        void OnDestroy()
        {
            // The loader instance is checked first, since it may already be gone while the scene
            // is being torn down.
            if(LevelSectionsLoader.Instance != null)
                LevelSectionsLoader.Instance.OnLevelSectionDestroy(this);
        }

        /// <summary>
        /// The section is activated and takes on the world position and rotation of alignFrom; with
        /// a null alignFrom it keeps its current pose.
        /// </summary>
        public void AlignFrom(Transform alignFrom, bool doReset)
        {
            gameObject.SetActive(true);
			if (alignFrom != null) 
			{
				transform.position = alignFrom.position;
				transform.rotation = alignFrom.rotation;
			}
            if (doReset)
            {
            	ResetSection ();
            }
        }

        public void AlignToZero()
        {
            transform.position = Vector3.zero;
            transform.rotation = Quaternion.identity;
            ResetSection();
        }

        private void ResetSection()
        {
            // The links from the start node to earlier nodes and from the end node to later nodes
            // are cut, so chaining the sections again starts from a clean state.
            startNode.previousNode = null;
            endNode.nextNode = null;
            BroadcastMessage("OnSectionReset", SendMessageOptions.DontRequireReceiver);

			// The flags are cleared so that enter and exit detection starts over for the
			// repositioned section.
			_enterSectionDispatched = false;
			_exitSectionForward = false;
        }

		void BeforeLemmySpawned (BeforeLemmySpawned message)
		{
			// The flags are cleared before Lemmy spawns, so the next Update judges entry only from
			// the new spawn position.
			_enterSectionDispatched = false;
			_exitSectionForward = false;
		}

		#region wave difficulty
		public void SetDifficulty(int difficulty, System.Random random)
		{
            this.difficulty = difficulty;
			// Each group, and the broadcast after the loop, gets its own Difficulty built from the
			// same random source and level.
			foreach(DifficultyGroup grp in _difficultyGroups)
			{
				grp.ApplyDifficulty(new Difficulty(random, difficulty));
			}
			BroadcastMessage("OnSetDifficulty", new Difficulty(random, difficulty), SendMessageOptions.DontRequireReceiver);
        }
        public bool SpawnEnemy()
		{
			// Groups are tried in child order, and the search stops at the first one whose Spawn
			// succeeds; with no groups, or none succeeding, the result is false.
			foreach(DifficultyGroup grp in _difficultyGroups)
			{
				if(grp.Spawn())
					return true;
			}
			return false;
		}

        public Matrix4x4 GetEndNodeTransformMatrix()
        {
            // The end node's local pose relative to its parent is used, and its scale is left out.
            return Matrix4x4.TRS(endNode.transform.localPosition, endNode.transform.localRotation, Vector3.one);
        }
		
		public Matrix4x4 GetSectionTransformMatrix()
		{
            // The section's world pose is used, and its scale is left out.
            return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
		}

		public int GetEyeCount()
		{
			int count = 0;
			// This adds up the eye count of every difficulty group gathered in Awake.
			foreach(DifficultyGroup grp in _difficultyGroups)
			{
				count += grp.GetEyeCount();
			}
			return count;
		}
		#endregion
    }
}
