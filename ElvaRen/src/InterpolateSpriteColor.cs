/*
 * Tints the UISprite on the same object by blending two serialized colors, and writes and reads
 * those two colors in a fixed order.
 */
using UnityEngine;


public class InterpolateSpriteColor : MonoBehaviour, IUnitySerializable
{
	public InterpolateSpriteColor()
	{
	}

	protected internal InterpolateSpriteColor(System.UIntPtr dummy) : base(dummy)
	{
	}

	public Color startColor;
	public Color endColor;

	UISprite sprite = null;

	void Awake()
	{
		// Stays null when the object has no UISprite, and SetColor then does nothing.
		sprite = this.gameObject.GetComponent<UISprite>();
	}

	/// <summary>
	/// Color.Lerp clamps progress to 0..1. 0 gives startColor, 1 gives endColor, and 0.5 from black
	/// to white gives grey (0.5, 0.5, 0.5, 1).
	/// </summary>
	void SetColor(float progress)
	{
		if(sprite != null)
		{
			sprite.color = Color.Lerp(startColor, endColor, progress);
		}
	}
	#region Serialization
	/// <summary>
	/// Order must match Unity_Deserialize.
	/// </summary>
	public override void Unity_Serialize()
	{
		this.startColor.Unity_Serialize();
		// Unity_Deserialize calls Align at the same two points, so endColor is read from where it
		// was written.
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        this.endColor.Unity_Serialize();
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

	}

	public override void Unity_Deserialize()
	{
		this.startColor.Unity_Deserialize();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.endColor.Unity_Deserialize();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}

    /// <summary>
    /// Colors hold no object references, so there is nothing to remap.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
	}
	#endregion
}
