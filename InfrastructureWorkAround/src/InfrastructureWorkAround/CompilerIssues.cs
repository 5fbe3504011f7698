/*
 * Lets native code set a header on an HttpWebRequest. AddHeaderFromNative unpacks a GC handle and
 * two string pointers from an argument array and hands them to AddHeader.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;

namespace InfrastructureWorkAround
{
    public class CompilerIssues
    {
        public CompilerIssues()
        {
        }

        protected internal CompilerIssues(UIntPtr dummy)
        {
        }

        public static unsafe long AddHeaderFromNative(long instance, long* args)
        {
            // args[0] holds a GC handle value, while args[1] and args[2] hold pointers to
            // null-terminated UTF-16 strings.
            HttpWebRequest request = (HttpWebRequest)WinRTBridge.GCHandledObjects.GCHandleToObject(args[0]);
            string header = Marshal.PtrToStringUni(*(IntPtr*)(args + 1));
            string value = Marshal.PtrToStringUni(*(IntPtr*)(args + 2));
            AddHeader(request, header, value);
            return -1;
        }

        public static void AddHeader(HttpWebRequest request, string header, string value)
        {
            // The indexer replaces any existing value for the same header name rather than adding
            // a second one.
            request.Headers[header] = value;
        }
    }
}
