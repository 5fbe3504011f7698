/*
 * Returns the Type of StringComparer's nested CompareType; the UnityTest prefix selects that
 * namespace's StringComparer, not System.StringComparer.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class StringComparerCompareTypeDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.StringComparer.CompareType);
        }
    }
}
