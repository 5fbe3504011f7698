/*
 * Describes the PlayMaker WorldToScreenPoint type and builds new instances of it.
 */
namespace UnityEngine.Internal.Types
{
	using UnityEngine;
	using System;
	using UnityEngine.Internal;
	using HutongGames.PlayMaker.Actions;
	using HutongGames.PlayMaker;
	
	
	public sealed class WorldToScreenPointInfo : RuntimeTypeInfoBase
	{
		
		public override object CreateInstance()
		{
			// The (nuint) cast picks the constructor taking a native unsigned integer, passing
			// zero.
			return new WorldToScreenPoint((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(WorldToScreenPoint);
		}
	}
}
