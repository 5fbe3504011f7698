using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace ElvaRen.LevelSections
{
	/// <summary>
	/// Each level section may require some additional meta data only needed by the editor.
	/// </summary>
	[Serializable]
	public class LevelSectionEditorData : IUnitySerializable
	{
		/// <summary>
		/// Holder of N design passes taken on the section (first draft, second pass, etc.)
		/// </summary>
		public List<LevelSectionDesignPass> passes = new List<LevelSectionDesignPass>{ new LevelSectionDesignPass(DesignPassType.FirstDraft) };
		
		/// <summary>
		/// Who last saved this asset.
		/// </summary>
		public string savedBy;

		/// <summary>
		/// Reads a saved date: with the current culture, as the setters write it, then with the
		/// invariant culture; unreadable text maps to DateTime.MinValue.
		/// </summary>
		internal static DateTime ParseSavedDate(string text)
		{
			DateTime parsed;
			if (DateTime.TryParse(text, out parsed) || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
			{
				return parsed;
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// Date of last save operation on this asset.
		/// </summary>
		public DateTime lastTimeSaved
		{
			get
			{
				// Null or empty text means no save time was recorded, and it maps to
				// DateTime.MinValue.
				if (string.IsNullOrEmpty(_lastTimeSaved))
				{
					return DateTime.MinValue;
				}
				else
				{
					return ParseSavedDate(_lastTimeSaved);
				}
			}
			set
			{
				// The default DateTime.ToString() keeps whole seconds only, so 12:30:45.900 reads
				// back as 12:30:45.
				_lastTimeSaved = value.ToString();
			}
		}
		public string _lastTimeSaved;

		#region IUnitySerializable impl 
		public virtual void Unity_Serialize ()
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(savedBy);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(_lastTimeSaved);
			if (passes == null)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(passes.Count);
				for (int i = 0; i < passes.Count; i++)
				{
					LevelSectionDesignPass designPass = passes[i];
					// A null entry is written as a default pass so the count stays valid. The list
					// keeps the null.
					if (designPass == null)
					{
						designPass = new LevelSectionDesignPass();
					}
					designPass.Unity_Serialize();
				}
			}
		}
		
	
		public virtual void Unity_Deserialize ()
		{
			savedBy = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
			_lastTimeSaved = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
			{
				int length = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
				// This replaces the default one-entry list. A stored count of 0 leaves no passes
				// at all.
				passes = new System.Collections.Generic.List<ElvaRen.LevelSections.LevelSectionDesignPass>(length);
				for (int i = 0; i < length; i++) 
				{
					LevelSectionDesignPass temp = new LevelSectionDesignPass();
					temp.Unity_Deserialize();
					passes.Add(temp);
				}
			}
		}

	
		public virtual void Unity_RemapPPtrs ()
		{
			if (passes != null)
			{
				for (int i = 0; i < passes.Count; i++)
				{
					if (passes[i] != null)
					{
						passes[i].Unity_RemapPPtrs();
					}
				}
			}
		}

		#endregion


	}
}
