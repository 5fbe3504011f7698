/*
 * Declares the UI messages: a cracked egg with its reward, choice and info dialogs that carry
 * their own button callbacks, a change to the toast setting, and several data-less signals for
 * menus, the shop and revives. The dialog callbacks are stored as the delegates that were passed
 * in.
 */
using System;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

namespace ElvaRen.Messages.Tentacles2Touch
{
	namespace UIMessages
	{
		public struct EggCracked : Message
		{
			public readonly ItemTypeEgg Egg;
			/// <summary>
			/// The global:: prefix resolves BaseReward in the global namespace, so name lookup
			/// skips the imported namespaces.
			/// </summary>
			public readonly global::BaseReward Reward;

			public EggCracked(ItemTypeEgg egg, global::BaseReward reward)
			{
				Egg = egg;
				Reward = reward;
			}
		}

        public struct ShowChoiceDialouge : Message
        {
            public readonly LocalizedString Message;
            public readonly LocalizedString ChoiceA;
            public readonly LocalizedString ChoiceB;
            public readonly Action ChoiceACallback;
            public readonly Action ChoiceBCallback;
            /// <summary>
            /// ChoiceACallback goes with ChoiceA and ChoiceBCallback goes with ChoiceB, matching
            /// the order of the arguments.
            /// </summary>
            public ShowChoiceDialouge(LocalizedString message, LocalizedString choiceA, LocalizedString choiceB, Action callbackA, Action callbackB)
            {
                Message = message;
                ChoiceA = choiceA;
                ChoiceB = choiceB;
                ChoiceACallback = callbackA;
                ChoiceBCallback = callbackB;
            }
        }
        public struct ShowInfoDialouge : Message
        {
            public readonly LocalizedString Title;
            public readonly LocalizedString Message;
            public readonly LocalizedString ButtonText;
            public readonly bool IsFestive;
            public readonly Action Callback;
            /// <summary>
            /// The three-argument form leaves Title null and IsFestive false. The four-argument
            /// form sets IsFestive true, so passing a title is what makes a dialog festive.
            /// </summary>
            public ShowInfoDialouge(LocalizedString message,  LocalizedString buttonText, Action callback)
            {
                Message = message;
                ButtonText = buttonText;
                Callback = callback;
                IsFestive = false;
                Title = null;
            }
			public ShowInfoDialouge(LocalizedString title, LocalizedString message, LocalizedString buttonText, Action callback)
			{
                Message = message;
                ButtonText = buttonText;
                Callback = callback;
                Title = title;
                IsFestive = true;
			}
		}
	    /// <summary>
	    /// Enabled carries the new value of the setting rather than a toggle.
	    /// </summary>
	    public struct ToastNotificationsEnabledChanged : Message
	    {
	        public readonly bool Enabled;
            public ToastNotificationsEnabledChanged(bool enabled)
            {
                Enabled = enabled;
            }
        }

		public struct ForfeitRevive : Message
		{
		}
		public struct OnEnterPitstopMainMenu : Message
		{
		}
		public struct OnPitStopMenuFullyOpened : Message
		{
		}
		public struct OnShopShuffleDone : Message
		{
		}
		public struct OpenBuyGold : Message
		{
		}
		public struct ReviveDuringLimbo : Message
		{
		}
    }
}
