/*
 * Describes VanityEffectTentacle: CreateInstance constructs a new VanityEffectTentacle on each
 * call, and GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VanityEffectTentacleDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VanityEffectTentacle();
        }

        public override Type GetSystemType()
        {
            return typeof(VanityEffectTentacle);
        }
    }
}
