/*
 * Runs a delegate on a pool task and waits a bounded time for it. A result that arrives in time is
 * returned, an overrun becomes ConnectTimeoutException, and a DbException raised by the delegate
 * reaches the caller unwrapped.
 */
namespace ralraRex.ARMCasherNew
{
    using System.Data.Common;
    using System.Threading;
    using System.Threading.Tasks;
    using System;

    public static class AsyncWrapper
    {
        public static TimeSpan DefaultTimeout = TimeSpan.FromMilliseconds(900d);

        public static TResult InvokeAync<TResult>(Func<TResult> func, TimeSpan timeout)
        {
            var tokenSource = new CancellationTokenSource();
            var queryTask = Task<TResult>.Factory.StartNew(() =>
            {
                return func();
            }, tokenSource.Token);

            try
            {
                // Wait returns false on timeout, but if the task faulted it throws
                // AggregateException, which is handled below.
                queryTask.Wait(timeout);

                if (queryTask.IsCompleted)
                    return queryTask.Result;

                // Cancelling only stops a task that has not started yet, because func never reads
                // the token.
                tokenSource.Cancel();
                throw new ConnectTimeoutException($"Не удалось получить ответ за {timeout}");
            }
            catch (AggregateException ex)
            {
                foreach (Exception innerException in ex.InnerExceptions)
                {
                    // The first DbException found is rethrown bare. ConnectTimeoutException is not
                    // wrapped, so it is not caught here and passes straight out.
                    if (innerException is DbException db)
                        throw db;
                }
                throw;
            }
        }
    }
}
