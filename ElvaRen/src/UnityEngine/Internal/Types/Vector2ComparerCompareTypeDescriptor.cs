/*
 * Returns the Type of CompareType nested in Vector2Comparer, leaving CreateInstance to the base
 * class.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class Vector2ComparerCompareTypeDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.Vector2Comparer.CompareType);
        }
    }
}
