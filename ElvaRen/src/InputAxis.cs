/*
 * Reads one Unity input axis on each Update, zeroes it inside a dead zone and reshapes the rest
 * through a curve, keeping the sign.
 */
using UnityEngine;

public class InputAxis
{
	protected internal InputAxis(System.UIntPtr dummy)
	{
	}

	string key;
	float _axisValue;
	float rawAxis;
	
	public AnimationCurve inputCurve;
	public float deadZone;
	
	public float axisValue
	{
		get
		{
			return _axisValue;
		}
		private set
		{
			_axisValue = value;
		}
	}
	
	public InputAxis(string key)
	{
		this.key = key;
		// An identity curve, so the output is only the dead-zone rescale.
		this.inputCurve = AnimationCurve.Linear(0.0f,0.0f,1.0f,1.0f);
	}

    public InputAxis(string key, AnimationCurve inputCurve)
    {
        this.key = key;
        this.inputCurve = inputCurve;
    }

    public void Update()
    {
        this.rawAxis = Input.GetAxisRaw(key);
        float sign = Mathf.Sign(this.rawAxis);
        float axisValue = this.rawAxis * sign;

        if (axisValue <= this.deadZone)
        {
            this.axisValue = 0.0f;
        }
        else
        {
            // Maps the range above the dead zone back onto 0..1. Raw -0.6 with deadZone 0.2 gives
            // (0.6-0.2)/0.8 = 0.5, then -0.5 after the linear curve and the sign.
            float adjustedValue = (axisValue - deadZone) / (1.0f - deadZone);

            this.axisValue = this.inputCurve.Evaluate(adjustedValue) * sign;

        }

    }


}
