/*
 * Provides timers through ITimerFactory: each ManagedTimer wraps a System.Threading.Timer that
 * starts when it is built and runs the handler on a thread-pool thread with a null state.
 */
using System;
using System.Threading;
using Analytics.Data;

namespace RenreNex.Phone.Animation
{
    internal class ManagedTimer : IProgressReporter
    {
        private readonly System.Threading.Timer _timer;
        /// <summary>
        /// Counting starts in the constructor, and a period of Timeout.Infinite (-1) makes the
        /// timer fire once.
        /// </summary>
        public ManagedTimer(TimerCallback tickHandler, int dueMilliseconds, int peroidMilliseconds)
        {
            _timer = new System.Threading.Timer(tickHandler, null, dueMilliseconds, peroidMilliseconds);
        }

        /// <summary>
        /// Reschedules the running timer, and a due time of -1 stops it.
        /// </summary>
        public void Change(int dueMilliseconds, int peroidMilliseconds)
        {
            _timer.Change(dueMilliseconds, peroidMilliseconds);
        }
    }

    internal class TimerFactory : ITimerFactory
    {
        public IProgressReporter CreateTimer(Action<object> tickHandler, int dueMilliseconds, int peroidMilliseconds)
        {
            // TimerCallback has the same signature as Action<object>, so the handler converts
            // directly.
            return new ManagedTimer(new TimerCallback(tickHandler), dueMilliseconds, peroidMilliseconds);
        }
    }
}
