using System;
using UnityEngine;

namespace ElvaRen.LevelSections
{
	/// <summary>
	/// A level section design pass holds any extra editorial voice information.  
	/// </summary>
	[Serializable]
	public class LevelSectionDesignPass : IUnitySerializable
	{
		/// <summary>
		/// Defines what kind of pass this is
		/// </summary>
		public DesignPassType pass;

		/// <summary>
		/// If present, indicates when the pass was taken, otherwise DateTime.MinValue
		/// </summary>
		public DateTime dateSigned 
		{
			get
			{
				// Empty text maps to DateTime.MinValue. Otherwise the text is parsed with the
				// current culture, as written by the setter, then with the invariant culture;
				// unreadable text maps to DateTime.MinValue.
				if (string.IsNullOrEmpty(_dateSigned))
				{
					return DateTime.MinValue;
				}
				else
				{
					return LevelSectionEditorData.ParseSavedDate(_dateSigned);
				}
			}
			set
			{
				_dateSigned = value.ToString();
			}
		}
		public string _dateSigned;

		/// <summary>
		/// If present, indicates who checked out this pass, or null
		/// </summary>
		public string signee;

		/// <summary>
		/// If present indicates if correction need to happen in the next pass(es)
		/// </summary>
		public string comment;

		/// <summary>
		/// True if this pass has been taken
		/// </summary>
		public bool isDone
		{
			get
			{
				// Done depends on the signee alone. A pass signed with an empty or null name
				// records a date but stays not done.
				return !string.IsNullOrEmpty(signee);
			}
		}

		public LevelSectionDesignPass()
		{
		}

		public LevelSectionDesignPass(DesignPassType pass)
		{
			this.pass = pass;
		}

		/// <summary>
		/// Sign off the design pass and record time and date
		/// </summary>
		public void Sign(string signee, string comment)
		{
			this.signee = signee;
			this.comment = comment;
			// Local time is stored as text through the dateSigned setter, so sub-second precision
			// is dropped.
			this.dateSigned = DateTime.Now;
		}

		/// <summary>
		/// Retrieve a human readable string
		/// </summary>
		public override string ToString()
		{
			string readable = null;
			// This shows the raw stored text, so no date parsing happens and unparsable text
			// cannot throw here.
			if (!string.IsNullOrEmpty(_dateSigned))
			{
				readable = string.Format("{0} {1}\n{2}\n{3}",
				                         pass.ToString(),
				                         _dateSigned,
				                         signee,
				                         comment);
			}
			else
			{
				readable = string.Format("{0}\n{1}\n{2}",
				                         pass.ToString(),
				                         signee,
				                         comment);			
			}
			
			return readable;
		}

		#region IUnitySerializable impl 
		public virtual void Unity_Serialize ()
		{
			// The pass type is stored as its int value. The field order here must match
			// Unity_Deserialize.
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)pass);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(_dateSigned);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(signee);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(comment);
		}
		
	
		public virtual void Unity_Deserialize ()
		{
			pass = (ElvaRen.LevelSections.DesignPassType)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
			_dateSigned = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
			signee = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
			comment = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		}

	
		public virtual void Unity_RemapPPtrs ()
		{
		}

		#endregion
	}

	
}
