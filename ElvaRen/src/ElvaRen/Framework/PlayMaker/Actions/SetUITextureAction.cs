/*
 * A PlayMaker state action that, on entering its state, puts a texture on the UITexture component
 * of a chosen game object and then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
	[ActionCategory("GameGUI")]
	public class SetUITextureAction : FsmStateAction
	{
        [RequiredField]
        [CheckForComponent(typeof(UITexture))]
        public FsmGameObject uiTexture;
        
        [RequiredField]
        public FsmTexture texture;
       
        public override void Reset()
		{
	        texture = null;		
            uiTexture = null;    
		}
         
        // Code that runs when entering the state.
        public override void OnEnter()
        {
            UITexture tex = uiTexture.Value.GetComponent<UITexture>();
            tex.mainTexture = texture.Value;
            // Finishing inside OnEnter completes the action in the same frame.
            Finish();
        }
	}
}
