namespace Analytics.Data
{
    public interface IProgressReporter
    {
        /// <summary>
        /// Current is read against total, so total should not be zero.
        /// </summary>
        void ReportProgress(int current, int total);
    }
}
