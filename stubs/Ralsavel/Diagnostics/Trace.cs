// Stand-in for Ralsavel.Diagnostics: trace output, handed on to System.Diagnostics.Trace.
using System;

namespace Ralsavel.Diagnostics
{
    public static class Trace
    {
        public static void Write(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        public static void Write(Exception exception)
        {
            System.Diagnostics.Trace.WriteLine(exception == null ? string.Empty : exception.ToString());
        }
    }
}
