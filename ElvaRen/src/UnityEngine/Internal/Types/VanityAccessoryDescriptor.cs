/*
 * Describes VanityAccessory: CreateInstance returns a new VanityAccessory on each call, and
 * GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VanityAccessoryDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VanityAccessory();
        }

        public override Type GetSystemType()
        {
            return typeof(VanityAccessory);
        }
    }
}
