/*
 * Runs delegates as background tasks and turns their exceptions into errors for the user. Each Run
 * overload records a stack trace on the calling thread before starting the task. If the delegate
 * or the awaited task throws, Catch wraps the exception into a traced GTINException. When a
 * friendly text exists for the method that called Run, Catch instead builds a
 * GTINExceptionFriendly carrying that text formatted with the caller's arguments; FindMethod
 * locates that method and FormatMethodName normalizes its name. The remaining members block on
 * tasks, guard a shared AsyncLock holder (filling it lazily on first use), and repeat parallel
 * work over a collection on a long-running task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;
using IAsyncExpander = ralraRex.Kiz.Extensions.Bases.Kz.IAsyncExpander;

#pragma warning disable 4014

namespace ralraRex.Kiz.Processes.BaseProcesses {
    /// <summary>
    ///     Конструкции для захвата исключения и отображения пользователю подготовленного сообщения об ошибки.
    ///     <example>
    ///         PROCESS().Run(() =>
    ///         {
    ///         PROCESS().InitLogMessages();
    ///         PROCESS().InitLogExceptions();
    ///         });
    ///     </example>
    /// </summary>
    /// <example>
    ///     PROCESS().Run(() =>
    ///     {
    ///     PROCESS().InitLogMessages();
    ///     PROCESS().InitLogExceptions();
    ///     });
    /// </example>
    public static class GTINAsync {
        /// <summary>
        /// Holds the namespace-qualified name ending in "GTINAsync.Run". FindMethod uses it as a
        /// substring marker for the first frame belonging to Run, so that it can take the frame
        /// after it as Run's caller.
        /// </summary>
        private static readonly string GTINAsyncRunMethodName = string.Format("{0}.Run", typeof (GTINAsync).FullName);

        /// <summary>Выполнение асинхронного задания с возвратом исключений.</summary>
        /// <param name="friendlyFaultArgs">Аргументы обертки исключения.</param>
        /// <param name="action">Задание, которое необходимо выполискрить.</param>
        /// <example>
        ///     PROCESS().Run(() =>
        ///     {
        ///     PROCESS().InitLogMessages();
        ///     PROCESS().InitLogExceptions();
        ///     });
        /// </example>
        public static async Task Run(this IAsyncExpander exp, Action action = null,
                                     params object[] friendlyFaultArgs) {
            // Declared outside the try so the catch can pass whatever trace was captured; it stays
            // null only if the StackTrace constructor itself throws.
            StackTrace stackTrace = null;
            try {
                // Captured here, on the calling thread before the task starts, so the trace still
                // contains the caller of Run; a trace taken inside the task would show only the
                // worker thread's frames.
                stackTrace = new StackTrace();
                // TryFunc converts a failure inside the task, and awaiting rethrows that converted
                // exception here. Catch then sees it a second time and returns it unchanged.
                await Task.Factory.StartNew(TryFunc(false,
                                                    action,
                                                    stackTrace, friendlyFaultArgs));
            } catch (Exception exception) {
                // Throws what Catch returns rather than the caught exception, so callers receive
                // the friendly or logging wrapper; this overload behaves like ignoreErrors false.
                throw Catch(exception,
                            stackTrace, friendlyFaultArgs);
            }
        }

        /// <summary>Выполнение асинхронного задания с возвратом исключений.</summary>
        /// <param name="ignoreErrors">
        ///     Признак игнорирования возможной ошибки (true - вернуть ошибку без формарования сообщения
        ///     пользователю, false - вернуть ошибку с сообщением пользователю).
        /// </param>
        /// <param name="friendlyFaultArgs">Аргументы обертки исключения.</param>
        /// <param name="action">Задание, которое необходимо выполискрить.</param>
        /// <example>
        ///     PROCESS().Run(() =>
        ///     {
        ///     PROCESS().InitLogMessages();
        ///     PROCESS().InitLogExceptions();
        ///     });
        /// </example>
        public static async Task Run(this IAsyncExpander exp,
                                     bool ignoreErrors, Action action = null,
                                     params object[] friendlyFaultArgs) {
            StackTrace stackTrace = null;
            try {
                stackTrace = new StackTrace();
                await Task.Factory.StartNew(TryFunc(ignoreErrors,
                                                    action,
                                                    stackTrace,
                                                    friendlyFaultArgs));
            } catch (Exception exception) {
                // With ignoreErrors true, the awaited exception is rethrown as is, so the caller
                // gets the delegate's raw failure with no trace output and no friendly text.
                throw Catch(ignoreErrors,
                            exception,
                            stackTrace, friendlyFaultArgs);
            }
        }

        /// <summary>
        /// Wraps the delegate so its exception is converted inside the task itself, using the trace
        /// Run captured on the calling thread; StartNew runs the returned Action.
        /// </summary>
        private static Action TryFunc(bool ignoreErrors, Action func,
                                      StackTrace stackTrace, params object[] friendlyFaultArgs) {
            return () =>
                   {
                       try {
                           // With the default null action, this call throws NullReferenceException
                           // inside the task, which is then converted like any other failure.
                           func();
                       } catch (Exception exception) {
                           throw Catch(ignoreErrors, exception,
                                       stackTrace, friendlyFaultArgs);
                       }
                   };
        }

        /// <summary>Выполнение асинхронного задания с возвратом исключений.</summary>
        /// <param name="friendlyFaultArgs">Аргументы обертки исключения.</param>
        /// <param name="func">Задание, которое необходимо выполискрить.</param>
        /// <example>
        ///     PROCESS().Run(() =>
        ///     {
        ///     PROCESS().InitLogMessages();
        ///     PROCESS().InitLogExceptions();
        ///     });
        /// </example>
        public static async Task<T> Run<T>(this IAsyncExpander exp,
                                           Func<T> func, params object[] friendlyFaultArgs) {
            StackTrace stackTrace = null;
            try {
                stackTrace = new StackTrace();
                // Yields func's result once the task completes; if func throws, no value is
                // produced and the converted exception reaches the catch below through the await.
                return await Task.Factory.StartNew(TryFunc(false, func,
                                                           stackTrace,
                                                           friendlyFaultArgs));
            } catch (Exception exception) {
                throw Catch(exception,
                            stackTrace, friendlyFaultArgs);
            }
        }

        /// <summary>Выполнение асинхронного задания с возвратом исключений.</summary>
        /// <param name="ignoreErrors">
        ///     Признак игнорирования возможной ошибки (true - вернуть ошибку без формарования сообщения
        ///     пользователю, false - вернуть ошибку с сообщением пользователю).
        /// </param>
        /// <param name="friendlyFaultArgs">Аргументы обертки исключения.</param>
        /// <param name="func">Задание, которое необходимо выполискрить.</param>
        /// <example>
        ///     PROCESS().Run(() =>
        ///     {
        ///     PROCESS().InitLogMessages();
        ///     PROCESS().InitLogExceptions();
        ///     });
        /// </example>
        public static async Task<T> Run<T>(this IAsyncExpander exp, bool ignoreErrors,
                                           Func<T> func, params object[] friendlyFaultArgs) {
            StackTrace stackTrace = null;
            try {
                stackTrace = new StackTrace();
                return await Task.Factory.StartNew(TryFunc(ignoreErrors,
                                                           func,
                                                           stackTrace,
                                                           friendlyFaultArgs));
            } catch (Exception exception) {
                throw Catch(ignoreErrors,
                            exception,
                            stackTrace, friendlyFaultArgs);
            }
        }

        /// <summary>
        /// Generic counterpart of the Action wrapper; it returns func's result so that StartNew
        /// yields a Task&lt;T&gt;.
        /// </summary>
        private static Func<T> TryFunc<T>(bool ignoreErrors, Func<T> func,
                                          StackTrace stackTrace, params object[] friendlyFaultArgs) {
            return () =>
                   {
                       try {
                           return func();
                       } catch (Exception exception) {
                           throw Catch(ignoreErrors, exception,
                                       stackTrace,
                                       friendlyFaultArgs);
                       }
                   };
        }

        /// <summary>Выполнение асинхронного задания с возвратом исключений.</summary>
        /// <param name="func">Задание, которое необходимо выполискрить.</param>
        /// <example>
        ///     PROCESS().Loop(() =>
        ///     {
        ///     PROCESS().InitLogMessages();
        ///     PROCESS().InitLogExceptions();
        ///     });
        /// </example>
        public static T Wait<T>(this IAsyncExpander exp, Func<Task<T>> func,
                                bool ignoreErrors = false) {
            // Blocks the calling thread until func's task finishes and returns its result. func
            // itself is invoked inside a new task, so the task it returns is created on a worker
            // thread, and the caller blocks only on the outer task.
            var task = Task<T>.Factory.StartNew(() =>
                                                {
                                                    var innerTask =
                                                        func();
                                                    // If func returns null, innerTask.Wait() throws
                                                    // NullReferenceException, which the
                                                    // AggregateException catch does not take, so the
                                                    // outer task faults instead.
                                                    try {
                                                        // Wait reports a fault as an AggregateException. It
                                                        // is swallowed here so the fault is read from
                                                        // innerTask.Exception and handed, together with
                                                        // ignoreErrors, through With to Kz.Guard.Throw.
                                                        innerTask.Wait();
                                                    } catch (AggregateException) {
                                                    }
                                                    innerTask.Exception
                                                             .With(x => Kz.Guard
                                                                          .Throw(ignoreErrors, x));
                                                    // Result on a faulted task throws
                                                    // AggregateException, so a value comes back only
                                                    // when innerTask ran to completion.
                                                    return innerTask.Result;
                                                });
            try {
                // Same pattern for the outer task. Its fault, including anything thrown by
                // Kz.Guard.Throw inside it, is routed through task.Exception rather than escaping
                // as the AggregateException from Wait.
                task.Wait();
            } catch (AggregateException) {
            }
            task.Exception
                .With(x => Kz.Guard
                             .Throw(ignoreErrors, x));
            return task.Result;
        }

        /// <summary>Выполнение асинхронного задания с возвратом исключений.</summary>
        /// <param name="func">Задание, которое необходимо выполискрить.</param>
        /// <example>
        ///     PROCESS().Loop(() =>
        ///     {
        ///     PROCESS().InitLogMessages();
        ///     PROCESS().InitLogExceptions();
        ///     });
        /// </example>
        public static void Wait(this IAsyncExpander exp, Func<Task> func,
                                bool ignoreErrors = false) {
            // Version of the same two-level wait for tasks without a result; it returns once both
            // tasks have finished and any exceptions have gone to Kz.Guard.Throw.
            var task = Task.Factory.StartNew(() =>
                                                 {
                                                     var innerTask =
                                                         func();
                                                     try {
                                                         innerTask.Wait();
                                                     } catch (AggregateException) {
                                                     }
                                                     innerTask.Exception
                                                              .With(x => Kz.Guard
                                                                           .Throw(
                                                                               ignoreErrors,
                                                                               x));
                                                 });
            try {
                task.Wait();
            } catch (AggregateException) {
            }
            task.Exception
                .With(x => Kz.Guard
                             .Throw(ignoreErrors, x));
        }


        /// <summary>Ожидание заданного числа миллисекунд.</summary>
        /// <param name="milliseconds">Время ожидания в миллисекундах.</param>
        public static void Wait(this IAsyncExpander x, int milliseconds) {
            // Blocks the current thread. Thread.Sleep accepts Timeout.Infinite (-1) and throws
            // ArgumentOutOfRangeException for any other negative value.
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// With ignoreErrors true, the exception is returned unchanged; otherwise it goes through
        /// the converting overload below.
        /// </summary>
        private static Exception Catch(bool ignoreErrors, Exception exception, StackTrace stackTrace,
                                       params object[] args) {
            return ignoreErrors ? exception : Catch(exception, stackTrace, args);
        }

        /// <summary>
        /// Converts an exception for throwing. Any exception that is not a GTINException is wrapped
        /// in one, given its Description as Error, and written to Trace. Then, if a friendly text
        /// is found for Run's caller, a new GTINExceptionFriendly with that text and Error is
        /// returned; otherwise the GTINException is returned.
        /// </summary>
        private static Exception Catch(Exception exception, StackTrace stackTrace,
                                       params object[] args) {
            // This early return makes a second pass harmless: the exception converted inside the
            // task and rethrown by the await comes through here again.
            var existed = exception as GTINExceptionFriendly;
            if (existed != null) {
                return exception;
            }

            var logException = exception as GTINException;
            if (logException == null) {
                // An existing GTINException skips this block, so it is neither wrapped again nor
                // traced a second time.
                logException = new GTINException(exception);
                logException.Error = logException.Description;
                Trace.WriteLine(logException);
            }
            var displayFault = GetFault(stackTrace, args);
            if (displayFault == null) {
                return logException;
            }
            // The friendly exception carries only the two texts set here.
            existed = new GTINExceptionFriendly
                      {
                          ErrorFriendly = displayFault.Text,
                          Error = logException.Error
                      };

            Trace.WriteLine(displayFault);
            return existed;
        }

        /// <summary>
        /// Builds the user text in three steps, each of which can end with null: find Run's caller
        /// in the trace, normalize its name, and get a friendly text for it. The text is then
        /// formatted with args through Kz.Txt.Format.
        /// </summary>
        private static GTINDisplayFault GetFault(StackTrace stackTrace, params object[] args) {
            var methodName = FindMethod(stackTrace);
            if (string.IsNullOrWhiteSpace(methodName)) {
                return null;
            }
            methodName = FormatMethodName(methodName);
            if (string.IsNullOrWhiteSpace(methodName)) {
                return null;
            }

            // The lookup uses the normalized name, such as "Ns.Orders.Save"; a blank result means
            // no friendly message, and Catch falls back to the GTINException.
            var friendlyFault = Kz.Guard.GetFriendlyFault(methodName);
            if (string.IsNullOrWhiteSpace(friendlyFault)) {
                return null;
            }

            friendlyFault =
                Kz.Txt.Format(friendlyFault,
                              args);
            return new GTINDisplayFault(friendlyFault);
        }

        /// <summary>
        /// Turns a name built from a nested type into Type.Method form. Example:
        /// "Ns.Orders+&lt;Save&gt;d__3.MoveNext" contains "+&lt;", and its first "&gt;" follows
        /// "Save". Cutting there gives "Ns.Orders+&lt;Save", and replacing "+&lt;" gives
        /// "Ns.Orders.Save". Names without "+&lt;" or without "&gt;" come back unchanged.
        /// </summary>
        private static string FormatMethodName(string methodName) {
            if (string.IsNullOrWhiteSpace(methodName)) {
                return methodName;
            }
            if (!methodName.Contains("+<")) {
                return methodName;
            }
            var argsStartIndex = methodName.IndexOf(">", StringComparison.Ordinal);
            if (argsStartIndex < 0) {
                return methodName;
            }
            methodName = methodName.Substring(0, argsStartIndex);
            return methodName.Replace("+<", ".");
        }

        /// <summary>
        /// Walks the frames upward, building "FullTypeName.MethodName" for each frame whose method
        /// and reflected type are both known; frames missing either are skipped. The first name
        /// containing the Run marker sets findCompleted, and the next usable frame is returned as
        /// the caller.
        /// </summary>
        private static string FindMethod(StackTrace stack) {
            var findStart = 0;
            var findCompleted = false;
            var methodName = string.Empty;
            while (true) {
                // findStart is compared before it is incremented, so the first frame read is index
                // 1 and frame 0 is not examined.
                if (findStart++ >= stack.FrameCount) {
                    return null;
                }
                var previewMethod = stack.GetFrame(findStart)
                                         .GetMethod();
                if (previewMethod == null) {
                    continue;
                }
                if (previewMethod.ReflectedType == null) {
                    continue;
                }
                methodName =
                    string.Format("{0}.{1}",
                                  previewMethod.ReflectedType
                                               .FullName,
                                  previewMethod.Name);
                // After the first match, the very next usable frame is returned, even if its name
                // also contains the marker.
                if (!findCompleted && methodName.Contains(GTINAsyncRunMethodName)) {
                    findCompleted = true;
                } else if (findCompleted) {
                    break;
                }
            }

            return methodName;
        }

        /// <summary>
        ///     Read of value.
        /// </summary>
        public static T ReadOne<T>(this IAsyncExpander exp, AsyncLock<T> holder) {
            // Locks the holder object itself with Monitor. lockTaken lets the finally release the
            // lock only if Enter actually acquired it.
            bool lockTaken = false;
            try {
                Monitor.Enter(holder,
                              ref lockTaken);
                
                return holder.Value;
            } finally {
                if (lockTaken) {
                    Monitor.Exit(holder);
                }
            }
        }
        /// <summary>
        ///     Write one the value.
        /// </summary>
        public static void WriteOne<T>(this IAsyncExpander exp, AsyncLock<T> holder,T value) {
            bool lockTaken = false;
            try {
                Monitor.Enter(holder,
                              ref lockTaken);

                // The assignment is made while holding the same Monitor lock on the holder that
                // ReadOne takes.
                holder.Value = value;
            } finally {
                if (lockTaken) {
                    Monitor.Exit(holder);
                }
            }
        }
     
        
        /// <summary>
        ///     Get one the value.
        /// </summary>
        public static async Task<T> GetOne<T>(this IAsyncExpander exp, AsyncLock<T> holder,
                                              Func<T> factory) where T : class {
            // Fills the holder lazily under its async lock, so concurrent callers wait and then
            // get the stored value instead of running factory again. The factory runs through Run,
            // so its exceptions are converted as in Run and leave Value unset; the using block
            // still releases the lock. A null result is stored but counts as unset, so the next
            // call runs factory again.
            using (await holder.LockAsync()) {
                if (holder.Value != null) {
                    return holder.Value;
                }
                holder.Value = await Run(null, factory);
                return holder.Value;
            }
        }

        /// <summary>
        ///     Get one the value.
        /// </summary>
        public static async Task<T> GetOne<T>(this IAsyncExpander exp, AsyncLock<T> holder,
                                              Func<Task<T>> factory) where T : class {
            // Same lazy fill, but the async factory is awaited directly, so its exceptions reach
            // the caller without conversion.
            using (await holder.LockAsync()) {
                if (holder.Value != null) {
                    return holder.Value;
                }
                holder.Value = await factory();
                return holder.Value;
            }
        }

        /// <summary>
        ///     Get one the value.
        /// </summary>
        public static async Task<T> GetOne<T>(this IAsyncExpander exp, AsyncLock<T?> holder, Func<T> factory)
            where T : struct {
            // Struct variant in which HasValue marks the slot as filled. After one successful
            // fill, every later call returns the stored value.
            using (await holder.LockAsync()) {
                if (holder.Value.HasValue) {
                    return holder.Value.Value;
                }
                // The T returned by Run always gives the nullable a value, so the .Value read
                // below cannot fail once this line completes.
                holder.Value = await Run(null, factory);
                return holder.Value.Value;
            }
        }

        /// <summary>
        ///     Get one the value.
        /// </summary>
        public static async Task<T> GetOne<T>(this IAsyncExpander exp, AsyncLock<T?> holder,
                                              Func<Task<T>> factory) where T : struct {
            using (await holder.LockAsync()) {
                if (holder.Value.HasValue) {
                    return holder.Value.Value;
                }
                holder.Value = await factory();
                return holder.Value.Value;
            }
        }

        /// <summary>
        ///     Запуск задания на выполнение в бесконечном цикле
        /// </summary>
        public static void RunInfinity<T>(this IAsyncExpander exp, int periodMilliseconds,
                                          IEnumerable<T> collection,
                                          Action<T> work) {
            // Passes a condition that always returns true, so the loop never ends; the call
            // returns at once and gives the caller no handle to the task.
            RunInfinity(null, periodMilliseconds, collection, work, () => true);
        }

        private static void RunInfinity<T>(this IAsyncExpander exp, int periodMilliseconds,
                                           IEnumerable<T> collection,
                                          Action<T> work,
                                          Func<bool> condition) {
            // LongRunning hints to the scheduler that the endless loop should get its own thread
            // instead of occupying a pool thread.
            Task.Factory.StartNew(() =>
                         {
                             while (condition()) {
                                 // Each pass processes all items in parallel and waits for them
                                 // all before sleeping; an exception from work is traced and the
                                 // loop goes on with the next pass.
                                 try {
                                     // collection is enumerated again on every pass, so changes
                                     // made to it between passes are picked up.
                                     Parallel.ForEach(collection, work);
                                 } catch (Exception exception) {
                                     Trace.WriteLine(exception);
                                 }
                                 // The pause comes after each pass. With periodMilliseconds of
                                 // 1000 and a pass that takes 300 ms, passes start about 1300 ms
                                 // apart.
                                 Wait(null, periodMilliseconds);
                             }
                         }, TaskCreationOptions.LongRunning);
        }
    }
}
