/*
 * Shows one of two localized strings on a UILabel according to the active input scheme. The text
 * is refreshed when the object is enabled, when a new language loads, and when input switches
 * between touch and mouse-and-keyboard.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages.Tentacles2Touch;

[RequireComponent(typeof(UILabel))]
public class UILocalizeLabelInputSensitive : MonoBehaviour
{
	public UILabel CachedUILabel;

	public LocalizedString TouchString;
	public LocalizedString MouseAndKeyboardString;
	
	// Use this for initialization
	void Start(){
		// Subscriptions are made in Start, while the first text comes from OnEnable, which Unity
		// runs before Start on first activation.
		MessageSystem.Register<LocalizationMessages.NewLanguageLoaded>(NewLanguageLoaded, this);
		MessageSystem.Register<MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput>(SwithedToMouseAndKeyboard, this);
		MessageSystem.Register<MouseKeyboardMessages.SwitchedToTouchInput>(SwithedToTouch, this);
	}
	
	void OnEnable(){
		UpdateText();
	}

	private void NewLanguageLoaded(LocalizationMessages.NewLanguageLoaded message){
		UpdateText();
	}

	private void SwithedToMouseAndKeyboard(MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput message){
		UpdateText();
	}

	private void SwithedToTouch(MouseKeyboardMessages.SwitchedToTouchInput message){
		UpdateText();
	}

	private void UpdateText() {
		if (CachedUILabel == null) {
			CachedUILabel = GetComponent<UILabel>();
		}

		// Only these two schemes change the text; any other scheme value leaves the label's
		// previous text in place.
		if(TouchVSMouseHandler.Instance.ActivInputScheme == TouchVSMouseHandler.InputScheme.MouseAndKeyboard)
			CachedUILabel.text = MouseAndKeyboardString.Text;
		else if(TouchVSMouseHandler.Instance.ActivInputScheme == TouchVSMouseHandler.InputScheme.Touch)
			CachedUILabel.text = TouchString.Text;
	}
}
