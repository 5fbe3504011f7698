using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker.Actions {
	/// <summary>
	/// Updates the attached NGUI grid.
	/// </summary>
	[ActionCategory("ElvaRen")]
	public class UpdateGrid : HutongGames.PlayMaker.FsmStateAction
	{
		/// <summary>
		/// The gameobject containing the grid.
		/// </summary>
		[RequiredField]
		[CheckForComponent(typeof(UIGrid))]
		public HutongGames.PlayMaker.FsmGameObject component;

		/// <summary>
		/// The NGUI grid.
		/// </summary>
		UIGrid grid;
	
		/// <summary>
		/// Update every frame ?
		/// </summary>
		public HutongGames.PlayMaker.FsmBool everyFrame = false;
	
		/// <summary>
		/// Reset / Initialisation
		/// </summary>
		public override void Reset()
		{
			component = null;
			grid = null;
		}

        /// <summary>
        /// Called every frame if UpdateGrid::everyFrame is true.
        /// </summary>
		public override void OnUpdate()
		{
			if (everyFrame.Value)
			{
				grid.repositionNow = true;
			}
		}

        /// <summary>
        /// Called when the state is entered.
        /// </summary>
		public override void OnEnter()
		{
			// The grid is looked up again on every state entry, so a changed component value takes
			// effect the next time the state runs.
			grid = component.Value.GetComponent<UIGrid>();
			
			// A missing UIGrid finishes the action at once, so OnUpdate never runs without a grid.
			if (!grid)
			{
				Finish();
				return;
			}
			
			// When everyFrame is false, one reposition is requested and the action ends. Otherwise
			// the action stays active and OnUpdate requests a reposition each frame.
			if (!everyFrame.Value)
			{				
				grid.repositionNow = true;
				Finish();
			}
		}
	}
}
