/*
 * Returns the Type of TestResultState and overrides nothing else from the base class.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TestResultStateDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.TestResultState);
        }
    }
}
