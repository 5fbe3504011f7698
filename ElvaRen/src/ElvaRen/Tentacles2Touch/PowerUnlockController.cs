/*
 * Shows a power-unlock panel when an UnlockPower message arrives, reveals the sub-panel and cost
 * label for the requested power, and applies the unlock once that sub-panel reports open. Awake
 * registers the message handler and hooks the main panel's open-end event. OnUnlockPower stores
 * the message and opens the main panel; OnOpen runs when that opening finishes and picks the
 * sub-panel. LateUpdate then polls each frame while _isOpen is set, saving the unlock, announcing
 * it, granting three of the power and closing the panel.
 */
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Framework;
using System;

namespace ElvaRen.Tentacles2Touch
{
    public class PowerUnlockController : UnityEngine.MonoBehaviour
    {
        protected internal PowerUnlockController(System.UIntPtr dummy) : base(dummy) { }
        [UnityEngine.SerializeField]
        protected AnimatedPanel _unlockBomb = null;
        [UnityEngine.SerializeField]
        protected UILabel _bombCost = null;
        [UnityEngine.SerializeField]
        protected AnimatedPanel _unlockBezerk = null;
        [UnityEngine.SerializeField]
        protected UILabel _bezerkCost = null;
        [UnityEngine.SerializeField]
        protected AnimatedPanel _unlockShield = null;
        [UnityEngine.SerializeField]
        protected UILabel _shieldCost = null;
        [UnityEngine.SerializeField]
        protected AnimatedPanel _panel = null;

        /// <summary>
        /// Holds the latest message between OnUnlockPower and OnOpen; a second message arriving
        /// before OnOpen replaces it.
        /// </summary>
        private PowerMessages.UnlockPower _message;

        /// <summary>
        /// Set by OnOpen and cleared by LateUpdate once an unlock is applied, so polling only runs
        /// between those two points.
        /// </summary>
        private bool _isOpen = false;

        void Awake()
        {
            MessageSystem.Register<PowerMessages.UnlockPower>(this.OnUnlockPower, this.gameObject);
            this._panel.OpenEndEvent += this.OnOpen;
        }

        private void OnUnlockPower(PowerMessages.UnlockPower message)
        {
            // All three sub-panels are hidden first so only the one chosen in OnOpen shows.
            this._unlockBezerk.gameObject.SetActive(false);
            this._unlockBomb.gameObject.SetActive(false);
            this._unlockShield.gameObject.SetActive(false);
            this._message = message;
            this._panel.Open();
        }

        private void OnOpen()
        {
            // When not all panels are loaded, no sub-panel opens and _isOpen stays false, so
            // LateUpdate never applies the unlock for this message.
            if (!UIController.AllPanelsLoaded)
            {
                return;
            }
                
            // The power is compared against the three library resources; the cost label shows
            // RequiresEyes, so a value of 5 shows "5".
            if (this._message.Power == ItemLibrary.Instance.bombResource)
            {
                this._unlockBomb.Open();
                this._bombCost.text = this._message.Power.RequiresEyes.ToString();
            }
            else if (this._message.Power == ItemLibrary.Instance.bezerkResource)
            {
                this._unlockBezerk.Open();
                this._bezerkCost.text = this._message.Power.RequiresEyes.ToString();
            }
            else if (this._message.Power == ItemLibrary.Instance.shieldResource)
            {
                this._unlockShield.Open();
                this._shieldCost.text = this._message.Power.RequiresEyes.ToString();
            }
            else
            {
                // Any other power throws before _isOpen is set.
                throw new ArgumentException("Wrong PowerResource: " + this._message.Power.PowerKey);
            }

            this._isOpen = true;
        }

        void LateUpdate()
        {
            if (!this._isOpen)
            {
                return;
            }

            if (this._unlockBomb.IsOpen)
            {
                // Deactivating the sub-panel and clearing _isOpen stop this branch from firing
                // again on the next frame.
                this._unlockBomb.gameObject.SetActive(false);
                SessionHandler.Instance.SaveGame.BombsUnlocked = true;
                MessageSystem.Send(new PowerMessages.PowerUnlocked(ItemLibrary.Instance.bombResource));
                // Grants three of the newly unlocked power.
                IdentityHandler.Vault.Give(ItemLibrary.Instance.bombResource.Key, 3);
                this._isOpen = false;
                this._panel.Close();
            }

            if (this._unlockBezerk.IsOpen)
            {
                this._unlockBezerk.gameObject.SetActive(false);
                SessionHandler.Instance.SaveGame.BezerkUnlocked = true;
                MessageSystem.Send(new PowerMessages.PowerUnlocked(ItemLibrary.Instance.bezerkResource));
                IdentityHandler.Vault.Give(ItemLibrary.Instance.bezerkResource.Key, 3);
                this._isOpen = false;
                this._panel.Close();
            }

            if (this._unlockShield.IsOpen)
            {
                this._unlockShield.gameObject.SetActive(false);
                SessionHandler.Instance.SaveGame.ShieldUnlocked = true;
                MessageSystem.Send(new PowerMessages.PowerUnlocked(ItemLibrary.Instance.shieldResource));
                IdentityHandler.Vault.Give(ItemLibrary.Instance.shieldResource.Key, 3);
                this._isOpen = false;
                this._panel.Close();
            }
        }
    }
}
