/*
 * Pairs each integration-test type with a descriptor class. Each sealed class derives from
 * RuntimeTypeInfoBase and overrides GetSystemType to return one fixed Type: IntegrationTest
 * itself, a type nested inside it, or the top-level IntegrationTestAttribute. None of the classes
 * declares fields.
 */
namespace UnityEngine.Internal.Types
{
	using UnityEngine;
	using System;
	using UnityEngine.Internal;
	public sealed class IntegrationTestInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// The global:: prefix looks the name up from the global namespace, so a same-named
			// type in this namespace or an imported one cannot take its place.
			return typeof(global::IntegrationTest);
		}
	}
	public sealed class IntegrationTestDynamicTestAttributeInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IntegrationTest.DynamicTestAttribute);
		}
	}
	public sealed class IntegrationTestExcludePlatformAttributeInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IntegrationTest.ExcludePlatformAttribute);
		}
	}
	public sealed class IntegrationTestExpectExceptionsInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IntegrationTest.ExpectExceptions);
		}
	}
	public sealed class IntegrationTestIgnoreAttributeInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// This explicit constructor only forwards to the base parameterless constructor and adds
		/// nothing beyond the implicit one.
		/// </summary>
		public IntegrationTestIgnoreAttributeInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IntegrationTest.IgnoreAttribute);
		}
	}
	public sealed class IntegrationTestSucceedWithAssertionsInfo : RuntimeTypeInfoBase
	{
		public IntegrationTestSucceedWithAssertionsInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IntegrationTest.SucceedWithAssertions);
		}
	}
	public sealed class IntegrationTestTimeoutAttributeInfo : RuntimeTypeInfoBase
	{
		public IntegrationTestTimeoutAttributeInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IntegrationTest.TimeoutAttribute);
		}
	}
	/// <summary>
	/// Unlike the others, this descriptor returns the top-level IntegrationTestAttribute, not a
	/// type nested in IntegrationTest.
	/// </summary>
	public sealed class IntegrationTestAttributeInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IntegrationTestAttribute);
		}
	}
}
