using System;
using System.Diagnostics;
using System.Threading;

namespace ELVABEXModels.Helpers
{
    public class HighResolutionTimerElapsedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Periodic timer on its own background thread, timed by a Stopwatch so that the period in
    /// milliseconds is kept more closely than the system timer allows.
    /// </summary>
    public class HighResolutionTimer
    {
        public event EventHandler<HighResolutionTimerElapsedEventArgs> Elapsed;

        /// <summary>
        /// Period in milliseconds.
        /// </summary>
        public float Interval { get; set; }

        Thread thread;

        public void Start()
        {
            if (thread != null)
            {
                return;
            }
            thread = new Thread(Run) { IsBackground = true, Priority = ThreadPriority.Highest };
            thread.Start();
        }

        void Run()
        {
            var watch = Stopwatch.StartNew();
            double next = Interval;
            while (true)
            {
                double wait = next - watch.Elapsed.TotalMilliseconds;
                if (wait > 1)
                {
                    Thread.Sleep((int)wait);
                    continue;
                }
                if (wait > 0)
                {
                    Thread.SpinWait(10);
                    continue;
                }
                Elapsed?.Invoke(this, new HighResolutionTimerElapsedEventArgs());
                // A late tick is not caught up with a burst; the next one comes a period later.
                next = Math.Max(next + Interval, watch.Elapsed.TotalMilliseconds);
            }
        }
    }
}
