/*
 * Describes MemberResolver, returning its Type and, on each CreateInstance call, a newly
 * constructed MemberResolver from the parameterless constructor.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class MemberResolverDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.MemberResolver();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.MemberResolver);
        }
    }
}
