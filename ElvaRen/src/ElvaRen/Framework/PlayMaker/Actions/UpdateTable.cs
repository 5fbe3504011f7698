using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker.Actions {

	/// <summary>
	/// Updates the NGUI attached table.
	/// </summary>
	[ActionCategory("ElvaRen")]
	[System.Obsolete()]
	public class UpdateTable : FsmStateAction
	{
		/// <summary>
		/// The NGUI table.
		/// </summary>
		public UITable table;
	
		/// <summary>
		/// Update every frame ?
		/// </summary>
		public FsmBool everyFrame = false;
	
		/// <summary>
		/// Reset / Initialisation
		/// </summary>
		public override void Reset()
		{
			table = null;
		}

        /// <summary>
        /// Called every frame if UpdateTable::Every Frame is true.
        /// </summary>
		public override void OnUpdate()
		{
			if (everyFrame.Value)
			{
				// Reposition is called directly here rather than through the repositionNow flag.
				table.Reposition();
			}
		}

        /// <summary>
        /// Called when the state is entered.
        /// </summary>
		public override void OnEnter()
		{
			// When everyFrame is false, the table lays out once immediately and the action ends.
			// Otherwise OnUpdate repositions it every frame.
			if (!everyFrame.Value)
			{
				table.Reposition();
				Finish();
			}
		}
	}
}
