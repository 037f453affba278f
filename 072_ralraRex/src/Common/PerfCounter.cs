/*
 * Times an interval with the Windows high-resolution counter: Start records the tick count, and
 * Finish reads it again.
 */
using System.Runtime.InteropServices;

namespace ralraRex.Common
{
    public struct PerfCounter
    {
        private long _start;

        public void Start()
        {
            _start = 0;
            QueryPerformanceCounter(ref _start);
        }

        public float Finish()
        {
            long stop = 0;
            QueryPerformanceCounter(ref stop);

            long freq = 0;
            QueryPerformanceFrequency(ref freq);
            // Elapsed ticks divided by ticks per second, so the result is in seconds; without
            // Start the count runs from zero.
            float microsecs = ((float)(stop - _start) / (float)freq);

            return microsecs;
        }

        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(ref long performanceCount);

        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(ref long frequency);
    }
}
