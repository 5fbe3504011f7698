/*
 * Lets a widget's color be edited or animated through a child transform, which is kept in sync
 * with the public color field. Local position x, y and z hold red, green and blue times 255, and
 * local scale x holds alpha times 255. Each LateUpdate, in edit mode as well as play, applies the
 * resulting color to the UIWidget.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class AnimatedColorTransformHack : MonoBehaviour
{
	public Color color = Color.white;

	private UIWidget mWidget;

	/// <summary>
	/// Child values seen on the last sync; color is rebuilt from the child only when these differ,
	/// so direct edits to color persist while the child stays still.
	/// </summary>
	private Vector3 _lastLocalPosition;

	private Vector3 _lastLocalScale;

	[SerializeField]
	protected Transform _colorTransform;

	private void Awake()
	{
		mWidget = GetComponent<UIWidget>();
	}

	private void LateUpdate()
	{
		if (_colorTransform == null)
		{
			// Created lazily from the current color; e.g. red 0.5 becomes local x 127.5.
			_colorTransform = new GameObject().transform;
			_colorTransform.parent = base.transform;
			_colorTransform.name = "ColorTransform";
			_colorTransform.localPosition = new Vector3(color.r * 255f, color.g * 255f, color.b * 255f);
			_colorTransform.localScale = new Vector3(color.a * 255f, 1f, 1f);
			_lastLocalPosition = _colorTransform.localPosition;
			_lastLocalScale = _colorTransform.localScale;
		}
		if (_lastLocalPosition != _colorTransform.localPosition || _lastLocalScale != _colorTransform.localScale)
		{
			color.r = _colorTransform.localPosition.x / 255f;
			color.g = _colorTransform.localPosition.y / 255f;
			color.b = _colorTransform.localPosition.z / 255f;
			color.a = _colorTransform.localScale.x / 255f;
			_lastLocalPosition = _colorTransform.localPosition;
			_lastLocalScale = _colorTransform.localScale;
		}
		if (mWidget == null)
		{
			mWidget = GetComponent<UIWidget>();
		}
		// Applied every frame, even when nothing changed.
		mWidget.color = color;
	}
}
