using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using ElvaRen.LevelSections;

namespace ElvaRen.LevelSections
{
	/// <summary>
	/// Data class holding all necessary information for a level section.
	/// We coupled gameplay-related and level road information in the same document.
	/// </summary>
	[Serializable]
	public class LevelSectionData : IUnitySerializable
	{
		#region Serialized Members

		/// <summary>
		/// Category of this section in regards to designers classification.
		/// </summary>
		public string sectionCategory;
		
		/// <summary>
		/// Estimated duration of gameplay in seconds
		/// </summary>
		public int gameplayDuration = 1;

		/// <summary>
		/// Actual amount of intensity brought by this section.
		/// This is an arbitrary, cumulative value associated to obstacles and objects.
		/// </summary>
		public float gameplayIntensity = 100;
		
		/// <summary>
		/// Probability to select this section versus other similar sections
		/// </summary>
		public float probability = 100;

		/// <summary>
		/// True if this particular section should appear only once in the database for a run.
		/// </summary>
		public bool isUnique;

		/// <summary>
		/// List of allowed tiers that can use this section.
		/// </summary>
		public List<int> allowedTiers = new List<int>{ 9, 10, 11, 12, 13, 14, 15 };

		/// <summary>
		/// Unique super blob for the entire road spline mesh
		/// </summary>
		public SpatialBlob superBlob;

		/// <summary>
		/// Array of rough blobs acting as collision detection during level construction
		/// </summary>
		public List <SpatialBlob> blobs = new List <SpatialBlob>();
		
		/// <summary>
		/// Serialized version of EndNodeMatrix
		/// </summary>
		public MatrixSerializer EndNodeMatricMatrixSerializer;

		/// <summary>
		/// List of start categories supported by this section
		/// </summary>
		public List<ConnectionCategory> startCategories;
		
		/// <summary>
		/// List of end categories supported by this section
		/// </summary>
		public List<ConnectionCategory> endCategories;
		
		/// <summary>
		/// List of start categories blacklisted by this section for secure linkage
		/// </summary>
		public List<ConnectionCategory> startBlacklist;
		
		/// <summary>
		/// List of end categories blacklisted by this section for secure linkage
		/// </summary>
		public List<ConnectionCategory> endBlacklist;

		#endregion
		
		/// <summary>
		/// Indicates if two level sections are compatible for linking.
		/// i.e. Section one's end objects are accepted on start of section two, and vice versa.
		/// </summary>
		public static bool CheckConnectionAllowed(LevelSectionDatabaseEntry firstSection, LevelSectionDatabaseEntry secondSection)
		{
			// Check first against blacklist
			for (int i = 0; i < firstSection.data.endBlacklist.Count; i++)
			{
				// Only blacklists are checked, so two sections with no category in common still
				// pass. The lists are read without null checks, so all four must exist on both
				// entries. Unity_Deserialize always creates them. A category the first section
				// refuses at its end rejects the link if the second section starts with it.
				if (secondSection.data.startCategories.Contains(firstSection.data.endBlacklist[i]))
				{
					return false;
				}
			}
			
			// Check second against blacklist
			for (int i = 0; i < secondSection.data.startBlacklist.Count; i++)
			{
				// This mirrors the check above: the second section's start blacklist is tested
				// against the first section's end categories.
				if (firstSection.data.endCategories.Contains(secondSection.data.startBlacklist[i]))
				{
					return false;
				}
			}
			
			// Empty blacklists on both sides always allow the link.
			return true;
		}

		
		
		
		#region Serialized version of matrix
		/// <summary>
		/// Get or set the matrix indicating world transform that should be applied to the start point of the road
		/// to update the end point of the road
		/// </summary>
		public Matrix4x4 EndNodeTransformMatrix
		{
			get 
			{
				// The decoded matrix is reused until the setter below clears isMatrixCached.
				if (isMatrixCached)
				{
					return cachedEndNodeMatrix;
				}
				else
				{
					cachedEndNodeMatrix = EndNodeMatricMatrixSerializer.ToMatrix4X4();
				    isMatrixCached = true;
					return cachedEndNodeMatrix;
				}
			}
			set 
			{
				// This writes through to the serializer, which must already exist. The next get
				// decodes it again rather than returning the assigned value.
				EndNodeMatricMatrixSerializer.FromMatrix4X4(value);
				isMatrixCached = false;
			}
		}
		
		Matrix4x4 cachedEndNodeMatrix;
		bool isMatrixCached;
		#endregion

		[Flags]
		public enum ConnectionType
		{
			StraightAndFlat,
			Chasm
		}

