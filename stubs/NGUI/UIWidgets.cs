// Stands in for the NGUI user-interface plug-in's widgets: UIRect, UIWidget, UILabel, UISprite, UITexture, and the
// UIAtlas, UIFont, UIPanel and UIRoot they hang from. Widgets keep what is set on them (text, sprite, colour, size);
// nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>Base of everything placed in the UI: four anchors tying its edges to other objects.</summary>
public abstract class UIRect : MonoBehaviour
{
	/// <summary>One edge's anchor: a target, a relative point on it and an absolute offset in pixels.</summary>
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public virtual void Unity_Serialize()
		{
			SerializedStateWriter.Instance.WriteUnityEngineObject(target);
			SerializedStateWriter.Instance.WriteSingle(relative);
			SerializedStateWriter.Instance.WriteInt32(absolute);
		}

		public virtual void Unity_Deserialize()
		{
			target = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
			relative = SerializedStateReader.Instance.ReadSingle();
			absolute = SerializedStateReader.Instance.ReadInt32();
		}

		public virtual void Unity_RemapPPtrs()
		{
			if (!ReferenceEquals(target, null))
			{
				target = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(target) as Transform;
			}
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	protected UIRect()
	{
	}

	protected internal UIRect(UIntPtr dummy) : base(dummy)
	{
	}

	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
	}
}

/// <summary>A rectangle of the UI with a colour, a pivot, a size and a draw depth.</summary>
public class UIWidget : UIRect
{
	/// <summary>Which point of the widget its position refers to; the values come from serialized data.</summary>
	public enum Pivot { }

	/// <summary>Which side follows the other when the aspect ratio is kept; the values come from serialized data.</summary>
	public enum AspectRatioSource { }

	[SerializeField]
	protected Color mColor = Color.white;
	[SerializeField]
	protected Pivot mPivot;
	[SerializeField]
	protected int mWidth = 100;
	[SerializeField]
	protected int mHeight = 100;
	[SerializeField]
	protected int mDepth;

	public bool autoResizeBoxCollider;
	public bool hideIfOffScreen;
	public AspectRatioSource keepAspectRatio;
	public float aspectRatio = 1f;

	public UIWidget()
	{
	}

	protected internal UIWidget(UIntPtr dummy) : base(dummy)
	{
	}

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}
}

/// <summary>A line or block of text in a bitmap font or a dynamic (true-type) font.</summary>
public class UILabel : UIWidget
{
	/// <summary>The values come from serialized data.</summary>
	public enum Effect { }
	public enum Overflow { }
	public enum Crispness { }

	public Crispness keepCrispWhenShrunk;

	[SerializeField]
	protected Font mTrueTypeFont;
	[SerializeField]
	protected UIFont mFont;
	[SerializeField]
	protected string mText = string.Empty;
	[SerializeField]
	protected int mFontSize = 16;
	[SerializeField]
	protected FontStyle mFontStyle;
	[SerializeField]
	protected bool mEncoding = true;
	[SerializeField]
	protected int mMaxLineCount;
	[SerializeField]
	protected Effect mEffectStyle;
	[SerializeField]
	protected Color mEffectColor = Color.black;
	[SerializeField]
	protected NGUIText.SymbolStyle mSymbols;
	[SerializeField]
	protected Vector2 mEffectDistance = Vector2.one;
	[SerializeField]
	protected Overflow mOverflow;
	[SerializeField]
	protected Material mMaterial;
	[SerializeField]
	protected bool mApplyGradient;
	[SerializeField]
	protected Color mGradientTop = Color.white;
	[SerializeField]
	protected Color mGradientBottom = Color.white;
	[SerializeField]
	protected int mSpacingX;
	[SerializeField]
	protected int mSpacingY;
	[SerializeField]
	protected bool mShrinkToFit;
	[SerializeField]
	protected int mMaxLineWidth;
	[SerializeField]
	protected int mMaxLineHeight;
	[SerializeField]
	protected float mLineWidth;
	[SerializeField]
	protected bool mMultiline = true;

	public UILabel()
	{
	}

	protected internal UILabel(UIntPtr dummy) : base(dummy)
	{
	}

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	/// <summary>The label's own material, else the one of its true-type font.</summary>
	public Material material
	{
		get
		{
			if (mMaterial != null)
			{
				return mMaterial;
			}
			return mTrueTypeFont != null ? mTrueTypeFont.material : null;
		}
		set { mMaterial = value; }
	}
}

/// <summary>A widget showing one named sprite of an atlas, possibly only partly filled.</summary>
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;

	/// <summary>Would size the widget to the sprite's pixels; an atlas holds no sprite data here, so the size stays.</summary>
	public void MakePixelPerfect()
	{
	}
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
}

/// <summary>A texture atlas with its sprites.</summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>A bitmap font.</summary>
public class UIFont : MonoBehaviour
{
}

/// <summary>Draws the widgets below it; nothing is drawn here.</summary>
public class UIPanel : UIRect
{
	public void Refresh()
	{
	}
}

/// <summary>The top of a UI hierarchy.</summary>
public class UIRoot : MonoBehaviour
{
}
