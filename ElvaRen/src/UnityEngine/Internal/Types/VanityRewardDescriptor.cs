/*
 * Describes VanityReward: CreateInstance returns a new VanityReward with no arguments, and
 * GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VanityRewardDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VanityReward();
        }

        public override Type GetSystemType()
        {
            return typeof(VanityReward);
        }
    }
}
