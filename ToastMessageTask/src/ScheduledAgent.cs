using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Microsoft.Phone.Scheduler;
using Microsoft.Phone.Shell;
using Windows.Storage;

namespace ToastMessageTask
{
    public class ScheduledAgent : ScheduledTaskAgent
    {
        /// <summary>
        /// The handler is attached through the dispatcher, so it subscribes on the UI thread where
        /// Application.Current is available.
        /// </summary>
        static ScheduledAgent()
        {
            // Subscribe to the managed exception handler
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                Application.Current.UnhandledException += UnhandledException;
            });
        }

        /// Code to execute on Unhandled Exceptions
        private static void UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        /// <summary>
        /// Agent that runs a scheduled task
        /// </summary>
        /// <param name="task">
        /// The invoked task
        /// </param>
        /// <remarks>
        /// This method is called when a periodic or resource intensive task is invoked
        /// </remarks>
        protected override void OnInvoke(ScheduledTask task)
        {
            string path = Windows.Storage.ApplicationData.Current.LocalFolder.Path;
            path = System.IO.Path.Combine(path, ".toast");
            try
            {
                if (System.IO.File.Exists(path))
                {
                    DateTime dt = DateTime.MinValue; ;
                    string title = string.Empty;
                    string content = string.Empty;
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.OpenRead(path)))
                    {
                        // The file layout is fixed: an Int64 from DateTime.ToBinary, then two
                        // length-prefixed strings. The writer must use this same order and
                        // encoding.
                        dt = DateTime.FromBinary(br.ReadInt64());
                        title = br.ReadString();
                        content = br.ReadString();
                    }
                    // The file is deleted only after the toast is shown, so a reminder not yet due
                    // is checked again on the next scheduled run.
                    if (dt < DateTime.Now)
                    {
                        ShellToast t = new ShellToast();
                        t.Title = title;
                        t.Content = content;
                        t.Show();
                        System.IO.File.Delete(path);
                    }
                }
            }
            catch (Exception) { }

            // NotifyComplete runs on every path, including a missing file, a future due time or a
            // swallowed read error, so the agent always signals it has finished.
            NotifyComplete();
        }
    }
}
