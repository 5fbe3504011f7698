// Stands in for System.Windows.Threading on Windows Phone 8: the UI thread's dispatcher, whose queue is run by
// whoever drives the UI thread (the start, or a test), and the timer that ticks on it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();
        private Thread thread = Thread.CurrentThread;

        /// <summary>Queues the action; it runs on the UI thread when the queue is next run.</summary>
        public void BeginInvoke(Action a)
        {
            lock (queue)
                queue.Enqueue(a);
        }

        /// <summary>True on the thread that runs this dispatcher's queue.</summary>
        public bool CheckAccess()
        {
            return Thread.CurrentThread == thread;
        }

        /// <summary>
        /// The UI thread's loop: runs the queued actions on the calling thread, which becomes the UI thread, until the
        /// queue is empty (actions queued meanwhile run too). An exception an action lets out goes to the
        /// application's UnhandledException handlers and, unless one handles it, on to the caller.
        /// Returns how many actions ran.
        /// </summary>
        public int RunPending()
        {
            thread = Thread.CurrentThread;
            int count = 0;
            while (true)
            {
                Action next;
                lock (queue)
                {
                    if (queue.Count == 0)
                        return count;
                    next = queue.Dequeue();
                }
                count++;
                try
                {
                    next();
                }
                catch (Exception e) when (Application.Current.OnUnhandledException(e))
                {
                }
            }
        }
    }

    /// <summary>Ticks on the UI dispatcher every Interval while started.</summary>
    public class DispatcherTimer
    {
        private readonly Dispatcher dispatcher = Deployment.Current.Dispatcher;
        private Timer timer;
        private int run;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            int thisRun = run;
            timer = new Timer(_ => dispatcher.BeginInvoke(() => OnTick(thisRun)), null, Interval, Interval);
        }

        public void Stop()
        {
            if (timer != null)
                timer.Dispose();
            timer = null;
            // A tick already queued for the stopped run is dropped.
            run++;
        }

        private void OnTick(int tickRun)
        {
            var handler = Tick;
            if (tickRun == run && handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
