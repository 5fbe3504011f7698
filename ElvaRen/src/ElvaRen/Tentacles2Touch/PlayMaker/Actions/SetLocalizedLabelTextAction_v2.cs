/*
 * Looks up the UILocalizedLabel component on the localizedLabel game object, assigns it
 * localizedString and finishes in the same frame. Unlike the object-based variant, it resolves the
 * component from a game object. It skips the assignment when the object, the component or the
 * string is missing.
 */
using HutongGames.PlayMaker;
using ElvaRen.Framework.Localization;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class SetLocalizedLabelTextAction_v2 : FsmStateAction
    {
        protected internal SetLocalizedLabelTextAction_v2(System.UIntPtr dummy) : base(dummy) { }
        /// <summary>
        /// Set the localized label text from playmaker
        /// </summary>
        [RequiredField]
        [CheckForComponent(typeof(UILocalizedLabel))]
        public FsmGameObject localizedLabel;

        [RequiredField]
        public LocalizedString localizedString;


        public override void OnEnter()
        {
            if(localizedLabel.Value != null)
            {
                UILocalizedLabel label = localizedLabel.Value.GetComponent<UILocalizedLabel>();

                // Both the component and the string must be present; otherwise the label keeps its
                // current string.
                if(label != null && localizedString != null)
                {
                    label.LocalizedString = localizedString;
                }
            }
            // Finish is outside the checks, so the state moves on even when nothing was assigned.
            Finish();
        }
    }
}
