/*
 * Assigns localizedString to the UILocalizedLabel held in the localizedLabel object variable when
 * both are set. It is marked Obsolete; the _v2 action takes a game object instead.
 */
using System;
using HutongGames.PlayMaker;
using ElvaRen.Framework.Localization;

namespace ElvaRen.Tentacles2Touch.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    [Obsolete]
    public class SetLocalizedLabelTextAction : FsmStateAction
    {
        protected internal SetLocalizedLabelTextAction(System.UIntPtr dummy) : base(dummy) { }
        /// <summary>
        /// Set the localized label text from playmaker
        /// </summary>
        
        public FsmObject localizedLabel;
        public LocalizedString localizedString;


        public override void OnEnter()
        {
            // The as cast yields null for any object that is not a UILocalizedLabel, so such
            // values are ignored.
            UILocalizedLabel myLabel = localizedLabel.Value as UILocalizedLabel;
            if (myLabel != null && localizedString != null)
            {
                myLabel.LocalizedString = localizedString;
            }
        }
    }
}
