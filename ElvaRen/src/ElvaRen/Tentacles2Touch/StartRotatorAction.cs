/*
 * Starts a set of Rotators when activated and stops them on reset; when addChildRotators is set,
 * Start appends every child Rotator after the listed ones.
 */
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class StartRotatorAction : BaseAction
	{
		protected internal StartRotatorAction(System.UIntPtr dummy) : base(dummy) { }
		public Rotator[]		rotators;
		public bool				addChildRotators = false;
		
		protected override void Start ()
		{
			if (addChildRotators == true)
			{
				Rotator[] children = base.GetComponentsInChildren<Rotator>();
				// Listed rotators come first and children follow, so 2 listed and 3 children fill
				// indices 0-1, then 2-4.
				Rotator[] rotatorsTmp = new Rotator[children.Length + rotators.Length];
				for (int i = 0; i < rotators.Length; i++)
				{
					rotatorsTmp[i] = rotators[i];	
				}
				for (int i = 0; i < children.Length; i++)
				{
					rotatorsTmp[i + rotators.Length] = children[i];	
				}
				
				rotators = rotatorsTmp;
			}
		}
		
		protected override void DoOnActivate()
		{
			base.DoOnActivate();
			
			for (int i = 0; i < rotators.Length; i++)
			{
				// Each rotator is enabled and then restarted.
				rotators[i].DoRotation = true;
				rotators[i].Restart();
			}
		}
		
		protected override void DoOnReset()
		{
			base.DoOnReset();
			
			for (int i = 0; i < rotators.Length; i++)
			{
				rotators[i].DoRotation = false;
			}
		}
	}
}
