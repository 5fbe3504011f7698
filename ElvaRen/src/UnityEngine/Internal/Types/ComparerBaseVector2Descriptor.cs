/*
 * Returns the single-argument ComparerBaseGeneric over Vector2; without a CreateInstance override,
 * construction follows the base class.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseVector2Descriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Vector2>);
        }
    }
}
