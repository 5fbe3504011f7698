using UnityEngine;

/* An object that filters some of the values in DamageData.  This is the abstract
 * base class for such filters.*/
public abstract class LemmyDamageFilter {
	public LemmyDamageFilter()
	{
	}

	protected internal LemmyDamageFilter(System.UIntPtr dummy)
	{
	}

	
	//Reduce the size of the damage by some amount.
	public abstract void ApplySoak(ref DamageData damage);
	//Multiply the damage by some amount
	public abstract void ApplyMultiply(ref DamageData damage);
	
	/// <summary>
	/// Called with the frame time so filters can expire or change over time.
	/// </summary>
	public abstract void UpdateFilter(float deltaTime);
	
	public abstract bool IsDestroyed{get;}
}
