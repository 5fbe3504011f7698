// Stands in for the NGUI user-interface plug-in's controls and layout: EventDelegate, UIButton, UIToggle, UISlider,
// UIScrollBar, UIScrollView, UIDragScrollView, SpringPanel, UIGrid, UITable and UICamera. Controls hold their value and
// run their delegate lists; grids and tables lay their children out in order. The engine gives no touches, so nothing
// is clicked or hovered unless a caller sends the message.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A callback kept in a control's list (a button's onClick, a toggle's onChange). A copy made with its
/// object (Instantiate) keeps its place in the list but not the callback, which code added at run time.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback callback;

	public EventDelegate(Callback callback)
	{
		this.callback = callback;
	}

	public void Execute()
	{
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>A callback already in the list is not added twice.</summary>
	public static void Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate existing in list)
		{
			if (existing.callback == callback)
			{
				return;
			}
		}
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate eventDelegate in list.ToArray())
		{
			eventDelegate.Execute();
		}
	}
}

/// <summary>A clickable control: a click (the "OnClick" message) runs its onClick list while it is enabled.</summary>
public class UIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Would tint the button's widget for its enabled state; nothing is drawn here.</summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
	}

	protected virtual void OnClick()
	{
		if (enabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}

/// <summary>A checkbox. Setting a different value runs onChange, with current set to this toggle meanwhile.</summary>
public class UIToggle : UIWidgetContainer
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive != value)
			{
				mIsActive = value;
				UIToggle previous = current;
				current = this;
				EventDelegate.Execute(onChange);
				current = previous;
			}
		}
	}
}

/// <summary>A slider; its value runs from 0 to 1.</summary>
public class UISlider : UIWidgetContainer
{
	private float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

/// <summary>A scroll bar; its value (the scrolled fraction) runs from 0 to 1.</summary>
public class UIScrollBar : UIWidgetContainer
{
	private float mValue;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

/// <summary>A panel whose content is dragged. Its object is what moves; ResetPosition puts it back where it started.</summary>
public class UIScrollView : MonoBehaviour
{
	private Vector3 startPosition;

	private void Awake()
	{
		startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		SpringPanel spring = GetComponent<SpringPanel>();
		if (spring != null)
		{
			spring.enabled = false;
		}
		transform.localPosition = startPosition;
	}
}

/// <summary>Passes drags on its object to a scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>Moves its object's local position towards a target, faster with a higher strength, and stops there.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	private void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, Mathf.Clamp01(strength * Time.deltaTime));
		if ((target - transform.localPosition).sqrMagnitude < 0.0001f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null)
		{
			spring = go.AddComponent<SpringPanel>();
		}
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}
}

/// <summary>
/// Lays its active children out in a column of equal cells, in child order. Reposition does it at
/// once; repositionNow does it on the next update.
/// </summary>
public class UIGrid : UIWidgetContainer
{
	public float cellHeight = 200f;
	public bool repositionNow;

	private void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int cell = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			child.localPosition = new Vector3(0f, -cell * cellHeight, child.localPosition.z);
			cell++;
		}
	}
}

/// <summary>
/// Stacks its active children downwards in child order, each as tall as its tallest widget, with
/// padding between them. Reposition does it at once; repositionNow does it on the next update.
/// </summary>
public class UITable : UIWidgetContainer
{
	public Vector2 padding = Vector2.zero;
	public bool repositionNow;

	private void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		float y = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			child.localPosition = new Vector3(padding.x, -y, child.localPosition.z);
			int height = 0;
			foreach (UIWidget widget in child.GetComponentsInChildren<UIWidget>())
			{
				height = Mathf.Max(height, widget.height);
			}
			y += height + padding.y;
		}
	}
}

/// <summary>Sends touch and mouse events to the UI objects under its camera; the engine reports none here.</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>One finger or the mouse, as last seen.</summary>
	public class MouseOrTouch
	{
	}

	/// <summary>The touch being handled while an event is sent; null outside events.</summary>
	public static MouseOrTouch currentTouch;

	/// <summary>The object under the mouse or finger, if any.</summary>
	public static GameObject hoveredObject;

	public bool useTouch = true;
	public bool useMouse = true;

	public static bool IsHighlighted(GameObject go)
	{
		return go != null && hoveredObject == go;
	}
}
