/*
 * Orders framing parameters by screenWeight, highest first, with equal weights comparing as equal.
 */
using System.Collections.Generic;

public sealed class FramingWeightSorter : IComparer<framingParams_t>
{
	public FramingWeightSorter()
	{
	}

	internal FramingWeightSorter(System.UIntPtr dummy)
	{
	}

	public int Compare(framingParams_t a, framingParams_t b)
	{
		// Note: reversed sort order intentionally
		if (a.screenWeight > b.screenWeight) return -1;
		if (a.screenWeight < b.screenWeight) return 1;
		return 0;
	}
}
