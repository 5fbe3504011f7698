/*
 * Returns the Type of TransformComparer's nested CompareType, leaving CreateInstance to the base
 * class.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TransformComparerCompareTypeDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.TransformComparer.CompareType);
        }
    }
}
