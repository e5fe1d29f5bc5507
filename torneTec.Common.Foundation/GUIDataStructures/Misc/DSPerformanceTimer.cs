using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace torneTec.Common.Foundation.GUIDataStructures.Misc
{
    /// <summary>
    /// Named run-time timers of the program: a timer runs from Init until Terminate, and
    /// GenerateReport writes the time each one has run so far.
    /// </summary>
    public static class DSPerformanceTimer
    {
        private static readonly Dictionary<string, Stopwatch> s_Timers = new Dictionary<string, Stopwatch>();

        /// <summary>Starts the timer of the name; a running timer of that name starts again.</summary>
        public static void Init(string name)
        {
            lock (s_Timers)
            {
                s_Timers[name] = Stopwatch.StartNew();
            }
        }

        /// <summary>Writes one line "name: elapsed" per timer to the file (replacing it).</summary>
        public static void GenerateReport(string fileName)
        {
            lock (s_Timers)
            {
                using (StreamWriter writer = new StreamWriter(fileName, false))
                {
                    foreach (KeyValuePair<string, Stopwatch> timer in s_Timers)
                    {
                        writer.WriteLine("{0}: {1}", timer.Key, timer.Value.Elapsed);
                    }
                }
            }
        }

        /// <summary>Stops and drops every timer.</summary>
        public static void Terminate()
        {
            lock (s_Timers)
            {
                foreach (Stopwatch watch in s_Timers.Values)
                {
                    watch.Stop();
                }
                s_Timers.Clear();
            }
        }
    }
}
