/*
 * Returns the Type of IncludedPlatforms, nested in TestComponent, with no instance factory
 * overridden for it.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TestComponentIncludedPlatformsDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.TestComponent.IncludedPlatforms);
        }
    }
}
