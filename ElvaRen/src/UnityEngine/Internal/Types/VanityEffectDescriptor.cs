/*
 * Describes VanityEffect: GetSystemType still returns its real Type, while CreateInstance yields
 * null, so any caller of it must handle a null result.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VanityEffectDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return null; // VanityEffect is abstract: only its subclasses have instances.
        }

        public override Type GetSystemType()
        {
            return typeof(VanityEffect);
        }
    }
}
