/*
 * Returns the Type of the CompareType nested in GeneralComparer, overriding only GetSystemType and
 * no instance factory.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class GeneralComparerCompareTypeDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.GeneralComparer.CompareType);
        }
    }
}
