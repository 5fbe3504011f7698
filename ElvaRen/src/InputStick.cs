/*
 * Combines two axes, named by their keys, into one 2D stick position; Update must run each frame
 * before stickPosition is read, or it keeps the previous value.
 */
using UnityEngine;

public class InputStick {
	protected internal InputStick(System.UIntPtr dummy)
	{
	}


	private InputAxis xAxis;
	private InputAxis yAxis;


	public InputStick (string xAxisKey, string yAxisKey) {
		xAxis = new InputAxis (xAxisKey);
		yAxis = new InputAxis (yAxisKey);
	}


	private Vector2 _stickPosition = Vector2.zero;
	public Vector2 stickPosition {
		get {
			return _stickPosition;
		}
		private set {
			_stickPosition = value;
		}
	}
	

	public void Update () {
		xAxis.Update ();
		yAxis.Update ();
		
		stickPosition = new Vector2 (xAxis.axisValue, yAxis.axisValue);
	}
}
