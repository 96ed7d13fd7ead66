/*
 * Runs an action once and prints a label followed by the elapsed time in milliseconds to the
 * console. The Func overload builds its label only after timing, so the cost of the label is
 * excluded.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Garvanex.Infrastructure.Utililities
{
    public static class MeasureTools
    {
        public static void Measure(Action method, string msg)
        {
            var sw = Stopwatch.StartNew();
            method.Invoke();
            sw.Stop();

            Console.WriteLine(msg + " " + sw.Elapsed.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
        }

        public static void Measure(Action method, Func<string> message)
        {
            var sw = Stopwatch.StartNew();
            method.Invoke();
            sw.Stop();

            Console.WriteLine("{0} : {1}", message.Invoke(), sw.Elapsed.TotalMilliseconds);
        }
    }
}
