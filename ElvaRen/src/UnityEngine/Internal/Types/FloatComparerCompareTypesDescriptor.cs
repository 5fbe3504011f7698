/*
 * Returns the Type of CompareTypes, nested inside FloatComparer; no CreateInstance override is
 * given for it.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class FloatComparerCompareTypesDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.FloatComparer.CompareTypes);
        }
    }
}