		#region IUnitySerializable impl 
		public virtual void Unity_Serialize ()
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(sectionCategory);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(gameplayDuration);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(gameplayIntensity);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(isUnique);
			// Align pads after the one-byte boolean. Unity_Deserialize reads the fields in exactly
			// this order, with the Align in the same place. Any field moved or added here needs
			// the same change there, or every later value is read from the wrong offset.
			UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(probability);
			// A null list is written as count 0. It comes back from Unity_Deserialize as an empty
			// list, not null. The same holds for every list below.
			if (allowedTiers == null)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(allowedTiers.Count);
				for (int i = 0; i < allowedTiers.Count; i++)
				{
					UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(allowedTiers[i]);
				}
			}
			// A null superBlob is replaced by a default one stored on the field, so serializing
			// can change this object.
			if (superBlob == null)
			{
				superBlob = new SpatialBlob();
			}
			superBlob.Unity_Serialize();
			if (blobs == null)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(blobs.Count);
				for (int i = 0; i < blobs.Count; i++)
				{
					SpatialBlob blob = blobs[i];
					// A null entry is written as a default blob so the count stays consistent with
					// what follows. The list itself keeps the null.
					if (blob == null)
					{
						blob = new SpatialBlob();
					}
					blob.Unity_Serialize();
				}
			}
			// Like superBlob, the default is assigned to the field.
			if (EndNodeMatricMatrixSerializer == null)
			{
				EndNodeMatricMatrixSerializer = new MatrixSerializer();
			}
			EndNodeMatricMatrixSerializer.Unity_Serialize();
			if (startCategories == null)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(startCategories.Count);
				for (int i = 0; i < startCategories.Count; i++)
				{
					// Categories are stored as their int value, so renumbering ConnectionCategory
					// members changes the meaning of saved data.
					UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)startCategories[i]);
				}
			}
			if (endCategories == null)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(endCategories.Count);
				for (int i = 0; i < endCategories.Count; i++)
				{
					UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)endCategories[i]);
				}
			}
			if (startBlacklist == null)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(startBlacklist.Count);
				for (int i = 0; i < startBlacklist.Count; i++)
				{
					UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)startBlacklist[i]);
				}
			}
			if (endBlacklist == null)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(endBlacklist.Count);
				for (int i = 0; i < endBlacklist.Count; i++)
				{
					UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)endBlacklist[i]);
				}
			}
		}
		
	
		public virtual void Unity_Deserialize ()
		{
			sectionCategory = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
			gameplayDuration = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
			gameplayIntensity = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
			isUnique = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
			// This must sit at the same place as the Align in Unity_Serialize.
			UnityEngine.Serialization.SerializedStateReader.Instance.Align();
			probability = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
			{
				int length = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
				// Lists are always rebuilt, replacing field initializers such as the default
				// allowedTiers. A stored count of 0 yields an empty list.
				allowedTiers = new System.Collections.Generic.List<System.Int32>(length);
				for (int i = 0; i < length; i++) 
				{
					allowedTiers.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32());
				}
			}
			// An existing superBlob instance is reused and overwritten in place.
			if (superBlob == null)
			{
				superBlob = new SpatialBlob();
			}
			superBlob.Unity_Deserialize();
			{
				int length = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
				blobs = new System.Collections.Generic.List<ElvaRen.LevelSections.SpatialBlob>(length);
				for (int i = 0; i < length; i++) 
				{
					SpatialBlob temp = new SpatialBlob();
					temp.Unity_Deserialize();
					blobs.Add(temp);
				}
			}
			if (EndNodeMatricMatrixSerializer == null)
			{
				EndNodeMatricMatrixSerializer = new MatrixSerializer();
			}
			EndNodeMatricMatrixSerializer.Unity_Deserialize();
			{
				int length = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
				startCategories = new System.Collections.Generic.List<ElvaRen.LevelSections.ConnectionCategory>(length);
				for (int i = 0; i < length; i++) 
				{
					// The int is cast without a range check, so a value with no matching member is
					// kept as it is.
					startCategories.Add((ElvaRen.LevelSections.ConnectionCategory)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32());
				}
			}
			{
				int length = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
				endCategories = new System.Collections.Generic.List<ElvaRen.LevelSections.ConnectionCategory>(length);
				for (int i = 0; i < length; i++) 
				{
					endCategories.Add((ElvaRen.LevelSections.ConnectionCategory)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32());
				}
			}
			{
				int length = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
				startBlacklist = new System.Collections.Generic.List<ElvaRen.LevelSections.ConnectionCategory>(length);
				for (int i = 0; i < length; i++) 
				{
					startBlacklist.Add((ElvaRen.LevelSections.ConnectionCategory)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32());
				}
			}
			{
				int length = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
				endBlacklist = new System.Collections.Generic.List<ElvaRen.LevelSections.ConnectionCategory>(length);
				for (int i = 0; i < length; i++) 
				{
					endBlacklist.Add((ElvaRen.LevelSections.ConnectionCategory)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32());
				}
			}
		}

	
		public virtual void Unity_RemapPPtrs ()
		{
			// Null fields and entries are skipped here, while serialization substitutes defaults
			// for them.
			if (superBlob != null)
			{
				superBlob.Unity_RemapPPtrs();
			}
			if (blobs != null)
			{
				for (int i = 0; i < blobs.Count; i++)
				{
					if (blobs[i] != null)
					{
						blobs[i].Unity_RemapPPtrs();
					}
				}
			}
			if (EndNodeMatricMatrixSerializer != null)
			{
				EndNodeMatricMatrixSerializer.Unity_RemapPPtrs();
			}
		}

		#endregion


	}



}
