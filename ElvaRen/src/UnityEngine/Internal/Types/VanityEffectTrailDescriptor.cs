/*
 * Describes VanityEffectTrail: CreateInstance constructs a new VanityEffectTrail on each call, and
 * GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VanityEffectTrailDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VanityEffectTrail();
        }

        public override Type GetSystemType()
        {
            return typeof(VanityEffectTrail);
        }
    }
}
