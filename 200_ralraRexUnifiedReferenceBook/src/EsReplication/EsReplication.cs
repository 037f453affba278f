/*
 * Runs an automatic export to, or import from, the reference book through ReplicationHelper and
 * reports progress through System.Diagnostics.Trace. A session runs the helper in passes. Each
 * pass waits until the completion handler clears IsRunning. A pass whose current step reaches the
 * packet size is cancelled and then restarted. Progress events go to EsReplicationLogger, which
 * counts rows per step and queues label, window, file and progress messages on four background
 * workers. Those workers write typed message objects to Trace, and listeners such as
 * EsFileTraceListener pick out the kind they handle. When Run ends, the logger is disposed and the
 * session's row total is recorded through ES_BL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using WrClientLib;
using ralraRex.UnifiedReferenceBook.BusinessLogics;

namespace ralraRex.UnifiedReferenceBook.EsReplication
{
    /// <summary>
    /// Sends to the configured logger only the text of EsFileMessage objects; plain strings and
    /// every other message type are dropped.
    /// </summary>
    public class EsFileTraceListener : TraceListener
    {
        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }

        public override void Write(Object message)
        {
            // Forwarded to the object overload so that Write and WriteLine filter messages the
            // same way.
            WriteLine(message);
        }

        public override void WriteLine(Object message)
        {
            EsFileMessage typedMessage = message as EsFileMessage;
            if (typedMessage == null)
                return;
            if (!EsReplicationConfiguration.IsFilled(typedMessage.Message))
                return;
            EsReplicationConfiguration.Logger.Trace(typedMessage.Message);
        }
    }

    /// <summary>
    /// Base for export and import. Run drives the session to its end, and each pass calls
    /// ConcurrentMethods.Wait with a predicate on IsRunning, which only ReplicationCompleted
    /// clears.
    /// </summary>
    public abstract class EsReplicationSession
    {
        private ReplicationHelper _remoteSession;
        private readonly bool _isExport;
        /// <summary>
        /// A bool cannot be locked, so each flag lives in a one-element array that also serves as
        /// its lock object. The flags are shared between the helper's event handlers and the loop
        /// in Run.
        /// </summary>
        private readonly bool[] _isRunning = new bool[1];
        private readonly bool[] _isPacket = new bool[1];
        private readonly EsReplicationLogger _logger = new EsReplicationLogger();
        /// <summary>
        /// Set by ReplicationCompleted when the helper reports an error; cleared at the start of
        /// Run and checked after each pass.
        /// </summary>
        private bool _failed;

        protected EsReplicationSession(bool isExport)
        {
            _isExport = isExport;
        }

        public bool IsRunning
        {
            get
            {
                lock (_isRunning)
                    return _isRunning[0];
            }
            private set
            {
                lock (_isRunning)
                    _isRunning[0] = value;
            }
        }

        private bool IsPacket
        {
            get
            {
                lock (_isPacket)
                    return _isPacket[0];
            }
            set
            {
                lock (_isPacket)
                    _isPacket[0] = value;
            }
        }

        /// <summary>
        /// Cancels only the helper of the current pass. If IsPacket is false, ReplicationCompleted
        /// logs this as a stop by the user, and Run starts no further pass.
        /// </summary>
        public void Cancel()
        {
            if(_remoteSession != null)
                _remoteSession.Cancel();
        }

        public static EsReplicationSession Export()
        {
            return new EsReplicationExport();
        }

        public static EsReplicationSession Import()
        {
            return new EsReplicationImport();
        }

        /// <summary>
        /// Records the outcome as state IMP_OK with error 0, or IMP_ERR with error 1. An exception
        /// is recorded the same way and then rethrown.
        /// </summary>
        public void Run()
        {
            string state = "IMP_OK";
            int error = 0;
            _failed = false;
            try
            {
                RunInternal();
                // IsPacket is set only when a packet filled up and the helper was cancelled; a
                // session that ends without filling a packet clears it and the loop stops.
                // A remote error also stops the loop.
                while (IsPacket && !_failed)
                {
                    RunInternal();
                }
                if (_failed)
                {
                    state = "IMP_ERR";
                    error = 1;
                }
            }
            #region Обработка ошибки
            catch (Exception)
            {
                state = "IMP_ERR";
                error = 1;
                throw;
            }
            #endregion
            finally
            {
                // Disposing stops the logger's queue workers only after they have drained the
                // messages already queued.
                _logger.Dispose();
                // The total includes only steps that were closed, either by a later description or
                // by the completion message.
                ES_BL.Instance.LogSessionImport(state, _logger.GetTotal(), error);
            }
        }

        /// <summary>
        /// Each pass builds a new helper and subscribes to it, replacing _remoteSession, so Cancel
        /// always acts on the newest helper.
        /// </summary>
        private void RunInternal()
        {
            _remoteSession = new ReplicationHelper(EsReplicationConfiguration.ClientCode,
                                                   "",
                                                   EsReplicationConfiguration.ConnectionString,
                                                   "EF2",
                                                   EsReplicationConfiguration.ClientVersion);
            EsReplicationConfiguration.ConfigureWebService(_remoteSession.Service);
            _remoteSession.ReplicationHelperEvent += ReplicationRunning;
            _remoteSession.ReplicationCompleted += ReplicationCompleted;

            // The flags are set before the helper starts, so even a completion raised early clears
            // IsRunning and ends the wait below.
            IsRunning = true;
            IsPacket = false;
            // Clearing the description set lets step names seen in an earlier packet be counted
            // again in this pass.
            _logger.ResetDescriptions();

            string message = _isExport ? "Автоматическая выгрузка данных в единый справочник" : "Автоматическая загрузка данных из единого справочника";
            _logger.ToFile(message);
            _logger.ToWindow(message);

            if (_isExport)
                _remoteSession.StartReplicationExport();
            else
                _remoteSession.StartReplicationImport();

            ConcurrentMethods.Wait(() => IsRunning);
        }

        /// <summary>
        /// A filled description marks the start of a new step; otherwise the event carries a row
        /// count. Suppose PacketSize is 1000 and increments of 400, 400 and 300 arrive: the step's
        /// count reaches 1100. The pass is then flagged as a packet and its helper cancelled, which
        /// makes Run start another pass.
        /// </summary>
        private void ReplicationRunning(object sender, ReplicationHelper.ReplicationHelperEventArgs args)
        {
            string description = args.Description;
            if (EsReplicationConfiguration.IsFilled(description))
            {
                _logger.ProcessReplicationEvent(description);
                return;
            }
            int total = _logger.ProcessReplicationEvent(args.Rows);
            if (total < EsReplicationConfiguration.PacketSize)
                return;
            ReplicationHelper session = (ReplicationHelper)sender;
            IsPacket = true;
            session.Cancel();
        }

        /// <summary>
        /// Logs the outcome for errors, user cancellations and normal completion; a cancellation
        /// caused by a full packet logs nothing. Each branch passes its message to
        /// ProcessReplicationEvent, which closes the current step and adds its rows to the total.
        /// IsRunning is cleared in every case to release the wait in RunInternal.
        /// </summary>
        private void ReplicationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if(e.Error != null)
            {
                string message = e.Error.Message;
                _failed = true;
                _logger.ProcessReplicationEvent("Ошибка автоматического обмена данными с единым справочником");
                _logger.ToFile("Ошибка автоматического обмена данными с единым справочником");
                _logger.ToLabel("Ошибка автоматического обмена данными с единым справочником");
                _logger.ToWindow("Ошибка автоматического обмена данными с единым справочником");
                if(EsReplicationConfiguration.IsFilled(message))
                {
                    _logger.ToFile(message);
                    // The window copy drops the "Server was unable to process request." prefix and
                    // the "--->" markers; the file gets the full text.
                    _logger.ToWindow(message.Replace("Server was unable to process request.", string.Empty).Replace("--->", string.Empty));
                }
            }
            else if (e.Cancelled && !IsPacket)
            {
                string message = _isExport ? "Автоматическая выгрузка данных в единый справочник прервана пользователем" : "Автоматическая загрузка данных из единого справочника прервана пользователем";
                _logger.ProcessReplicationEvent(message);
                _logger.ToFile(message);
                _logger.ToLabel(message);
                _logger.ToWindow(message);
            }
            else if(!IsPacket)
            {
                string message = _isExport ? "Автоматическая выгрузка данных в единый справочник завершена" : "Автоматическая загрузка данных из единого справочника завершена";
                _logger.ProcessReplicationEvent(message);
                _logger.ToFile(message);
                _logger.ToLabel(message);
                _logger.ToWindow(message);
            }
            IsRunning = false;
        }
    }

    /// <summary>
    /// Export and Import differ only in the flag that chooses StartReplicationExport or
    /// StartReplicationImport and the texts of the messages.
    /// </summary>
    public class EsReplicationExport : EsReplicationSession
    {
        public EsReplicationExport()
            :base(true)
        {
        }
    }

    public class EsReplicationImport : EsReplicationSession
    {
        public EsReplicationImport()
            :base(false)
        {
        }
    }

    /// <summary>
    /// Base of the payloads written to Trace; listeners tell them apart by their type.
    /// </summary>
    public abstract class EsTypedMessage
    {
        public readonly string Message;

        protected EsTypedMessage(string message)
        {
            // Null becomes empty, and surrounding spaces, tabs and line breaks are trimmed, so
            // text made only of whitespace ends up empty.
            Message = (message ?? string.Empty).Trim(' ', '\t', '\r', '\n');
        }

        /// <summary>
        /// Returns an empty string, so listeners that write only ToString, as the base
        /// TraceListener.WriteLine(object) does, output none of the payload.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        public static EsTypedMessage ToFile(string message)
        {
            return new EsFileMessage(message);
        }

        public static EsTypedMessage ToWindow(string message, bool clear = false)
        {
            return new EsWindowMessage(message, clear);
        }

        public static EsTypedMessage ToLabel(string message)
        {
            return new EsLabelMessage(message);
        }

        public static EsTypedMessage ToProgress(long current, long max)
        {
            return new EsProgressMessage(current, max);
        }
    }

    public class EsFileMessage : EsTypedMessage
    {
        public EsFileMessage(string message)
            :base(message)
        {
        }
    }

    public class EsLabelMessage : EsTypedMessage
    {
        public EsLabelMessage(string message)
            :base(message)
        {
        }
    }

    public class EsWindowMessage : EsTypedMessage
    {
        /// <summary>
        /// Carried for listeners; the logger's WindowTask always leaves it false.
        /// </summary>
        public readonly bool Clear;

        public EsWindowMessage(string message, bool clear)
            :base(message)
        {
            Clear = clear;
        }
    }

    public class EsProgressMessage : EsTypedMessage
    {
        public readonly long Current;
        public readonly long Max;

        public EsProgressMessage(long current, long max)
            :base(string.Empty)
        {
            Current = current;
            Max = max;
        }
    }

    /// <summary>
    /// Counts rows per replication step and sends messages through four queues, one per output,
    /// each with its own worker. Order holds within one output but not across outputs. The step
    /// counters change under the lock on _descriptions.
    /// </summary>
    public class EsReplicationLogger : IDisposable
    {
        private readonly EsReplicationQueue _progressQueue;
        private readonly EsReplicationQueue _windowQueue;
        private readonly EsReplicationQueue _labelQueue;
        private readonly EsReplicationQueue _fileQueue;
        private readonly HashSet<string> _descriptions;
        /// <summary>
        /// The current step's description, the rows counted for it, the cycling progress value, and
        /// the rows of all closed steps.
        /// </summary>
        private string _description;
        private int _rowcount;
        private int _loaded;
        private int _total;

        public EsReplicationLogger()
        {
            _progressQueue = new EsReplicationQueue();
            _windowQueue = new EsReplicationQueue();
            _labelQueue = new EsReplicationQueue();
            _fileQueue = new EsReplicationQueue();
            _descriptions = new HashSet<string>();
        }

        /// <summary>
        /// Errors are logged and swallowed, so a failure here does not propagate into the
        /// replication event handlers.
        /// </summary>
        public void ProcessReplicationEvent(string description)
        {
            if (!EsReplicationConfiguration.IsFilled(description))
                return;
            try
            {
                TryProcessReplicationEvent(description);
            }
            #region Обработка ошибки
            catch(Exception ex)
            {
                EsReplicationConfiguration.Logger.Error(ex);
            }
            #endregion
        }

        /// <summary>
        /// Closes the current step: ends its progress bar and, if a step was open, logs
        /// "description, строк: N". It then makes the new description current and adds N to the
        /// total. For example, step A with 250 rows followed by description B logs "A, строк: 250"
        /// and raises the total by 250.
        /// </summary>
        private void TryProcessReplicationEvent(string description)
        {
            lock (_descriptions)
            {
                // Each distinct description is handled once per packet; a step whose text repeats
                // later in the same packet is not counted again.
                if (_descriptions.Contains(description))
                    return;
                _descriptions.Add(description);

                ProgressEnd();
                if (EsReplicationConfiguration.IsFilled(_description))
                {
                    string message = string.Format("{0}, строк: {1}", _description, _rowcount);

                    ToLabel(FormatLabel(message));
                    ToWindow(message);
                    ToFile(message);
                }

                _description = description;
                _total += _rowcount;
                _rowcount = 0;
                _loaded = 0;
            }
        }

        /// <summary>
        /// Rows are ignored until a description is current, and counts of zero or less are ignored.
        /// The return value is the current step's running count, not the session total, and the
        /// session compares it with PacketSize.
        /// </summary>
        public int ProcessReplicationEvent(int rowcount)
        {
            if (!EsReplicationConfiguration.IsFilled(_description))
                return 0;
            if (rowcount <= 0)
                return 0;
            lock (_descriptions)
            {
                _rowcount += rowcount;
                string message = string.Format("{0}, строк: {1}", _description, _rowcount);

                ToLabel(FormatLabel(message));
                ProgressTick();
                return _rowcount;
            }
        }

        /// <summary>
        /// Keeps the text before the first CRLF, so "A\r\nB, строк: 5" becomes "A". Text with no
        /// CRLF, or starting with one, is returned whole.
        /// </summary>
        private string FormatLabel(string label)
        {
            if (!EsReplicationConfiguration.IsFilled(label))
                return label;
            int positionOfNewLine = label.IndexOf("\r\n", StringComparison.Ordinal);
            if (positionOfNewLine <= 0)
                return label;
            return label.Substring(0, positionOfNewLine);
        }

        public int GetTotal()
        {
            return _total;
        }

        /// <summary>
        /// Called at the start of every pass.
        /// </summary>
        public void ResetDescriptions()
        {
            lock (_descriptions)
                _descriptions.Clear();
        }

        #region Обработка очередей

        /// <summary>
        /// A first-in, first-out list with one consumer. The constructor starts a single worker
        /// through the delegate's BeginInvoke on the thread pool.
        /// </summary>
        private class EsReplicationQueue : IDisposable
        {
            private bool _isRunning;
            private readonly List<EsReplicationLoggerTask> _tasks = new List<EsReplicationLoggerTask>();

            public EsReplicationQueue()
            {
                try
                {
                    if (_isRunning)
                        return;
                    _isRunning = true;
                    Action asyncMethod = BeginProcessing;
                    asyncMethod.BeginInvoke(EndProcessing, asyncMethod);
                }
                #region Обработка ошибки
                catch (Exception ex)
                {
                    EsReplicationConfiguration.Logger.Error(ex);
                }
                #endregion
            }

            /// <summary>
            /// Takes one task at a time under the lock and runs it outside the lock, so producers
            /// are not held up while a listener writes. When the list is empty it sleeps 777 ms. It
            /// exits only once disposed and empty, so messages queued before Dispose are still
            /// written.
            /// </summary>
            private void BeginProcessing()
            {
                try
                {
                    while (true)
                    {
                        EsReplicationLoggerTask task = null;
                        lock (_tasks)
                        {
                            if (_tasks.Count > 0)
                            {
                                task = _tasks[0];
                                _tasks.RemoveAt(0);
                            }
                        }
                        if (task != null)
                        {
                            task.Execute();
                        }
                        else
                        {
                            if (!_isRunning)
                                break;
                            Thread.Sleep(777);
                        }
                    }
                }
                #region Обработка ошибки
                catch (Exception ex)
                {
                    EsReplicationConfiguration.Logger.Error(ex);
                }
                #endregion
            }

            /// <summary>
            /// EndInvoke completes the asynchronous call started in the constructor.
            /// </summary>
            private void EndProcessing(IAsyncResult asyncResult)
            {
                try
                {
                    Action asyncMethod = (Action)asyncResult.AsyncState;
                    asyncMethod.EndInvoke(asyncResult);
                }
                #region Обработка ошибки
                catch (Exception ex)
                {
                    EsReplicationConfiguration.Logger.Error(ex);
                }
                #endregion
            }

            public void AddTask(EsReplicationLoggerTask task)
            {
                lock (_tasks)
                    _tasks.Add(task);
            }

            /// <summary>
            /// Only signals the worker, which stops after draining the list.
            /// </summary>
            public void Dispose()
            {
                _isRunning = false;
            }
        }

        /// <summary>
        /// Each task writes one typed message to Trace when its queue runs it.
        /// </summary>
        private abstract class EsReplicationLoggerTask
        {
            public abstract void Execute();
        }

        private class LabelTask : EsReplicationLoggerTask
        {
            private readonly string _message;

            public LabelTask(string message)
            {
                _message = message;
            }

            public override void Execute()
            {
                Trace.WriteLine(EsTypedMessage.ToLabel(_message));
            }
        }

        private class WindowTask : EsReplicationLoggerTask
        {
            private readonly string _message;

            public WindowTask(string message)
            {
                _message = message;
            }

            public override void Execute()
            {
                Trace.WriteLine(EsTypedMessage.ToWindow(_message));
            }
        }

        private class FileTask : EsReplicationLoggerTask
        {
            private readonly string _message;

            public FileTask(string message)
            {
                _message = message;
            }

            public override void Execute()
            {
                Trace.WriteLine(EsTypedMessage.ToFile(_message));
            }
        }

        private class ProgressTickTask : EsReplicationLoggerTask
        {
            private readonly int _loaded;

            public ProgressTickTask(int loaded)
            {
                _loaded = loaded;
            }

            /// <summary>
            /// Reports the value as a percentage of 100.
            /// </summary>
            public override void Execute()
            {
                Trace.WriteLine(EsTypedMessage.ToProgress(_loaded, 100L));
            }
        }

        private class ProgressStartTask : EsReplicationLoggerTask
        {
            public override void Execute()
            {
                Trace.WriteLine(EsTypedMessage.ToProgress(0L, 100L));
            }
        }

        private class ProgressEndTask : EsReplicationLoggerTask
        {
            public override void Execute()
            {
                Trace.WriteLine(EsTypedMessage.ToProgress(100L, 100L));
            }
        }

        #endregion
        #region Обработка событий

        /// <summary>
        /// These methods only queue; the text reaches listeners later, on that output's worker.
        /// </summary>
        public void ToLabel(string message)
        {
            _labelQueue.AddTask(new LabelTask(message));
        }

        public void ToWindow(string message)
        {
            _windowQueue.AddTask(new WindowTask(message));
        }

        public void ToFile(string message)
        {
            _fileQueue.AddTask(new FileTask(message));
        }

        #endregion
        #region Обработка прогресса

        public void ProgressEnd()
        {
            _progressQueue.AddTask(new ProgressEndTask());
        }

        /// <summary>
        /// Produces 10, 20 and so on up to 100, then wraps to 0 on the eleventh tick, so the bar
        /// cycles while rows arrive with no known end.
        /// </summary>
        private void ProgressTick()
        {
            _loaded += 10;
            if (_loaded > 100)
                _loaded = 0;
            _progressQueue.AddTask(new ProgressTickTask(_loaded));
        }

        #endregion

        /// <summary>
        /// Stops all four workers; each still runs the tasks already in its list.
        /// </summary>
        public void Dispose()
        {
            _progressQueue.Dispose();
            _windowQueue.Dispose();
            _labelQueue.Dispose();
            _fileQueue.Dispose();
        }
    }
}
