/*
 * Returns the Type of the CompareType nested in IsRenderedByCamera, and gives no CreateInstance
 * override.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class IsRenderedByCameraCompareTypeDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.IsRenderedByCamera.CompareType);
        }
    }
}
