using System;
using System.IO;
using System.Linq;
using Microsoft.Phone.Scheduler;
using Microsoft.Phone.Shell;
using ToastMessageTask;
using Windows.Storage;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The come-back toast, the agent's half: the phone runs the background agent, which shows the come-back toast written in
    /// LocalFolder/.toast once its time has passed. Tests that use the .toast file share this collection.
    /// </summary>
    [Collection("LocalFolder .toast")]
    public class ToastAgentTests
    {
        private static string WriteToastFile(DateTime time, string title, string text)
        {
            // The layout the app writes (PluginBootstrapper.ScheduleComeBackToast).
            string path = Path.Combine(ApplicationData.Current.LocalFolder.Path, ".toast");
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(time.ToBinary());
                writer.Write(title);
                writer.Write(text);
            }
            return path;
        }

        [Fact]
        public void DueToastIsShownAndItsFileRemoved()
        {
            string path = WriteToastFile(DateTime.Now.AddMinutes(-1), "Come back", "The mind misses you");
            var agent = new ScheduledAgent();

            agent.Run(new PeriodicTask("ToastMessageTask"));

            var toast = ShellToast.Shown.Last();
            Assert.Equal("Come back", toast.Title);
            Assert.Equal("The mind misses you", toast.Content);
            Assert.False(File.Exists(path));
            Assert.True(agent.IsCompleted);
        }

        [Fact]
        public void ToastNotYetDueIsNotShownAndItsFileKept()
        {
            string path = WriteToastFile(DateTime.Now.AddDays(3), "Not yet", "Later");
            var agent = new ScheduledAgent();

            agent.Run(new PeriodicTask("ToastMessageTask"));

            Assert.DoesNotContain(ShellToast.Shown, t => t.Title == "Not yet");
            Assert.True(File.Exists(path));
            Assert.True(agent.IsCompleted);
            File.Delete(path);
        }
    }
}
