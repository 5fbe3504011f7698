/*
 * On entering its state, this PlayMaker action has the vanity handler reapply its active items,
 * then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class ResetToActiveVanityItemsAction : FsmStateAction
    {
        public override void OnEnter()
        {
            ElvaRen.Tentacles2Touch.LemmyVanityItemsHandler.Instance.ApplyActiveItems();
			base.Finish();
        }
    }
}
