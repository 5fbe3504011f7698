/*
 * Runs periodic session syncs on a timer. RefreshAsync reads the flush interval in seconds from
 * the configuration provider and stores it in milliseconds. It arms the timer only when the
 * current mode yields a positive interval. Each tick starts SyncSession on the thread pool without
 * awaiting it, then either re-arms the timer or passes -1 to stop it. The timer is created with -1
 * due time and period, the same values used to stop it.
 */
using System;
using System.Threading.Tasks;
using RenreNex.PCL.Results;

namespace Analytics.Data
{
    public class FeedSynchronizer
    {
        private const int DefaultFlushIntervalInMs = 8000;

        private readonly IUserDataProvider configurationProvider;
        private readonly IModeProvider modeProvider;
        private readonly ISessionController sessionController;
        /// <summary>
        /// Configured interval in ms; 0 means use the default.
        /// </summary>
        private int intervalInMs;
        private readonly IProgressReporter flushTimer;

        public FeedSynchronizer(IUserDataProvider configurationProvider, IModeProvider modeProvider, ISessionController sessionController, ITimerFactory timerFactory)
        {
            this.configurationProvider = configurationProvider;
            this.modeProvider = modeProvider;
            this.sessionController = sessionController;
            this.flushTimer = timerFactory.CreateTimer(OnFlushTimer, -1, -1);
        }

        public async Task RefreshAsync()
        {
            await LoadFlushInstructionsFromConfig();

            if (HasValidFlushData(IntervalInMs))
            {
                flushTimer.Change(IntervalInMs, IntervalInMs);
            }
        }

        /// <summary>
        /// Only Parallel mode flushes, using the configured interval or 8000 when it is 0. For
        /// example, a 5 s config gives 5000. Every other mode returns -1, which HasValidFlushData
        /// rejects.
        /// </summary>
        private int IntervalInMs
        {
            get
            {
                int value = -1;

                switch (modeProvider.Mode)
                {
                    case ExecutionMode.Parallel:
                        value = intervalInMs != 0 ? intervalInMs : DefaultFlushIntervalInMs;
                        break;
                    case ExecutionMode.Sequential:
                        value = -1;
                        break;
                    default:
                        value = -1;
                        break;
                }

                return value;
            }
        }

        /// <summary>
        /// Negative config values, such as -3 s giving -3000, are also rejected here.
        /// </summary>
        private bool HasValidFlushData(int value)
        {
            return value > 0;
        }

        private void OnFlushTimer(object value)
        {
            try
            {
                Func<Task<IResult>> flushSession = FlushSession;

                // Not awaited, so the sync's result and exceptions are not observed here.
                Task.Run(flushSession);

                if (HasValidFlushData(IntervalInMs))
                {
                    flushTimer.Change(IntervalInMs, IntervalInMs);
                    return;
                }
                flushTimer.Change(-1, -1);

            }
            catch(Exception)
            {
            }
        }

        private async Task<IResult> FlushSession()
        {
            return await sessionController.SyncSession();
        }

        private async Task LoadFlushInstructionsFromConfig()
        {
            int delaySeconds = await configurationProvider.GetFlushIntervalSeconds();

            // For example, 8 seconds becomes 8000 ms.
            this.intervalInMs = 1000 * delaySeconds;
        }
    }
}
