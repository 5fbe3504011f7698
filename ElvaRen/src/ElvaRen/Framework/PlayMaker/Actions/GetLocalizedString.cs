/*
 * PlayMaker action that copies the current text of a LocalizedString into a string variable on
 * state entry and then finishes.
 */
using ElvaRen.Framework.Localization;
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class GetLocalizedString : FsmStateAction
    {

        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmString storeString;

        [RequiredField]
        public LocalizedString localizedString;
        
        public override void Reset()
        {
            storeString = null;
            localizedString = null;
        }
        
        public override void OnEnter()
        {
            // With no LocalizedString assigned, the variable keeps its previous value.
            if (localizedString != null)
            {
                storeString.Value = localizedString.Text;
            }
            Finish();
        }
    }
}
