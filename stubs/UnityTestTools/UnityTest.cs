// Stands in for the engine's test-tools plug-in (namespace UnityTest, the integration-test runner and its attributes).
// Only the type descriptors in ElvaRen/src/UnityEngine/Internal/Types name these types; each is empty, with the
// constructor its descriptor calls. No test of the game runs through them.
using UnityEngine;

namespace UnityTest
{
	public interface ITestComponent { }
	/// <summary>
	/// The enums here have no members, unlike the plug-in's own, whose values name comparison
	/// kinds, platforms and result states.
	/// </summary>
	public enum TestResultState { }

	public class ComparerBaseGeneric<T1, T2> { }
	public class ComparerBaseGeneric<T> : ComparerBaseGeneric<T, T> { }
	public class VectorComparerBase<T> : ComparerBaseGeneric<T> { }

	public class FloatComparer : ComparerBaseGeneric<float> { public enum CompareTypes { } }
	public class IntComparer : ComparerBaseGeneric<int> { public enum CompareType { } }
	public class StringComparer : ComparerBaseGeneric<string> { public enum CompareType { } }
	public class GeneralComparer { public enum CompareType { } }
	public class IsRenderedByCamera : ComparerBaseGeneric<Renderer, Camera> { public enum CompareType { } }
	public class TransformComparer : ComparerBaseGeneric<Transform> { public enum CompareType { } }
	public class Vector2Comparer : VectorComparerBase<Vector2> { public enum CompareType { } }
	public class Vector3Comparer : VectorComparerBase<Vector3> { public enum CompareType { } }
	public class Vector4Comparer : VectorComparerBase<Vector4> { public enum CompareType { } }
	public class ValueDoesNotChange { }

	public class TestComponent : ITestComponent { public enum IncludedPlatforms { } }
	public class TestResult { public enum ResultType { } }
	public class TestRunner { }
	public class MemberResolver { }
	public class ResultSummarizer { }
	public class StackTraceFilter { }
	public class XmlResultWriter { }
}

namespace UnityTest.IntegrationTestRunner
{
	public interface ITestRunnerCallback { }
	public class IntegrationTestsProvider { }
	public class TestRunnerCallbackList { }
}

public interface ITestResult { }

/// <summary>
/// Only the attribute types are here; the plug-in's IntegrationTest also has static Pass, Fail and
/// Assert methods.
/// </summary>
public static class IntegrationTest
{
	public class DynamicTestAttribute : System.Attribute { }
	public class ExcludePlatformAttribute : System.Attribute { }
	public class ExpectExceptions : System.Attribute { }
	public class IgnoreAttribute : System.Attribute { }
	public class SucceedWithAssertions : System.Attribute { }
	public class TimeoutAttribute : System.Attribute { }
}

public class IntegrationTestAttribute : System.Attribute { }
