/*
 * Tutorial description that holds one localized message and, when shown, sends it through the
 * message system as a ShowBasic message. Its serialization hooks pass straight through to that
 * message.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages.Tentacles2Touch.TutorialInfoMessages;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class BasicTutorialInfo : TutorialInfo, IUnitySerializable
    {
        #region Members

        /// <summary>
        /// The message to send up with <see cref="ShowBasic"/> message.
        /// </summary>
        [SerializeField]
        protected LocalizedString message;

        #endregion

        #region Serialization

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_Serialize"/> 
        /// </summary>
        public override void Unity_Serialize()
        {
            // Serialize and deserialize both create an empty LocalizedString when none is set, so
            // the message is never null when it is written or read.
            if (message == null)
            {
                message = new LocalizedString ();
            }

            message.Unity_Serialize();
        }

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_Deserialize"/> 
        /// </summary>
        public override void Unity_Deserialize()
        {
            if (message == null)
            {
                message = new LocalizedString();
            }

            message.Unity_Deserialize();
        }

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_RemapPPtrs"/> 
        /// </summary>
        public override void Unity_RemapPPtrs()
        {
            // Remapping creates nothing: a null message has no references to replace.
            if (message != null)
            {
                message.Unity_RemapPPtrs();
            }
        }

        #endregion

        #region Class Methods

        public override void Show()
        {
            // The message is sent as it stands, and ShowBasic carries it to whatever handles that
            // message.
            MessageSystem.Send(new ShowBasic(message));
        }

        #endregion
    }
}
