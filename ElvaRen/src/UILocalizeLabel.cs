/*
 * Keeps a UILabel's text in sync with a localized string, optionally filled with format arguments.
 * Start renders once and subscribes to new-language messages so each language change re-renders,
 * and SetFormatStrings stores arguments and re-renders at once.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;

[RequireComponent(typeof(UILabel))]
public class UILocalizeLabel : MonoBehaviour
{
	public UILabel CachedUILabel;

	public LocalizedString Text;
	
	private string[] _textFormat;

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
		if (CachedUILabel == null) {
			CachedUILabel = GetComponent<UILabel>();
		}
		
		// Formatting runs only when at least one argument is stored; a null or empty array shows
		// the raw text, so placeholders such as {0} stay literal.
		if (_textFormat != null && _textFormat.Length > 0) {
			CachedUILabel.text = string.Format(Text.Text, _textFormat);
		} else {
			CachedUILabel.text = Text.Text;
		}
	}

	public void SetFormatStrings(string[] strings) {
		_textFormat = strings;
		UpdateLabel();
	}
}
