/*
 * Describes UnityTest.XmlResultWriter: CreateInstance returns a new writer from its parameterless
 * constructor on each call, and GetSystemType returns the matching Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class XmlResultWriterDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.XmlResultWriter();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.XmlResultWriter);
        }
    }
}
