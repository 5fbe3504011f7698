/*
 * Describes one level section: its ID, a work scene path and an optimized scene path, and its
 * layout data and editor data. The instance overlap check compares two sections placed by the
 * given matrices. The static overload chains a run of sections end to end, checks every pair and
 * logs the results. Serialization writes the three strings and then hands off to data and
 * editorData, creating either one first if it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;

namespace ElvaRen.LevelSections
{
    [Hidden]
    [Serializable]
	public class LevelSectionDatabaseEntry : ScriptableObject, IUnitySerializable
	{
        public string sectionID = string.Empty;
        public string workScenePath;
        public string optimizedScenePath;

        public LevelSectionData data = new LevelSectionData();
        public LevelSectionEditorData editorData = new LevelSectionEditorData();

        public override string ToString()
        {
            return sectionID;
        }

        /// <summary>
        /// Prefers the optimized scene: with optimizedScenePath null or empty and workScenePath
        /// "A.unity", it returns "A.unity"; once an optimized path is set, that path is returned
        /// instead.
        /// </summary>
        public string GetBuildScenePath()
        {
            return string.IsNullOrEmpty(optimizedScenePath) ? workScenePath : optimizedScenePath;
        }

        /// <returns>-1 if no overlap, or the first overlapping blob in this section.</returns>
        public int CheckSpatialOverlap(LevelSectionDatabaseEntry otherEntry, Matrix4x4 thisEntryMatrix, Matrix4x4 otherEntryMatrix)
        {
            // The superBlob test is a coarse gate; when it finds no overlap the method returns -1
            // without testing any single blob. Only this section's blobs are iterated, while the
            // other section's blob list is passed whole.
            if (this.data.superBlob.CheckOverlap(otherEntry.data.superBlob, thisEntryMatrix, otherEntryMatrix))
            {
                for (int i = 0; i < this.data.blobs.Count; i++)
                {
                    if (this.data.blobs[i].CheckOverlap(otherEntry.data.blobs, thisEntryMatrix, otherEntryMatrix) != -1)
                    {
                        // The result is an index into this section's blob list, not the index of
                        // the blob it overlapped in otherEntry.
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <param name="sections">List of only active LevelSectionDatabaseEntry</param>
        public static bool CheckSpatialOverlap(List<LevelSectionDatabaseEntry> sections)
        {
            Matrix4x4 startMatrix = Matrix4x4.identity;
            List<Matrix4x4> matrixes = new List<Matrix4x4>();

            // Each section is placed at the product of the end-node matrices of all sections
            // before it. For three sections the list becomes I, E0, E0*E1, E0*E1*E2; the loops
            // below never use the final matrix.
            for (int i = 0; i < sections.Count; i++)
            { 
                matrixes.Add(startMatrix);
                startMatrix *= sections[i].data.EndNodeTransformMatrix;
            }
            matrixes.Add(startMatrix);

            string overlapList = string.Empty;
            string matrixList = string.Empty;
            bool ok = true;
            

            for (int i = 0; i < sections.Count; i++)
            {
                matrixList += sections[i].name + "  " + matrixes[i].MultiplyPoint3x4(sections[i].data.superBlob.position) + "\n" + matrixes[i] + "\n------------------------------\n";

                // Tests each unordered pair once, n*(n-1)/2 tests in all, and does not stop at the
                // first hit, so the log lists every overlapping pair.
                for (int j = i+1; j < sections.Count; j++)
                {
                    if (sections[i].CheckSpatialOverlap(sections[j], matrixes[i], matrixes[j]) != -1)
                    {
                        overlapList += sections[i].name + " >-< " + sections[j].name + "\n";
                        ok = false;
                    }
                }
            }

            // ok is false when an overlap exists, so the method returns true for overlap and false
            // for none.
            if (ok == false)
            {
                Debug.Log("*************     OVERLAP FOUND          \n" + matrixList + "\n****************************************\n" + overlapList);
                return true;
            }
            else
            {
                Debug.Log("****************              NO OVERLAP FOUND          \n" + matrixList + "\n****************************");
                return false;
            }
        }


        public override void Unity_Serialize()
        {
            SerializedStateWriter.Instance.WriteString(sectionID);
            SerializedStateWriter.Instance.WriteString(workScenePath);
            SerializedStateWriter.Instance.WriteString(optimizedScenePath);

            // Replacing a null data object gives every record a data block and an editorData block
            // after the three strings, which Unity_Deserialize reads unconditionally.
            if (data == null) data = new LevelSectionData();

            data.Unity_Serialize();

            if (editorData == null) editorData = new LevelSectionEditorData();

            editorData.Unity_Serialize();
        }
        public override void Unity_Deserialize()
        {
            this.sectionID = SerializedStateReader.Instance.ReadString() as string;
            this.workScenePath = SerializedStateReader.Instance.ReadString() as string;
            this.optimizedScenePath = SerializedStateReader.Instance.ReadString() as string;

            if (data == null) data = new LevelSectionData();

            data.Unity_Deserialize();

            if (editorData == null) editorData = new LevelSectionEditorData();

            editorData.Unity_Deserialize();
        }
        public override void Unity_RemapPPtrs()
        {
            if (data != null) data.Unity_RemapPPtrs();
            if (editorData != null) editorData.Unity_RemapPPtrs();
        }

    }
}
