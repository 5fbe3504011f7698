/*
 * Shows one power's upgrade progress and lock state when enabled, and switches to the unlocked
 * look when a PowerUnlocked message for the same power arrives. OnEnable walks each level of the
 * power's upgrade tree. At each level it toggles paired active and inactive objects for the left
 * and right upgrades based on vault ownership, and it shows the price of the first level where
 * neither side is owned. Awake registers the message handler.
 */
using System;
using ElvaRen.Framework;
using PowerUnlocked = ElvaRen.Messages.Tentacles2Touch.PowerMessages.PowerUnlocked;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class PowerButtonController : MonoBehaviour
	{
		protected internal PowerButtonController(System.UIntPtr dummy) : base(dummy) { }
		/// <summary>
		/// Holds the four objects toggled for one tree level; array index i must match tree level
		/// i.
		/// </summary>
		[Serializable]
		public class PowerLevel
		{
			public PowerLevel() { }
			protected internal PowerLevel(System.UIntPtr dummy) { }
			public GameObject LeftInactive;
			public GameObject LeftActive;
			public GameObject RightInactive;
			public GameObject RightActive;
		}

		[SerializeField] protected GameObject _button; 
		[SerializeField] protected GameObject _locked;
		[SerializeField] protected UILabel _unlockValue;

		[SerializeField] protected UILocalizedLabel _nextLevelHeading;
		[SerializeField] protected UILabel _nextLevelValue;
		[SerializeField] protected UISprite _nextLevelCoin;

		[SerializeField] protected PowerLevel[] _powerLevels;
		[SerializeField] protected ItemTypePowerResource _powerResource; 

		private void Awake()
		{
			MessageSystem.Register<PowerUnlocked>(PowerUnlocked, this.gameObject);
		}

		private void OnEnable()
		{
			UpgradeTree tree = ItemLibrary.Instance.upgradeTrees[_powerResource.PowerKey];

			bool nextLevelSet = false;
			// _powerLevels needs at least tree.ItemLevels entries for this indexing.
			for (int i = 0; i < tree.ItemLevels; i++)
			{
				ItemTypeUpgradePair leftUpgrade = tree.GetItem(i, true);
				ItemTypeUpgradePair rightUpgrade = tree.GetItem(i, false);

				//Update the states

				bool leftActive = IdentityHandler.Vault.Has(leftUpgrade.Key);
				bool rightActive = IdentityHandler.Vault.Has(rightUpgrade.Key);

				_powerLevels[i].LeftActive.SetActive(leftActive);
				_powerLevels[i].LeftInactive.SetActive(!leftActive);			

				_powerLevels[i].RightActive.SetActive(rightActive);
				_powerLevels[i].RightInactive.SetActive(!rightActive);

				// For example, if level 0 has left owned and level 1 has neither side owned, level
				// 1's price is shown and later levels are skipped.
				if (!leftActive && !rightActive && !nextLevelSet)
				{
					_nextLevelValue.text = tree.GetItem(i, false).Price.ToString();
					nextLevelSet = true;
				}
			}

			// If every level has at least one side owned, the heading, value and coin are hidden.
			_nextLevelHeading.gameObject.SetActive(nextLevelSet);
			_nextLevelValue.gameObject.SetActive(nextLevelSet);
			_nextLevelCoin.gameObject.SetActive(nextLevelSet);

			_unlockValue.text = _powerResource.RequiresEyes.ToString();

			bool unlocked = _powerResource.IsUnlocked();
			_button.SetActive(unlocked);
			_locked.SetActive(!unlocked);
		}

		/// <summary>
		/// Only the button and lock are switched here; the level display refreshes on the next
		/// enable.
		/// </summary>
		private void PowerUnlocked(PowerUnlocked message)
		{
			if (message.Power.Key == _powerResource.Key)
			{
				_button.SetActive(true);
				_locked.SetActive(false);
			}
		}
	}
}
