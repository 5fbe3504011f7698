using HutongGames.PlayMaker;
using UnityEngine;


namespace ElvaRen.Framework.PlayMaker.Actions {

	/// <summary>
	/// Updates the NGUI attached table.
	/// </summary>
	[ActionCategory("ElvaRen")]
	public class UpdateTable_v2 : FsmStateAction
	{
		/// <summary>
		/// The gameobject containing the NGUI table.
		/// </summary>
		[RequiredField]
		[CheckForComponent(typeof(UITable))]
		public HutongGames.PlayMaker.FsmGameObject uiTableComponent;

		/// <summary>
		/// This is resolved from uiTableComponent on each state entry, not assigned in the
		/// inspector.
		/// </summary>
		UITable table;

        /// <summary>
        /// Repeat every frame.
        /// </summary>
		public FsmBool everyFrame = false;
	
		/// <summary>
		/// Reset / Initialisation
		/// </summary>
		public override void Reset()
		{
			uiTableComponent = null;
			table = null;
		}

        /// <summary>
        /// Called every frame if UpdateTable_v2::Every Frame is true.
        /// </summary>
		public override void OnUpdate()
		{
			if (everyFrame.Value)
			{
				table.repositionNow = true;
			}
		}

        /// <summary>
        /// Called when the state is entered.
        /// </summary>
		public override void OnEnter()
		{
			table = uiTableComponent.Value.GetComponent<UITable>();
			
			// A missing UITable finishes the action at once, so OnUpdate never runs without a
			// table.
			if (!table)
			{
				Finish();
				return;
			}
			
			// When everyFrame is false, a single reposition request is made and the action ends.
			// Otherwise it stays active and sets the flag each frame.
			if (!everyFrame.Value)
			{				
				// The flag defers the layout to the table's own update instead of calling
				// Reposition here.
				table.repositionNow = true;
				Finish();
			}
		}
	}
}
