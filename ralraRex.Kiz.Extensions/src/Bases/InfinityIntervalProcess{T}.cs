using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Бесконечное периодическое выполнение работы <typeparamref name="T"/> в фоновом потоке; одна работа
    /// каждого типа на процесс. Ошибка выполнения записывается в журнал и не прерывает цикл.
    /// </summary>
    public static class InfinityIntervalProcess<T> where T : IIntervalProcess, new()
    {
        static readonly object Sync = new object();
        static Task _task;

        /// <summary>Запущена ли работа.</summary>
        public static bool IsRunning
        {
            get
            {
                lock (Sync)
                {
                    return _task != null;
                }
            }
        }

        /// <summary>Запустить работу (повторный вызов ничего не делает).</summary>
        public static void Run()
        {
            lock (Sync)
            {
                if (_task != null)
                    return;

                var process = new T();
                _task = Task.Factory.StartNew(() => Loop(process), TaskCreationOptions.LongRunning);
            }
        }

        static void Loop(T process)
        {
            while (true)
            {
                try
                {
                    process.Execute();
                }
                catch (Exception exception)
                {
                    System.Diagnostics.Trace.WriteLine(GTINGuard.Raise(Kz.Guard, exception));
                }

                Thread.Sleep(Math.Max(process.PeriodMilliseconds, 100));
            }
        }
    }
}
