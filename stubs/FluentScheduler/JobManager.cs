// Stand-in for FluentScheduler, which NuGet does not serve here: IJob and the scheduling calls that Global.asax.cs makes.
// A job runs on a timer (at once with ToRunNow); what a run throws is traced, so one failed run does not stop the site.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace FluentScheduler
{
    public interface IJob
    {
        void Execute();
    }

    public class Schedule
    {
        internal bool RunNow;
        internal TimeSpan Interval = Timeout.InfiniteTimeSpan;
        private int _every;

        public Schedule ToRunNow()
        {
            RunNow = true;
            return this;
        }

        public Schedule AndEvery(int interval)
        {
            _every = interval;
            return this;
        }

        public void Hours()
        {
            Interval = TimeSpan.FromHours(_every);
        }
    }

    public static class JobManager
    {
        private static readonly List<Timer> Timers = new List<Timer>();

        public static void AddJob<T>(Action<Schedule> schedule) where T : IJob, new()
        {
            var s = new Schedule();
            schedule(s);
            Timers.Add(new Timer(_ => Run<T>(), null, s.RunNow ? TimeSpan.Zero : s.Interval, s.Interval));
        }

        private static void Run<T>() where T : IJob, new()
        {
            try
            {
                new T().Execute();
            }
            catch (Exception e)
            {
                Trace.TraceError("Job {0} failed: {1}", typeof(T).Name, e);
            }
        }
    }
}
