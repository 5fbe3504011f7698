/*
 * Describes VanityEffectEye: CreateInstance constructs a new VanityEffectEye on each call, and
 * GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VanityEffectEyeDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VanityEffectEye();
        }

        public override Type GetSystemType()
        {
            return typeof(VanityEffectEye);
        }
    }
}
