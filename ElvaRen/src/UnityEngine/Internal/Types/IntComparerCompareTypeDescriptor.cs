/*
 * Returns the Type of IntComparer's nested CompareType, overriding only GetSystemType with no
 * factory.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class IntComparerCompareTypeDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.IntComparer.CompareType);
        }
    }
}
