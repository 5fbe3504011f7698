/*
 * Static bit helpers for Unity layer masks: OR-combining two masks, building a single-layer mask
 * by shifting 1 left, and subset tests.
 */
using UnityEngine;

public class LayerMaskOperations {
	public LayerMaskOperations()
	{
	}

	protected internal LayerMaskOperations(System.UIntPtr dummy)
	{
	}

	public static LayerMask Combine(LayerMask one, LayerMask other){
		return one|other;
	}
	
	public static bool CheckLayerMaskContainsLayer(LayerMask _mask,int _layer)
	{
		LayerMask slayermask	= 1 << _layer;
		return CheckLayerMaskOverlap(_mask,slayermask);
	}
	
	public static bool CheckLayerMaskOverlap(LayerMask _mask, LayerMask _contains)
	{
		// True only when every bit of _contains is also set in _mask; an empty _contains always
		// passes.
		return ((_mask & _contains) == _contains);	
	}

	public static bool BitmaskContains(uint mask, uint _contains)
	{
		return (mask & _contains) == _contains;	
	}
	
	public static LayerMask CreateLayerMask(int layer)
	{
		return 1 << layer;	
	}
}//LayerMaskOperations
