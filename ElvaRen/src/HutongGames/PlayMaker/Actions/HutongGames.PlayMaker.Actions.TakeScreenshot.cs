/*
 * A PlayMaker state action that, on entering its state, saves a PNG screenshot into the user's
 * MyPictures folder under the name held in filename. With autoNumber on, it appends a counter
 * until the name is unused. Reset gives a fresh empty filename and turns numbering off. The static
 * Dispatch methods turn a GC handle back into the instance and call OnEnter or Reset.
 */
using System;
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	// Action: TakeScreenshot
	[ActionCategory(ActionCategory.Application)]
	[Tooltip("Saves a Screenshot to the users MyPictures folder. TIP: Can be useful for automated testing and debugging.")]
	public class TakeScreenshot : FsmStateAction
	{
		// Fields
		private int screenshotCount;
		/// <summary>
		/// Only the base name: the folder and the ".png" extension are added in OnEnter.
		/// </summary>
		[RequiredField]
		public FsmString filename;
		public bool autoNumber;
		
		public TakeScreenshot()
		{
		}
		
		// METHOD: public override void Reset()
		public override void Reset()
		{
			TakeScreenshot _this = this;
			// Reset swaps in a new FsmString object rather than clearing the old one.
			FsmString filename = new FsmString();
			_this.filename = filename;
			filename.Value = string.Empty;
			autoNumber = false;
		}
		
		// METHOD: public override void OnEnter()
		public override void OnEnter()
		{
			// On an empty name nothing is saved and Finish is not called, so the state stays
			// active.
			if (!String.IsNullOrEmpty(filename.Value))
			{
				string utils = $"{Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)}/";
				string fileName = $"{utils}{filename.Value}.png";
				if (autoNumber)
				{
					// screenshotCount is never reset, so numbering carries across entries: with
					// shot.png present and the count at 2, the next name tried is shot3.png.
					while (File.Exists(fileName))
					{
						screenshotCount++;
						fileName = $"{utils}{filename.Value}{screenshotCount}.png";
					}
				}
				Application.CaptureScreenshot(fileName);
				base.Finish();
			}
		}
		
		// TakeScreenshot(UIntPtr dummy)
		protected internal TakeScreenshot(UIntPtr dummy) : base(dummy)
		{
		}
		
		// Static functions
		public static unsafe long DispatchOnEnter(long instance, long* args)
		{
			((TakeScreenshot)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
				.OnEnter();
			// The forwarded methods return nothing, so the dispatcher always answers -1.
			return -1L;
		}

		public static unsafe long DispatchReset(long instance, long* args)
		{
			((TakeScreenshot)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
				.Reset();
			return -1;
		}
	}
}
