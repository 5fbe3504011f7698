/*
 * Each frame, steps every batched CurveMover by the same Time.deltaTime; its serialization hooks
 * write and read nothing.
 */
using UnityEngine;
using System.Windows;


using ElvaRen.Framework;


namespace ElvaRen.Framework
{
public class CurveMoverBatcher : BatchUpdater<CurveMoverBatcher,CurveMover> 
{
	private void Update()
	{
		float dt = Time.deltaTime;
		i = 0;
		count = batched.Count;
		while(i < count)
		{
			batched[i].BatchUpdate(dt);
			i ++;
		}
	}

	public override void Unity_Serialize()
	{
	}

	public override void Unity_Deserialize()
	{
	}

	public override void Unity_RemapPPtrs()
	{
	}
}
}
