/*
 * Each frame, hands the frame's delta time to every batched EnemyEye's BatchUpdate, in list order.
 */
using UnityEngine;
using ElvaRen.Framework;

namespace ElvaRen.Tentacles2Touch
{
	public class EnemyEyeBatcher : BatchUpdater<EnemyEyeBatcher, EnemyEye> {
		  
		void Update()
		{
			float deltaTime = Time.deltaTime;
			
			i = 0;
			count = batched.Count;
			while (i < count)
			{
				batched[i].BatchUpdate(deltaTime);
				i++;
			}
		}
	
	}
}
