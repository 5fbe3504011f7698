using UnityEngine;
using System.Collections.Generic;

namespace ElvaRen.Tentacles2Touch{
	/// <summary>
	/// Registers each attachment point in a static table by its ID so other code can find it.
	/// </summary>
	public class LemmyAttachmentNob : MonoBehaviour
	{	
		protected internal LemmyAttachmentNob(System.UIntPtr dummy) : base(dummy) { }
		//This is how we can reference these if we're taking him over:
		public static Dictionary<string,LemmyAttachmentNob> nobs;
		public string attachmentNobID = string.Empty;
		
		void Awake(){
			// nobs is never created here, so it must be assigned before any nob wakes; a duplicate
			// ID makes Add throw.
			nobs.Add (attachmentNobID, this);
		}
		
		void OnDestroy(){
			nobs.Remove (attachmentNobID);
		}
	}
}
