/*
 * A PlayMaker action that repositions a UIFastTable. OnEnter finds the table and keeps it in a
 * field. Without everyFrame it calls Reposition once and finishes. With everyFrame the action
 * stays active, and OnUpdate repositions the table each frame, using FastReposition when
 * fastUpdate is set.
 */
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker
{
	using HutongGames.PlayMaker;

	[ActionCategory("ElvaRen")]
	public class UpdateFastTable : FsmStateAction {
		
		[CheckForComponent(typeof(UIFastTable))]
		[RequiredField]
		public FsmGameObject uiTableComponent;
	    private UIFastTable table;

		public FsmBool fastUpdate;
		public FsmBool everyFrame = false;
						
		public override void Reset(){
			uiTableComponent = null;		
			table = null;		
			everyFrame = null;		
			fastUpdate = null;		
		}
         
        public override void OnUpdate(){
			if(everyFrame.Value)
			{
				if(fastUpdate.Value)
				{
					table.FastReposition();
				}
				else
				{
					table.Reposition();
				}
			}
		}
		
		// Code that runs when entering the state.
		public override void OnEnter()
		{
			table = uiTableComponent.Value.GetComponent<UIFastTable>();
			// A missing component converts to false, so the action ends before OnUpdate can use
			// the field.
			if(!table)
			{
				Finish();
				return;
			}
			if(!everyFrame.Value)
			{
				table.Reposition();
				Finish();
			}
		}
	}
}
