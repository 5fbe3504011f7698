namespace Analytics.Data
{
    public interface IProgressReporter
    {
        /// <summary>
        /// Sets the due time and period in milliseconds, as Timer.Change does; -1 for both
        /// stops the timer.
        /// </summary>
        void Change(int dueMilliseconds, int periodMilliseconds);
    }
}
