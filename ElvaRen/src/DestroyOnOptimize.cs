/*
 * During pre-build optimization, destroys each listed object and this component.
 */
using UnityEngine;
using Assets.Code.Tentacles2Touch.Core;

public class DestroyOnOptimize : MonoBehaviour, IPreBuildOptimizable {

	public Object[] DestroyThese;

	public void OnPreBuildOptimize()
	{
		for(int i=0;i<DestroyThese.Length;i++)
		{
			Destroy(DestroyThese[i]);
			Destroy(this);
		}
	}
}
