/*
 * Fills a UILabel with user data chosen by flags, rebuilding the text on enable, on each
 * vault-change message and every frame.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Messages;
using ElvaRen.Messages.CommerceMessages;
using System.Globalization;

public class UserDataToLabel : MonoBehaviour
{
    public UILabel label;

    public bool getName = false;
    public bool getScore = false;
    public bool getGold = false;
    public bool getHighscore = false;

    private void Awake()
    {
        // Overwrites any label set in the inspector with the component on this same object.
        label = gameObject.GetComponent<UILabel>();
        MessageSystem.Register<VaultChanged>(OnVaultChanged, this.gameObject);
    }

    private void OnVaultChanged(VaultChanged message)
    {
        OnPanelUpdate();
    }

    private void OnEnable()
    {
        OnPanelUpdate();
    }

    private void OnPanelUpdate()
    {
        // Text is cleared, then each enabled field is appended in order with no separator.
        label.text = string.Empty;

        if (getName)
        {
            label.text += MonoSingleton<IdentityHandler>.Instance.Me;
        }

        if (getScore)
        {
            label.text += SessionHandler.GameSession.RippedEyes;
        }

        if (getGold)
        {
            label.text += IdentityHandler.Vault.Coins;
        }

        // Assignment, not append: when set, the high score replaces everything the earlier flags
        // wrote.
        if (getHighscore)
        {
            label.text =
                MonoSingleton<SessionHandler>.Instance.SaveGame.Highscore.ToString(CultureInfo.InvariantCulture);
        }
    }

    private void Update()
    {
        OnPanelUpdate();
    }
}
