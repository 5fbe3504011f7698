/*
 * Carries message traffic between the Unity app thread and the phone UI dispatcher. Register
 * queues the subscription onto the Unity thread, and each delivered message is posted back to
 * PluginBootstrapper.Dispatcher before the callback runs. Send queues the send onto the Unity
 * thread and, when a completion callback is given, runs that callback on the dispatcher.
 * PluginBootstrapper.Dispatcher must be set before any message is delivered.
 */
using System;
using System.Windows.Threading;
using static ElvaRen.Messages.Tentacles2Touch.CoreMessages;

namespace ElvaRen.Framework
{
    public static class MessageSystemWP
    {

        public static void Register<T>(Action<T> callback) where T : struct, Message
        {
            // The subscription is only queued here, so it takes effect after this method has
            // returned.
            UnityPlayer.UnityApp.BeginInvoke(() =>
            {

                MessageSystem.Register(delegate(T message)
                {
                    Microsoft.ElvaRen.Tentacles2.Win8.PluginBootstrapper.Dispatcher.BeginInvoke(() =>
                    {
                        callback(message);
                    });
                });
                
            });
            
        }

        public static void Send<T>(T message, Action callBack = null) where T : struct, Message
        {
            if (callBack == null)
            {
                UnityPlayer.UnityApp.BeginInvoke(() =>
                {
                    MessageSystem.Send(message);
                });
            }
            else
            {
                UnityPlayer.UnityApp.BeginInvoke(() =>
                {
                    MessageSystem.Send(message, delegate()
                    {
                        Microsoft.ElvaRen.Tentacles2.Win8.PluginBootstrapper.Dispatcher.BeginInvoke(callBack);
                    });
                });
                
            }
        }

    }
}
