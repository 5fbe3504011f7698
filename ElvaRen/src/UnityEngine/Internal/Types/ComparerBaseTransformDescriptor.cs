/*
 * Returns ComparerBaseGeneric with a single Transform argument, the one-parameter form rather than
 * the Transform pair.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseTransformDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Transform>);
        }
    }
}
