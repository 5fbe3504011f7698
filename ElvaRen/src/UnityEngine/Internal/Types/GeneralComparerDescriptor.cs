/*
 * Describes GeneralComparer: GetSystemType returns its Type, and each CreateInstance call
 * constructs a fresh GeneralComparer with no arguments, so both members name the same type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class GeneralComparerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.GeneralComparer();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.GeneralComparer);
        }
    }
}
