/*
 * Keeps the singleton list of playable level sections and seven named special entries (pitstops
 * and tutorials), and hands out copies of them, by ID or with pitstops removed. Awake subscribes
 * to SyncDone, and once the "Miscellaneous" sync finishes, activeSections is pruned by the
 * disallowed-level names from TweakableData. Unity_Serialize, Unity_Deserialize and
 * Unity_RemapPPtrs handle the same fields in the same order: activeSections, the seven special
 * entries, then DesignPassesInBuild. allSections is left out of all three.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaRen.Messages;
using ElvaRen.Messages.DataSyncMessages;
using ElvaRen.Framework;

namespace ElvaRen.LevelSections
{
	public class LevelSectionDatabase : MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>, IUnitySerializable
	{
        public List<LevelSectionDatabaseEntry>	activeSections = new List<LevelSectionDatabaseEntry>();			// Database of level section prefab in order
        /// <summary>
        /// Excluded from Unity serialization and from Unity_Serialize, so neither restores it;
        /// GetSectionEntry and GetAllSectionEntries read from this list, not from activeSections.
        /// </summary>
        [NonSerialized]
        public List<LevelSectionDatabaseEntry>  allSections = new List<LevelSectionDatabaseEntry>();            // Database of level section prefab in order
        /// <summary>
        /// The custom serializer stores these as the enum's int values, so reordering
        /// DesignPassType members changes what saved data reads back as.
        /// </summary>
        public List<DesignPassType>             DesignPassesInBuild = new List<DesignPassType>();

        /// <summary>
        /// These seven references are written and read as a fixed sequence; adding one means adding
        /// it at the same position in Unity_Serialize, Unity_Deserialize and Unity_RemapPPtrs.
        /// </summary>
        public LevelSectionDatabaseEntry introPitstop;
        public LevelSectionDatabaseEntry startRunPitstop;
        public LevelSectionDatabaseEntry pitStopA;
	    public LevelSectionDatabaseEntry pitStopB;
        public LevelSectionDatabaseEntry tutorialMovement;
        public LevelSectionDatabaseEntry tutorialAttacking;
        public LevelSectionDatabaseEntry tutorialDodging;

        public struct Creator : SingletonCreator
        {
            public string ResourcePath  { get { return "Core/RSC_LevelSectionDatabase"; } }
        }

        protected override void Awake()
        {
            base.Awake(); 
            OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
            MessageSystem.Register<SyncDone>(OnOfferSyncDone, null);
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Reacts only to the syncer named "Miscellaneous", and only when a disallowed list exists;
        /// other syncs leave activeSections unchanged.
        /// </summary>
        private void OnOfferSyncDone(SyncDone signal)
        {
            if (signal.Syncer.name == "Miscellaneous" && TweakableData.Instance.DisallowedLevels != null)
            {
                // Matches on the Unity object name, not sectionID, and removes only from
                // activeSections, so GetSectionEntry can still find a disallowed section in
                // allSections.
                activeSections.RemoveAll( s => TweakableData.Instance.DisallowedLevels.Contains(s.name));
            }
        }


        /// <summary>
        /// Linear scan of allSections that returns the first entry whose sectionID equals the
        /// argument by ordinal comparison, or null when none matches or the list is empty.
        /// </summary>
        public LevelSectionDatabaseEntry GetSectionEntry(string sectionID)
        {
            for (int i = 0; i < allSections.Count; i++)
            {
                if (allSections[i].sectionID == sectionID)
                {
                    return allSections[i];
                }
            }

            return null;
        }


        public List<LevelSectionDatabaseEntry> GetAllSectionEntries(bool excludePitstops)
        {
            // Copies the list so callers can edit the result without changing the database; the
            // entries themselves are shared.
            List<LevelSectionDatabaseEntry> list = new List<LevelSectionDatabaseEntry>(allSections);

            if (excludePitstops)
            {
                // List.Remove drops only the first occurrence and does nothing if the entry is
                // absent; the three tutorial entries are kept.
                list.Remove(pitStopA);
                list.Remove(pitStopB);
                list.Remove(introPitstop);
                list.Remove(startRunPitstop);
            }

            return list;
        }

        public List<LevelSectionDatabaseEntry> GetActiveSectionEntries(bool excludePitstops)
        {
            List<LevelSectionDatabaseEntry> list = new List<LevelSectionDatabaseEntry>(activeSections);

            if (excludePitstops)
            {
                list.Remove(pitStopA);
                list.Remove(pitStopB);
                list.Remove(introPitstop);
                list.Remove(startRunPitstop);
            }

            return list;
        }


        /// <summary>
        /// The write order here defines the format: count and entries, the seven special entries,
        /// then count and int values. Unity_Deserialize must read in exactly this order.
        /// </summary>
        public override void Unity_Serialize()
        {
            SerializedStateWriter writer = SerializedStateWriter.Instance;

            // A null list is written as count 0, so it comes back as an empty list, not null.
            if (activeSections == null)
            {
                writer.WriteInt32(0);
            }
            else
            {
                writer.WriteInt32(activeSections.Count);
                for (int i = 0; i < activeSections.Count; i++)
                {
                    writer.WriteUnityEngineObject(activeSections[i]);
                }
            }

            // Written without a count, so Unity_Deserialize relies on exactly seven records in
            // this order.
            LevelSectionDatabaseEntry[] specialSections = { introPitstop, startRunPitstop, pitStopA, pitStopB, tutorialMovement, tutorialAttacking, tutorialDodging };
            foreach (LevelSectionDatabaseEntry entry in specialSections)
            {
                writer.WriteUnityEngineObject(entry);
            }

            if (DesignPassesInBuild == null)
            {
                writer.WriteInt32(0);
            }
            else
            {
                writer.WriteInt32(DesignPassesInBuild.Count);
                for (int i = 0; i < DesignPassesInBuild.Count; i++)
                {
                    writer.WriteInt32((int)DesignPassesInBuild[i]);
                }
            }
        }

        public override void Unity_Deserialize()
        {
            int count = SerializedStateReader.Instance.ReadInt32();
            activeSections = new List<LevelSectionDatabaseEntry>(count);
            for (int i = 0; i < count; i++)
            {
                // ReadEntry casts with as, so a record of another type becomes a null element
                // instead of throwing.
                activeSections.Add(ReadEntry());
            }

            introPitstop = ReadEntry();
            startRunPitstop = ReadEntry();
            pitStopA = ReadEntry();
            pitStopB = ReadEntry();
            tutorialMovement = ReadEntry();
            tutorialAttacking = ReadEntry();
            tutorialDodging = ReadEntry();

            count = SerializedStateReader.Instance.ReadInt32();
            DesignPassesInBuild = new List<DesignPassType>(count);
            for (int i = 0; i < count; i++)
            {
                DesignPassesInBuild.Add((DesignPassType)SerializedStateReader.Instance.ReadInt32());
            }
        }

        /// <summary>
        /// Only Unity object references need relinking; DesignPassesInBuild holds enum values and
        /// is skipped.
        /// </summary>
        public override void Unity_RemapPPtrs()
        {
            if (activeSections != null)
            {
                for (int i = 0; i < activeSections.Count; i++)
                {
                    activeSections[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(activeSections[i]) as LevelSectionDatabaseEntry;
                }
            }

            introPitstop = RemapEntry(introPitstop);
            startRunPitstop = RemapEntry(startRunPitstop);
            pitStopA = RemapEntry(pitStopA);
            pitStopB = RemapEntry(pitStopB);
            tutorialMovement = RemapEntry(tutorialMovement);
            tutorialAttacking = RemapEntry(tutorialAttacking);
            tutorialDodging = RemapEntry(tutorialDodging);
        }

        private static LevelSectionDatabaseEntry ReadEntry()
        {
            return SerializedStateReader.Instance.ReadUnityEngineObject() as LevelSectionDatabaseEntry;
        }

        private static LevelSectionDatabaseEntry RemapEntry(LevelSectionDatabaseEntry entry)
        {
            // ReferenceEquals bypasses Unity's overloaded equality, so only a truly null reference
            // is skipped; a destroyed object that is still referenced goes to the remapper.
            if (ReferenceEquals(entry, null))
            {
                return null;
            }

            return PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(entry) as LevelSectionDatabaseEntry;
        }
	}
}
