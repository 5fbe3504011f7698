/*
 * Describes VignettingOnly: CreateInstance returns a new VignettingOnly built without arguments,
 * and GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VignettingOnlyDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VignettingOnly();
        }

        public override Type GetSystemType()
        {
            return typeof(VignettingOnly);
        }
    }
}
