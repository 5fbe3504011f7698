/*
 * Holds an Animator and a list of inputs, each naming a parameter, its type, and a value kept as a
 * string.
 */
using UnityEngine;
using System;

public class MecanimTester : MonoBehaviour {
	public MecanimTester()
	{
	}

	protected internal MecanimTester(System.UIntPtr dummy) : base(dummy)
	{
	}

	
	public Animator animator;
	public AnimatorInput[] inputs;
	
	[Serializable]
	public class AnimatorInput{
		public AnimatorInput()
		{
		}

		protected internal AnimatorInput(System.UIntPtr dummy)
		{
		}

		
		public enum InputType{
			BOOL,
			INT,
			FLOAT
		};
		public InputType inputType;
		public string parameter;
		public string inputValue;
		
	}
}
