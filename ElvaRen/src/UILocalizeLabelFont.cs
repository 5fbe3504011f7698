/*
 * Applies a localized TrueType font to the UILabel at Start and again whenever a new-language
 * message arrives.
 */
using UnityEngine;
using ElvaRen.Framework.Localization;
using ElvaRen.Framework;

[RequireComponent(typeof(UILabel))]
public class UILocalizeLabelFont : MonoBehaviour
{
	public UILabel CachedUILabel;
	
	public LocalizedFont Font;
	
	// Use this for initialization
	void Start() {
		UpdateLabel();
		MessageSystem.Register<LocalizationMessages.NewLanguageLoaded>(NewLanguageLoaded, this);
	}

	private void NewLanguageLoaded(LocalizationMessages.NewLanguageLoaded message)
	{
		UpdateLabel();
	}
	
	void UpdateLabel() {
		// Falls back to the UILabel this object must carry when none was assigned.
		if (CachedUILabel == null) {
			CachedUILabel = GetComponent<UILabel>();
		}
		CachedUILabel.trueTypeFont = Font.Font;
	}
}
