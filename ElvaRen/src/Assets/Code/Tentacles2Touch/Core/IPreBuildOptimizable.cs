/*
 * Declares one parameterless hook, OnPreBuildOptimize, that implementing types must provide.
 */
using UnityEngine;

namespace Assets.Code.Tentacles2Touch.Core
{
	public interface IPreBuildOptimizable
	{
		void OnPreBuildOptimize();
	}
}
