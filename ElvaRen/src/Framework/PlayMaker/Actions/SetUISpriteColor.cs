/*
 * A PlayMaker action that, on entering its state, sets the color of the UISprite on a game object
 * and then finishes.
 */
using UnityEngine;

namespace Framework.PlayMaker.Actions
{
	using HutongGames.PlayMaker;

	[ActionCategory("NGUI")]
	public class SetUISpriteColor : FsmStateAction {
		protected internal SetUISpriteColor(System.UIntPtr dummy) : base(dummy) { }
		
		[RequiredField]
		public FsmColor color;		
        [CheckForComponent(typeof(UISprite))]
        [RequiredField]
		public FsmGameObject uiSprite;		
		
		public override void Reset()
		{
			color = null;		
			uiSprite = null;		
		}
         
          
         // Code that runs when entering the state.
         public override void OnEnter()
         {
            // A missing object or UISprite component only skips the color change. Finish still
            // runs below, so the action always completes.
            if(uiSprite.Value != null)
            {
              UISprite sprite = uiSprite.Value.GetComponent<UISprite>();
              if(sprite != null)
              {
                  sprite.color = color.Value;
                }
             }

             Finish();
         }
	}
}
