/*
 * Runs GTINTask objects in two loops over shared static collections. AddTask puts a task into
 * Executables. The first loop executes it and adds it to Selectables. The second loop adds it back
 * to Executables unless it is terminated, in which case its EndInfo is traced. StartProcessing
 * starts both loops, at most once.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.BaseProcesses;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public static class GTINProcessor2
    {
        private const Int32 PeriodMilliseconds = 999;

        private static readonly ConcurrentCollection<GTINTask> Executables = new ConcurrentCollection<GTINTask>();

        private static readonly ConcurrentCollection<GTINTask> Selectables = new ConcurrentCollection<GTINTask>();

        /// <summary>
        /// The one-element array is both the lock object and a tri-state flag: null means no start
        /// attempt yet, true a successful start and false a failed one.
        /// </summary>
        private static readonly Boolean?[] IsRunningHolder = new Boolean?[1];

        public static Boolean IsRunning
        {
            get
            {
                var lockTaken = false;

                try
                {
                    Monitor.Enter(IsRunningHolder, ref lockTaken);

                    // Reads false before any start and after a failed start. StartProcessing runs
                    // on a pool task, so a read taken soon after the call can be false while the
                    // start is still pending.
                    return IsRunningHolder[0].HasValue && IsRunningHolder[0] == true;
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(IsRunningHolder);
                }
            }
        }

        public static void StartProcessing() => Task.Factory.StartNew(() =>
        {
            var lockTaken = false;

            try
            {
                Monitor.Enter(IsRunningHolder, ref lockTaken);

                // The HasValue check lets only the first call attempt a start. After a failure the
                // false value stays, so later calls do not retry.
                if (!IsRunningHolder[0].HasValue) IsRunningHolder[0] = TryStartProcessing();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(IsRunningHolder);
            }
        });

        static Boolean TryStartProcessing()
        {
            try
            {
                GTINUtils.PrepareFriendlyFault(Kz.Guard,
                    new[] {"ralraRex.Kiz.Processes.dll", "ralraRex.Kiz.Presentations.dll"});

                BeginProcessing();

                return true;
            }
            catch (Exception e)
            {
                // The value GTINGuard.Catch returns becomes the running flag.
                return GTINGuard.Catch<Boolean>(Kz.Guard, e);
            }
        }

        static void BeginProcessing()
        {
            Kz.Async.RunInfinity(PeriodMilliseconds, Executables, x =>
            {
                Execute(x);

                Selectables.Add(x);
            });

            // 499 ms, about half of the 999 ms period, passes between starting the two loops.
            Kz.Async.Wait(499);

            Kz.Async.RunInfinity(PeriodMilliseconds, Selectables, x =>
            {
                if (!x.IsTerminated) Executables.Add(x);
                else GTINUtils.Trace(Kz.Log, x.EndInfo);
            });
        }

        static void Execute(GTINTask task)
        {
            try
            {
                // A disabled task is not run, but the caller still adds it to Selectables, so it
                // is re-queued until it is terminated.
                if (!task.Enabled()) return;

                GTINUtils.Trace(Kz.Log, task.RunInfo);

                task.Execute();
            }
            catch (Exception e)
            {
                ((ITerminable) task).Terminate();

                // A failure terminates the task, so the second loop traces it instead of
                // re-queuing it. The cast throws InvalidCastException if the task does not
                // implement ITerminable. The exception is handled on a separate task.
                Task.Factory.StartNew(() => Catch(task, e));
            }
        }

        static void Catch(GTINTask task, Exception e)
        {
            var ex = e as GTINException;

            // GTINException instances are dropped silently. Any other exception is wrapped and
            // written to Trace.
            if (ex != null) return;

            ex = new GTINException(e);

            Trace.WriteLine(ex);
        }

        public static void AddTask(GTINTask task) => Executables.Add(task);
    }
}
