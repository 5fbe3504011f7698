/*
 * Shows the frame rate, as an integer, in the attached UILabel.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LabelFPS : MonoBehaviour
{
	public LabelFPS()
	{
	}

	protected internal LabelFPS(System.UIntPtr dummy) : base(dummy)
	{
	}

	private UILabel label;

	/// <summary>
	/// Starts at -1 so the first frame writes text; after that the label changes only when the
	/// integer rate does.
	/// </summary>
	private int lastCount = -1;

	private void Start()
	{
		this.label = base.GetComponent<UILabel>();
	}

	private void LateUpdate()
	{
		int num = (int)TimeUtils.fps;
		if (num != this.lastCount)
		{
			this.label.text = num.ToString();
			this.lastCount = num;
		}
	}
}
