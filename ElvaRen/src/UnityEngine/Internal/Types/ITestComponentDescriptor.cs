/*
 * Returns the Type of UnityTest.ITestComponent and overrides nothing else, so CreateInstance is
 * the inherited one.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ITestComponentDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ITestComponent);
        }
    }
}
