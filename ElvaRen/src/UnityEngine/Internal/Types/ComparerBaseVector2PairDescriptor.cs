/*
 * Returns ComparerBaseGeneric with Vector2 as both type arguments, overriding GetSystemType and
 * nothing else in the base.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseVector2PairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Vector2, Vector2>);
        }
    }
}
