using System;
using System.Collections.Generic;
using System.Threading;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public static class GTINProcessor
    {
        private const int PeriodMilliseconds = 999;

        private static readonly List<GTINTask> Tasks = new List<GTINTask>();
        private static readonly List<GTINTask> RunningTasks = new List<GTINTask>();
        /// <summary>
        /// The single slot serves both as the lock object and as a tri-state flag: null means no
        /// start attempt yet, true means the loop thread began, false means the start attempt
        /// failed.
        /// </summary>
        private static readonly bool?[] IsRunningHolder = new bool?[] { default(bool?) };
        private static long _ticks;

        /// <summary>
        /// Обработчик есть запущен и работает
        /// </summary>
        public static bool IsRunning
        {
            get
            {
                lock (IsRunningHolder)
                {
                    return IsRunningHolder[0].HasValue && IsRunningHolder[0].Value;
                }
            }
        }

        /// <summary>
        /// Локальный обработчик запока процессов
        /// </summary>
        public static void StartProcessing()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                lock (IsRunningHolder)
                {
                    // Only the first call attempts a start; any later call, including one after a
                    // failed attempt, leaves the stored result unchanged.
                    if (!IsRunningHolder[0].HasValue)
                    {
                        IsRunningHolder[0] = TryStartProcessing();
                    }
                }
            });
        }

        /// <summary>
        /// Попытаться запустить обработчик
        /// </summary>
        /// <returns></returns>
        private static bool TryStartProcessing()
        {
            try
            {
                GTINUtils.PrepareFriendlyFault(Kz.Guard, "ralraRex.Kiz.Processes.dll", "ralraRex.Kiz.Presentations.dll");
                BeginProcessing();
                return true;
            }
            catch (Exception ex)
            {
                return GTINGuard.Catch<bool>(Kz.Guard, ex);
            }
        }

        /// <summary>
        /// Запустить обработчик на новом потоке
        /// </summary>
        private static void BeginProcessing()
        {
            new Thread(Processing) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Локальный обработчик запока процессов
        /// </summary>
        private static void Processing()
        {
            while (true)
            {
                // The counter is incremented once per pass, roughly once a second, so this exit is
                // reached only after an unreachable number of passes; the loop effectively runs
                // for the life of the process.
                if (Interlocked.Increment(ref _ticks) >= long.MaxValue)
                {
                    return;
                }

                // Обработка всех состояний для задач в очереди
                lock (Tasks)
                {
                    foreach (GTINTask task in Tasks)
                    {
                        // Each pass fires a separate pool task per queued item without waiting; an
                        // item whose previous run is still in progress is skipped.
                        lock (RunningTasks)
                        {
                            if (RunningTasks.Exists(t => ReferenceEquals(t, task)))
                            {
                                continue;
                            }

                            RunningTasks.Add(task);
                        }

                        System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                Execute(task);
                            }
                            finally
                            {
                                lock (RunningTasks)
                                {
                                    RunningTasks.RemoveAll(t => ReferenceEquals(t, task));
                                }
                            }
                        });
                    }
                }

                // The pause is counted from the end of dispatch, so passes are spaced at least 999
                // ms apart but not on a fixed schedule.
                Thread.Sleep(PeriodMilliseconds);
            }
        }

        /// <summary>
        /// Обработать состояния задачи
        /// </summary>
        private static void Execute(GTINTask task)
        {
            try
            {
                // A terminated task is removed and logged once; when it is queued again before
                // removal, the next pass may log its end again.
                if (task.IsTerminated)
                {
                    RemoveTask(task);
                    GTINUtils.Trace(Kz.Log, task.EndInfo);
                    return;
                }

                // Проверить наступил ли период работы над задачей
                if (!task.Enabled())
                {
                    return;
                }

                // Информация о запуске задачи
                GTINUtils.Trace(Kz.Log, task.RunInfo);

                // Выполнить агоритм задачи
                task.Execute();
            }
            catch (Exception ex)
            {
                // Ошибки необрабатываемые методом Execute
                if (!(ex is GTINException))
                {
                    // Можно сообщить ошибку по средствам трасировки:
                    System.Diagnostics.Trace.WriteLine(new GTINException(ex));
                }

                //Завершить задачу
                RemoveTask(task);
            }
        }

        /// <summary>
        /// Добавить выполнение задачи в очередь работ
        /// </summary>
        public static void AddTask(GTINTask task)
        {
            lock (Tasks)
            {
                // Identity, not equality, decides duplicates, so the same instance is queued at
                // most once while two equal instances may both be queued.
                if (IndexOf(task) == -1)
                {
                    Tasks.Add(task);
                }
            }
        }

        /// <summary>
        /// Удалить выполнение задачи из очереди работ
        /// </summary>
        private static void RemoveTask(GTINTask task)
        {
            ((ITerminable)task).Terminate();

            lock (Tasks)
            {
                var index = IndexOf(task);
                if (index > -1)
                {
                    Tasks.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Определите индекс объекта выполняющего работу
        /// </summary>
        private static int IndexOf(GTINTask task)
        {
            var index = 0;
            foreach (GTINTask t in Tasks)
            {
                if (ReferenceEquals(t, task))
                {
                    return index;
                }

                index++;
            }
                
            return -1;
        }
    }
}
