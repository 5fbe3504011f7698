/*
 * On entering its state, this PlayMaker action applies one gear item through the vanity handler
 * and stores the handler's return value in a variable, then finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ElvaRen.Tentacles2Touch;

namespace ElvaRen.Framework.PlayMaker
{
    [ActionCategory("ElvaRen")]
    public class PreviewVanityItemAction : FsmStateAction
    {
        [RequiredField]
        public FsmObject Item;
        [UIHint(UIHint.Variable)]
        public FsmObject storeCurrentItem;

        public override void Reset()
        {
            Item = null;
            storeCurrentItem = null;
        }

        public override void OnEnter()
        {
            ItemTypeGear curItem = Item.Value as ItemTypeGear;
			// Objects that are not ItemTypeGear, or null, are skipped, leaving storeCurrentItem
			// untouched; the action still finishes.
			if (curItem != null)
			{
                storeCurrentItem.Value = LemmyVanityItemsHandler.Instance.ApplyItem(curItem);
			}
			base.Finish();
        }
    }
}
