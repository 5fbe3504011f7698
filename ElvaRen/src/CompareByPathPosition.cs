/*
 * Sorts geometry chunks in ascending order of pathPosition. It returns -1, 0 or 1 from the sign of
 * the float difference, so equal positions compare as equal.
 */
using System.Collections.Generic;

public class CompareByPathPosition : IComparer<GeometryChunk>
{
    public int Compare(GeometryChunk chunkA, GeometryChunk chunkB)
    {
        float difference = chunkA.pathPosition - chunkB.pathPosition;

        if (difference == 0)
        {
            return 0;
        }
        else
        {
            if (difference < 0)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
    }
}
