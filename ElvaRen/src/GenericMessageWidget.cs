/*
 * Shows a localized message's text in a label. Nothing happens when no label is assigned.
 */
using ElvaRen.Framework.Localization;
using UnityEngine;


public class GenericMessageWidget : MonoBehaviour
{
    public GenericMessageWidget()
    {
    }

    protected internal GenericMessageWidget(System.UIntPtr dummy) : base(dummy)
    {
    }

    public UILabel messageLabel;

    public void UpdateWidget(LocalizedString message)
    {
        if (messageLabel != null)
        {
            messageLabel.text = message.Text;
        }
    }
}
