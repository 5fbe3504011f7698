/*
 * Names sequential and parallel execution, and lets a provider report which mode applies.
 */
namespace Analytics.Data
{
    public enum ExecutionMode
    {
        Sequential,
        Parallel
    }

    public interface IModeProvider
    {
        ExecutionMode Mode { get; }
    }
}
