// Stands in for Microsoft.Phone.Scheduler on Windows Phone 8: the scheduled action service that keeps the app's
// background tasks, and the background agent the phone runs for them.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Scheduler
{
    public abstract class ScheduledAction
    {
        protected ScheduledAction(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public abstract class ScheduledTask : ScheduledAction
    {
        protected ScheduledTask(string name) : base(name)
        {
        }

        public string Description { get; set; }
    }

    public sealed class PeriodicTask : ScheduledTask
    {
        public PeriodicTask(string name) : base(name)
        {
        }
    }

    public static class ScheduledActionService
    {
        private static readonly Dictionary<string, ScheduledAction> actions = new Dictionary<string, ScheduledAction>();

        /// <summary>The scheduled action of this name, or null.</summary>
        public static ScheduledAction Find(string name)
        {
            lock (actions)
            {
                ScheduledAction action;
                return actions.TryGetValue(name, out action) ? action : null;
            }
        }

        /// <summary>Throws InvalidOperationException when an action of that name is already scheduled.</summary>
        public static void Add(ScheduledAction action)
        {
            lock (actions)
            {
                if (actions.ContainsKey(action.Name))
                    throw new InvalidOperationException("A scheduled action named " + action.Name + " already exists.");
                actions.Add(action.Name, action);
            }
            WindowsPhone.Screen.Show("scheduled " + action.Name);
        }

        /// <summary>Throws InvalidOperationException when no action of that name is scheduled.</summary>
        public static void Remove(string name)
        {
            lock (actions)
            {
                if (!actions.Remove(name))
                    throw new InvalidOperationException("No scheduled action named " + name + ".");
            }
            WindowsPhone.Screen.Show("unscheduled " + name);
        }
    }

    /// <summary>The app's background agent. The phone calls Run when one of the app's tasks is due.</summary>
    public abstract class ScheduledTaskAgent
    {
        /// <summary>True once the agent has said it is done.</summary>
        internal bool IsCompleted { get; private set; }

        /// <summary>The phone's side: runs the agent for the due task.</summary>
        public void Run(ScheduledTask task)
        {
            IsCompleted = false;
            OnInvoke(task);
        }

        protected abstract void OnInvoke(ScheduledTask task);

        protected void NotifyComplete()
        {
            IsCompleted = true;
        }
    }
}
