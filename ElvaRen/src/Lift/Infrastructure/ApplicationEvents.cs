/*
 * Turns Unity's application callbacks and log stream into plain C# events that other code can
 * subscribe to. Awake hooks the log callback and caches the screen size. CaptureException then
 * sends each logged message to either the error event or the message event. Update polls the
 * screen size each frame to raise ScreenSizeChanged, and it also passes Time.time to ServerTime.
 * The pause, focus and quit callbacks each raise the matching event.
 */
using System;

using UnityEngine;

namespace Lift.Infrastructure
{
    public class ApplicationEvents : MonoBehaviour
    {

        /// <summary>
        /// Holds the screen size seen at Awake or at the last detected change, and Update compares
        /// against these values to notice a resize.
        /// </summary>
        private int ScreenWidth;
        private int ScreenHeight;

        public delegate void BasicHandler();
        public delegate void ErrorHandler(string condition, string callstack);
        public delegate void MessageHandler(string message, LogType messageType);

        public event BasicHandler Paused;
        public event BasicHandler UnPaused;
        public event BasicHandler FocusLost;
        public event BasicHandler FocusRegained;
        public event BasicHandler Quit;
        public event BasicHandler ScreenSizeChanged;

        public event ErrorHandler InGameErrorHandler;
        public event MessageHandler InGameLogMessage;

        void CaptureException(string condition, string stacktrace, LogType type)
        {
            // Exceptions and asserts go to InGameErrorHandler, while every other log type,
            // including LogType.Error, goes to InGameLogMessage.
            if (type == LogType.Exception)
            {
                if (InGameErrorHandler != null)
                {
                    InGameErrorHandler(condition, stacktrace);
                }
            }
            else if (type == LogType.Assert)
            {
                if (InGameErrorHandler != null)
                {
                    // Asserts pass a fixed text in place of the stack trace.
                    InGameErrorHandler(condition, "Assert failed");
                }
            }
            else if (InGameLogMessage != null)
            {
                InGameLogMessage(condition, type);
            }
        }

        // Use this for initialization
        void Start()
        {
          
        }

        void Awake()
        {
            // The callback is registered in Awake, so messages logged later, including from Start
            // methods, reach the handlers.
            Application.RegisterLogCallback(CaptureException);
            ScreenWidth = Screen.width;
            ScreenHeight = Screen.height;
        }

        // Update is called once per frame
        void Update()
        {
            if( ScreenWidth != Screen.width || ScreenHeight != Screen.height )
            {
                // The event is raised before the cache is refreshed, so a rotation from 1024x768
                // to 768x1024 fires it once; the cache then matches and later frames stay quiet
                // until the size changes again.
                if( ScreenSizeChanged != null )
                {
                    ScreenSizeChanged();
                }

                ScreenWidth = Screen.width;
                ScreenHeight = Screen.height;
            }

            ServerTime.Update(Time.time);
        }

        void OnApplicationPause(bool pause)
        {
            if( pause )
            {
                if( Paused != null )
                {
                    Paused();
                }
            }
            else if( UnPaused != null )
            {
                UnPaused();
            }
        }

        void OnApplicationFocus(bool focus)
        {
            if( focus )
            {
                if( FocusRegained != null )
                {
                    FocusRegained();
                }
            }
            else if( FocusLost != null )
            {
                FocusLost();
            }
        }

        void OnApplicationQuit()
        {
            if( Quit != null )
            {
                Quit();
            }
        }
    }
}
