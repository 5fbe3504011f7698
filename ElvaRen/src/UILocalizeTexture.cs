/*
 * Keeps a UITexture showing the localized texture, setting it each time the object is enabled and
 * whenever a new-language message arrives.
 */
using UnityEngine;
using ElvaRen.Framework.Localization;
using ElvaRen.Framework;

[RequireComponent(typeof(UITexture))]
public class UILocalizeTexture : MonoBehaviour
{
	public UITexture CachedUITexture;
	
	public LocalizedTexture Texture;
	
	// Use this for initialization
	void Start() {
		MessageSystem.Register<LocalizationMessages.NewLanguageLoaded>(NewLanguageLoaded, this);
	}
	
	void OnEnable() {
		UpdateTexture();
	}
	private void NewLanguageLoaded(LocalizationMessages.NewLanguageLoaded message)
	{
		UpdateTexture();
	}
	void UpdateTexture() {
		// Falls back to the UITexture this object must carry when none was assigned.
		if (CachedUITexture == null) {
			CachedUITexture = GetComponent<UITexture>();
		}
		CachedUITexture.mainTexture = Texture.Texture;
	}
}
