/*
 * Builds a repeating timer from delays in milliseconds and returns an IProgressReporter that can
 * reschedule or stop it.
 */
using System;

namespace Analytics.Data
{
    public interface ITimerFactory
    {
        IProgressReporter CreateTimer(Action<object> action, int initialDelayMillis, int delayBetweenIterations);
    }
}
