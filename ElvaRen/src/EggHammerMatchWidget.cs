/*
 * Shows an egg and a hammer side by side by copying each item's icon atlas, color and sprite name
 * onto two sprites and putting the egg's match text on a label. Each target widget is optional and
 * is skipped when unset. The Unity_* methods and static Invoke wrappers save, load, remap and call
 * the widget for a native bridge.
 */
using System;
using UnityEngine;

public class EggHammerMatchWidget : MonoBehaviour, IUnitySerializable
{
	public UISprite hammerIcon;
	public UISprite eggIcon;
	public UILabel matchLabel;

	public EggHammerMatchWidget() {}
	
	/// <summary>
	/// Both egg and hammer must be non-null, since their icon fields are read whenever the matching
	/// sprite is set; a null icon leaves that sprite unchanged.
	/// </summary>
	public void UpdateWidget(ItemTypeEgg egg, ItemTypeHammer hammer)
	{
		if(eggIcon != null && egg.icon != null)
		{
			eggIcon.atlas = egg.icon.Atlas;
			eggIcon.color = egg.icon.Color;
			eggIcon.spriteName = egg.icon.SpriteName;
			// Resizes the sprite to match the newly assigned sprite's own size.
			eggIcon.MakePixelPerfect();
		}
		
		if(hammerIcon != null && hammer.icon != null)
		{
			hammerIcon.atlas = hammer.icon.Atlas;
			hammerIcon.color = hammer.icon.Color;
			hammerIcon.spriteName = hammer.icon.SpriteName;
			hammerIcon.MakePixelPerfect();
		}
		
		if(matchLabel != null)
		{
			// The egg alone supplies the text; the hammer only sets its icon.
			matchLabel.text = egg.MatchText.Text;
		}
	}
	
	/// <summary>
	/// Writes the three references in the order Unity_Deserialize reads them.
	/// </summary>
	public override void Unity_Serialize() {
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.hammerIcon);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.eggIcon);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.matchLabel);
	}

	public override void Unity_Deserialize() {
		this.hammerIcon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
		this.eggIcon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
		this.matchLabel = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
	}

	/// <summary>
	/// Replaces each set reference with its remapped instance.
	/// </summary>
	public override void Unity_RemapPPtrs() {
		if (this.hammerIcon != null)
		{
			this.hammerIcon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.hammerIcon) as UISprite;
		}
		if (this.eggIcon != null)
		{
			this.eggIcon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.eggIcon) as UISprite;
		}
		if (this.matchLabel != null)
		{
			this.matchLabel = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.matchLabel) as UILabel;
		}
	}
	protected internal EggHammerMatchWidget(System.UIntPtr dummy) : base(dummy) {}
	public static unsafe long InvokeUnityDeserialize(long instance, long* args) {
		((EggHammerMatchWidget) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize ();
		return -1L;
	}
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) {
		((EggHammerMatchWidget) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs ();
		return -1L;
	}
	public static unsafe long InvokeUnitySerialize(long instance, long* args) {
		((EggHammerMatchWidget) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize ();
		return -1L;
	}
	/// <summary>
	/// The first two argument slots hold handles to the egg and the hammer, in that order.
	/// </summary>
	public static unsafe long InvokeUpdateWidget(long instance, long* args) {
		((EggHammerMatchWidget) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).UpdateWidget ((ItemTypeEgg) WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (ItemTypeHammer) WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 1)));
		return -1L;
	}
}
