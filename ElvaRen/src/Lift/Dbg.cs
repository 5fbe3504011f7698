/*
 * Thin wrappers over UnityEngine.Debug that add a frame-or-thread prefix and optional
 * String.Format arguments, plus assertion helpers that log and then pause the editor.
 * SetSafeThread records one thread. The Log, LogWarning and LogError overloads print
 * Time.frameCount on that thread and a fixed tag on any other. Every public method carries
 * Conditional("USELOGS"), so a call to it is kept only in source files where that symbol is
 * defined; the define on this line covers the calls made by the bridge stubs further down. Those
 * stubs unpack native argument slots and forward to the public methods.
 */
#define USELOGS

namespace Lift
{
    using UnityEngine;
    using System.Diagnostics;
    using System.Threading;
    using Debug = UnityEngine.Debug;


    public static class Dbg
    {
        /// <summary>
        /// Call this on the thread allowed to read Time.frameCount. Until it is called, SafeThread
        /// is null, IsSafeThread is false on every thread and every prefix is the thread tag.
        /// </summary>
        public static void SetSafeThread()
        {
            SafeThread = Thread.CurrentThread;
        }


        #region Properties

        /// <summary>
        /// The only writers are SetSafeThread and the bridge setter stub.
        /// </summary>
        private static Thread SafeThread { get; set; }

        private static bool IsSafeThread
        {
            get
            {
                return SafeThread == Thread.CurrentThread;
            }
        }

        #endregion Properties

        [Conditional("USELOGS")]
        public static void Log(string message, params object[] vars)
        {
            // Example: Log("hit {0}", 5) on the recorded thread at frame 120 prints "120 : hit 5";
            // from another thread it prints "{Thread} : hit 5".
            string prefix;
            if (IsSafeThread == true)
            {
                prefix = System.String.Format("{0} : ", Time.frameCount);
            }
            else
            {
                prefix = "{Thread} : ";
            }

            string finalString;
            // With no arguments the message is used verbatim, so literal braces print as they are.
            // With arguments, String.Format parses the message and throws FormatException for a
            // placeholder index past the array.
            if (vars == null || vars.Length == 0)
            {
                finalString = prefix + message;
            }
            else
            {
                finalString = prefix + System.String.Format(message, vars);
            }

            Debug.Log(finalString);
        }

        /// <summary>
        /// Same prefix and formatting as Log; go is passed to Debug.LogWarning as the message
        /// context.
        /// </summary>
        [Conditional("USELOGS")]
        public static void LogWarning(GameObject go, string message, params object[] vars)
        {
            string prefix;
            if (IsSafeThread == true)
            {
                prefix = System.String.Format("{0} : ", Time.frameCount);
            }
            else
            {
                prefix = "{Thread} : ";
            }

            string finalString;
            if (vars == null || vars.Length == 0)
            {
                finalString = prefix + message;
            }
            else
            {
                finalString = prefix + System.String.Format(message, vars);
            }

            Debug.LogWarning(finalString, go);
        }

        /// <summary>
        /// Same as the overload above but with no context object.
        /// </summary>
        [Conditional("USELOGS")]
        public static void LogWarning(string message, params object[] vars)
        {
            string prefix;
            if (IsSafeThread == true)
            {
                prefix = System.String.Format("{0} : ", Time.frameCount);
            }
            else
            {
                prefix = "{Thread} : ";
            }

            string finalString;
            if (vars == null || vars.Length == 0)
            {
                finalString = prefix + message;
            }
            else
            {
                finalString = prefix + System.String.Format(message, vars);
            }

            Debug.LogWarning(finalString);
        }


        /// <summary>
        /// Like the plain Log, with go passed as the message context.
        /// </summary>
        [Conditional("USELOGS")]
        public static void Log(GameObject go, string message, params object[] vars)
        {
            string prefix;
            if (IsSafeThread == true)
            {
                prefix = System.String.Format("{0} : ", Time.frameCount);
            }
            else
            {
                prefix = "{Thread} : ";
            }

            string finalString;
            if (vars == null || vars.Length == 0)
            {
                finalString = prefix + message;
            }
            else
            {
                finalString = prefix + System.String.Format(message, vars);
            }

            Debug.Log(finalString, go);
        }


        /// <summary>
        /// Same prefix and formatting rules, sent through Debug.LogError.
        /// </summary>
        [Conditional("USELOGS")]
        public static void LogError(string message, params object[] vars)
        {
            string prefix;
            if (IsSafeThread == true)
            {
                prefix = System.String.Format("{0} : ", Time.frameCount);
            }
            else
            {
                prefix = "{Thread} : ";
            }

            string finalString;
            if (vars == null || vars.Length == 0)
            {
                finalString = prefix + message;
            }
            else
            {
                finalString = prefix + System.String.Format(message, vars);
            }

            Debug.LogError(finalString);
        }


