using UnityEngine;
using UnityEngine.Serialization;

using Lift;

/// <remarks>
///  To load the actual bundle we need to attach the monobehaviour to a bundle proxy
/// </remarks>
public class GlobalAssetBundleProxy : AssetBundleProxy 
{
	public GlobalAssetBundleProxy()
	{
	}

	protected internal GlobalAssetBundleProxy(System.UIntPtr dummy) : base(dummy)
	{
	}

	#region Serialization
	
	/// <summary>
	/// Empty hooks: this subclass persists no state through serialization.
	/// </summary>
	public override void Unity_Serialize()
	{
	}
	
	public override void Unity_Deserialize()
	{
	}
	
	public override void Unity_RemapPPtrs()
	{
	}
	#endregion
}
