/*
 * Shows a basic tutorial hint with LocalizedString text, and hides it again with a message that
 * has no fields.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;

namespace ElvaRen.Messages.Tentacles2Touch
{
    namespace TutorialInfoMessages
    {
		public struct ShowBasic : Message
        {
            public readonly LocalizedString Text;
            public ShowBasic(LocalizedString text)
            {
                Text = text;
            }
        }
        public struct HideBasic : Message
        {
        }
    }
}
