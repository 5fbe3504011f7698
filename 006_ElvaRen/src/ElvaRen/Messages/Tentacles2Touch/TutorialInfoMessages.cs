using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using Assets.Code.Tentacles2Touch.UI;

namespace ElvaRen.Messages.Tentacles2Touch
{
    public struct TutorialInfoMessages
    {
		/// <summary>
		/// Only plain text is carried, with no title, callback or duration.
		/// </summary>
		public struct ShowBasic : Message
        {
            public readonly LocalizedString Text;
            public ShowBasic(LocalizedString text)
            {
                Text = text;
            }
        }
    }
}