        /// <summary>
        /// Adds no frame prefix. On a false comparison it logs the message as an error and calls
        /// Debug.Break, which pauses play in the editor; the default message is an empty string.
        /// </summary>
        [Conditional("USELOGS")]
        public static void Assert(bool comparison, string message = "", params object[] vars)
        {
            if (!comparison)
            {
                if (vars == null || vars.Length == 0)
                {
                    Debug.LogError(message);
                }
                else
                {
                    Debug.LogError(System.String.Format(message, vars));
                }
                Debug.Break();
            }
        }

        /// <summary>
        /// Both bounds are inclusive: with min 0 and max 4, a value of 4 passes, while 5 or -1 logs
        /// and pauses.
        /// </summary>
        [Conditional("USELOGS")]
        public static void AssertInRange(int value, int min, int max, string message = "", params object[] vars)
        {
            if (value < min || value > max)
            {
                if (vars == null || vars.Length == 0)
                {
                    Debug.LogError(message);
                }
                else
                {
                    Debug.LogError(System.String.Format(message, vars));
                }
                Debug.Break();
            }
        }


        /// <summary>
        /// Logs a warning on a false comparison and does not pause.
        /// </summary>
        [Conditional("USELOGS")]
        public static void AssertWarning(bool comparison, string message = "", params object[] vars)
        {
            if (!comparison)
            {
                if (vars == null || vars.Length == 0)
                {
                    Debug.LogWarning(message);
                }
                else
                {
                    Debug.LogWarning(System.String.Format(message, vars));
                }
            }
        }

        /// <summary>
        /// Logs an error and pauses with Debug.Break; it raises no exception, so the caller carries
        /// on after it returns.
        /// </summary>
        [Conditional("USELOGS")]
        public static void Throw(string message, params object[] vars)
        {
            if (vars == null || vars.Length == 0)
            {
                Debug.LogError(message);
            }
            else
            {
                Debug.LogError(System.String.Format(message, vars));
            }

            Debug.Break();
        }

        #region WinRTBridge Callbacks

        /// <summary>
        /// In these stubs a bool arrives as a nonzero byte, strings as C-string or UTF-16 pointers,
        /// and params arrays as pinned-array GC handles. Each stub forwards to the public method
        /// and returns -1.
        /// </summary>
        public static unsafe long InvokeAssert(long instance, long* args)
        {
            global::Lift.Dbg.Assert(*(sbyte*)&args[0] != 0, (global::System.String)global::System.Runtime.InteropServices.PInvokeUtility.Out_CSCharStringToCString_Onetime(*(sbyte**)&args[1]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[2]));
            return -1;
        }

        public static unsafe long InvokeAssertInRange(long instance, long* args)
        {
            global::Lift.Dbg.AssertInRange(*(int*)&args[0], *(int*)&args[1], *(int*)&args[2], global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)&args[3]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[4]));
            return -1;
        }

        public static unsafe long InvokeAssertWarning(long instance, long* args)
        {
            global::Lift.Dbg.AssertWarning(*(sbyte*)&args[0] != 0, (global::System.String)global::System.Runtime.InteropServices.PInvokeUtility.Out_CSCharStringToCString_Onetime(*(sbyte**)&args[1]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[2]));
            return -1;
        }

        /// <summary>
        /// Returns a GC handle to the IsSafeThread value, evaluated on the thread that makes the
        /// call.
        /// </summary>
        public static unsafe long GetIsSafeThread(long instance, long* args)
        {
            return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(IsSafeThread);
        }

        public static unsafe long GetSafeThread(long instance, long* args)
        {
            return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(SafeThread);
        }

        public static unsafe long InvokeLog(long instance, long* args)
        {
            global::Lift.Dbg.Log(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)&args[0]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[1]));
            return -1;
        }

        public static unsafe long InvokeLogWithGameObject(long instance, long* args)
        {
            global::Lift.Dbg.Log((global::UnityEngine.GameObject)global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)&args[0]), global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)&args[1]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[2]));
            return -1;
        }

        public static unsafe long InvokeLogError(long instance, long* args)
        {
            global::Lift.Dbg.LogError(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)&args[0]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[1]));
            return -1;
        }

        public static unsafe long InvokeLogWarning(long instance, long* args)
        {
            global::Lift.Dbg.LogWarning(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)&args[0]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[1]));
            return -1;
        }

        public static unsafe long InvokeLogWarningWithGameObject(long instance, long* args)
        {
            global::Lift.Dbg.LogWarning((global::UnityEngine.GameObject)global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)&args[0]), global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)&args[1]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[2]));
            return -1;
        }

        /// <summary>
        /// Assigns SafeThread from a thread handle; this has the same effect as SetSafeThread but
        /// can name any thread.
        /// </summary>
        public static unsafe long InvokeSafeThreadSetter(long instance, long* args)
        {
            global::Lift.Dbg.SafeThread = (global::System.Threading.Thread)global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)&args[0]);
            return -1;
        }

        public static unsafe long InvokeSetSafeThread(long instance, long* args)
        {
            global::Lift.Dbg.SetSafeThread();
            return -1;
        }

        public static unsafe long InvokeThrow(long instance, long* args)
        {
            global::Lift.Dbg.Throw(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)&args[0]), (object[])global::WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[1]));
            return -1;
        }

        #endregion
    }
}
