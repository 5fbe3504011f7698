/*
 * Runs every batched Rotator from one Update, giving each active one either the scaled frame delta
 * or the delta that ignores timescale, whichever it asks for.
 */
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class RotatorBatcher : BatchUpdater<RotatorBatcher, Rotator>
	{
		protected internal RotatorBatcher(System.UIntPtr dummy) : base(dummy) { }
		private void Update () 
		{
				//poll these here once for speed
			float delta = Time.deltaTime;
			float timeScaleIgnored = TimeUtils.deltaTimeIgnoreTimescale;
			i = 0;
			// Count is read once before the loop, so the loop covers the list as it stood then.
			count = batched.Count;
			while(i<count)
			{
				Rotator sc = batched[i];
								
				if(sc.DoRotation)
				{
					if(sc.useRealDeltaTime)
					{
						sc.BatchUpdate(timeScaleIgnored);
					}
					else
					{
						sc.BatchUpdate(delta);
					}
				}
				i++;
			}
			
			
		}
	
	
	}
}
