/*
 * Drives a shop button that spends coins to heal one heart. Each frame, Update reads the current
 * health and looks up the heal price in a tier table. It then switches the button's collider and
 * colour on or off and updates the price label. OnClick charges that cached price, heals a heart
 * and records the heal in the save game. When coins are short, it asks for the gold purchase
 * screen instead.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;

 public class RestoreHealth : MonoBehaviour {
    UIButton button;
    public UILabel priceLabel;
    UICachedPanel parentPanel;

    public HighlightUIElement Highlight;

    /// <summary>
    /// Starts at int.MinValue so the first priced frame always differs from it and writes the
    /// label.
    /// </summary>
    int currentPrice = int.MinValue;

    void Start() {
        parentPanel = UICachedPanel.FindParentCachedPanel(transform);
    }

    protected void Update() {

        if(button == null) {
            button = gameObject.GetComponent<UIButton>();
        }
        if(Lemmy.Instance != null && Lemmy.Instance.healthLogic != null) {
            int tempPrice = currentPrice;

            // Health is the index into the tier table, clamped to the last entry: with three tiers
            // and health 5 the index is 2.
            currentPrice = TweakableData.Instance.healHeartPriceTiers[Mathf.Min((int)Lemmy.Instance.healthLogic.Health, TweakableData.Instance.healHeartPriceTiers.Length - 1)];

            // Healing is blocked at full health, or when health is beyond the table's range.
            bool isAlreadyMaxed = ((int)Lemmy.Instance.healthLogic.Health == Lemmy.Instance.healthLogic.MaxHealth || !((int)Lemmy.Instance.healthLogic.Health < TweakableData.Instance.healHeartPriceTiers.Length));

            if(Lemmy.Instance.healthLogic.Health <= 1.0f) {
                if(!Highlight.IsHighlighted)
                    Highlight.StartHighlight(-1);
            } else {
                // Only a highlight with duration -1, like the one started above, is stopped here.
                if(Highlight.IsHighlighted && Highlight.HighlightDuration == -1)
                    Highlight.StopHighlight();
            }

            if(isAlreadyMaxed) {
                // The collider and colour change only when the state flips, so these calls do not
                // repeat every frame.
                if(collider.enabled) {
                    collider.enabled = false;
                    button.UpdateColor(collider.enabled, true);
                    priceLabel.text = "-";
                }
            } else {
                if(!collider.enabled) {
                    collider.enabled = true;
                    button.UpdateColor(collider.enabled, true);
                    priceLabel.text = currentPrice.ToString();
                }
                if(tempPrice != currentPrice) {
                    priceLabel.text = currentPrice.ToString();
                }
            }
        } else {
            collider.enabled = false;
        }

    }

    void OnClick() {
        if(Lemmy.Instance != null && Lemmy.Instance.healthLogic != null && Lemmy.Instance.healthLogic.Health < Lemmy.Instance.healthLogic.MaxHealth) {

            if(IdentityHandler.Vault.Coins >= currentPrice) {
                IdentityHandler.Vault.Debit("Heal", (uint)currentPrice);

                if(parentPanel != null) {
                    parentPanel.UpdateWidgets();
                }

                Lemmy.Instance.healthLogic.HealNextHeart();
                MonoSingleton<SessionHandler>.Instance.SaveGame.HasHealedInShop = true;
            } else {
                MessageSystem.Send(new OpenBuyGold());
            }
        }

        if(parentPanel != null) {
            parentPanel.UpdateWidgets();
        }
    }
}
