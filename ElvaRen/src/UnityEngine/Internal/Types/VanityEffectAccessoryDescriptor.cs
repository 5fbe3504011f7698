/*
 * Describes VanityEffectAccessory, returning a freshly constructed instance from CreateInstance
 * and the same type from GetSystemType.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VanityEffectAccessoryDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VanityEffectAccessory();
        }

        public override Type GetSystemType()
        {
            return typeof(VanityEffectAccessory);
        }
    }
}
