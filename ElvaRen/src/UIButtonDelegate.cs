/*
 * Forwards UI event messages for hover, press, click, double-click and drag to public Action
 * callbacks, passing itself so one handler can serve several buttons. Each handler checks enabled
 * and skips unset callbacks, and the last hover state is kept so that re-enabling the component
 * can re-send it.
 */
using System;
using UnityEngine;

public class UIButtonDelegate : MonoBehaviour
{
    public Action<UIButtonDelegate> onClick;
    public Action<UIButtonDelegate> onMouseOver;
    public Action<UIButtonDelegate> onMouseOut;
    public Action<UIButtonDelegate> onPress;
    public Action<UIButtonDelegate> onRelease;
    public Action<UIButtonDelegate> onDoubleClick;
    public Action<UIButtonDelegate> onDrag;

    private bool mStarted = false;
    private bool mHighlighted = false;

    void Start ()
    {
        mStarted = true;
    }

    void OnEnable ()
    {
        // Acts only after Start has run and only if the button was last seen highlighted; it
        // re-reads the real hover state, so a pointer that left while the component was disabled
        // still raises onMouseOut.
        if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject));
    }

    void OnHover (bool isOver)
    {
        if (enabled)
        {
            if (isOver && onMouseOver != null) onMouseOver(this);
            if (!isOver && onMouseOut != null) onMouseOut(this);
            mHighlighted = isOver;
        }
    }

    void OnPress (bool isPressed)
    {
        if (enabled)
        {
            if (isPressed && onPress != null) onPress(this);

            // A press also raises onMouseOut, right after onPress.
            if (isPressed && onMouseOut != null) onMouseOut(this);
            if (!isPressed && onRelease != null) onRelease(this);
        }
    }

    void OnClick ()
    {
        if (enabled && onClick != null) onClick(this);
    }

    void OnDoubleClick ()
    {
        if (enabled && onDoubleClick != null) onDoubleClick(this);
    }

    void OnDrag (Vector2 delta)
    {
        if (enabled && onDrag != null) onDrag(this);
    }

    #region Serialization

    public override void Unity_Serialize()
    {
    }

    public override void Unity_Deserialize()
    {
    }

    public override void Unity_RemapPPtrs()
    {
    }

    #endregion
}
