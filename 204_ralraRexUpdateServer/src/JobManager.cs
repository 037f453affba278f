/*
 * Runs stored jobs on a once-a-minute timer. It keeps one queue per job id, whose head is the run
 * in progress, and executes each run in its own AppDomainJobRunner. Each tick loads every job from
 * the JobStore and queues those whose cron matches the current time. QueueJob and RunQueuedJob
 * start the head of a queue, and OnJobComplete dequeues it, reports the finish and starts the next
 * run. Start must come first, because QueueJob refuses work unless the status is Running. Stop
 * moves to Stopping, and the status becomes Stopped only when the last queue empties, which
 * signals the handle returned by Stop and WaitStopped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Threading;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Класс для управления выполнением заданий
    /// </summary>
    public class JobManager
    {
        private readonly JobStore _jobStore;
        private readonly NotificationService _notificationService;
        private Timer _managerTimer;
        private JobManagerStatus _status;
        private readonly JobContext _context;
        /// <summary>
        /// Private parameterless delegate that hides System.Action inside this class; it lets
        /// runner.Dispose be invoked asynchronously with BeginInvoke.
        /// </summary>
        private delegate void Action();
        /// <summary>
        /// Keyed by job id. The head of each queue is the run currently executing, later entries
        /// wait, and a key exists only while its queue holds entries.
        /// </summary>
        private readonly Dictionary<string, Queue<Job>> _runningJobs;
        /// <summary>
        /// Holds at most one runner per job id: added just before a run starts and removed in
        /// OnJobComplete.
        /// </summary>
        private readonly Dictionary<string, AppDomainJobRunner> _runners;
        /// <summary>
        /// True when a task of the job reported an exception since the job's last TaskStart;
        /// service jobs are never recorded.
        /// </summary>
        private readonly Dictionary<string, bool> _jobErrors = new Dictionary<string, bool>();
        /// <summary>
        /// Signalled exactly while the status is Stopped; it is created signalled because the
        /// manager starts out Stopped.
        /// </summary>
        private readonly ManualResetEvent _evtStop;
        /// <summary>
        /// Static, so every JobManager in the process shares this one lock for queues and runners.
        /// </summary>
        private static readonly Object JobQueueLock = new Object();

        public JobManager(JobStore jobStore, NotificationService notificationService, UpdateServerEnvironment environment, HostClientCollection clientsCollection)
        {
            _jobStore = jobStore;
            _notificationService = notificationService;
            _managerTimer = null;
            _status = JobManagerStatus.Stopped;
            _runningJobs = new Dictionary<string, Queue<Job>>();
            _runners = new Dictionary<string, AppDomainJobRunner>();
            _context = new JobContext(environment, clientsCollection, notificationService);
            _evtStop = new ManualResetEvent(true);
        }

        public IJobContext Context { get { return _context; } }

        /// <summary>
        /// Возвращает значение, говорящее о том, выполняется ли задача с указанным id
        /// </summary>
        public bool IsRunning(string id)
        {
            // True from the moment a run is queued until its queue empties, so a job waiting
            // behind another run also counts as running.
            return _runningJobs.ContainsKey(id);
        }

        /// <summary>
        /// Проверка наличия ошибок в задаче
        /// </summary>
        public bool HasErrors(string jobId)
        {
            // An unknown job id, or one whose flag was cleared by a later TaskStart, gives false.
            lock (_jobErrors)
                return _jobErrors.ContainsKey(jobId) && _jobErrors[jobId];
        }

        /// <summary>
        /// Возникает при запуске и завершении задачи
        /// </summary>
        public event EventHandler<JobStatusChangedEventArgs> JobStatusChanged;

        /// <summary>
        /// Возникает при изменении статуса
        /// </summary>
        public event Action<EventArgs> StatusChanged;

        /// <summary>
        /// Возникает при изменении статуса. Вызывает событие StatusChanged
        /// </summary>
        protected virtual void OnStatusChanged(EventArgs e)
        {
            var handler = StatusChanged;
            if (handler != null)
                handler(e);
        }

        /// <summary>
        /// Returns true once the status reaches Stopped within timeout milliseconds, or at once if
        /// it is already Stopped.
        /// </summary>
        public bool WaitStopped(int timeout)
        {
            return _evtStop.WaitOne(timeout);
        }

        /// <summary>
        /// Статус менеджера
        /// </summary>
        public JobManagerStatus Status
        {
            get { return _status; }
            private set
            {
                _status = value;
                // The context shares the status, so a running job's ThrowIfCancelling throws
                // OperationCanceledException as soon as Stopping is set.
                _context.Status = value;
                if (_status == JobManagerStatus.Stopped)
                    _evtStop.Set();
                if (_status != JobManagerStatus.Stopped)
                    _evtStop.Reset();
                // Raised on every assignment, even when the value is unchanged.
                OnStatusChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Запуск менеджера
        /// </summary>
        public void Start()
        {
            // нет смысла запускать таймер, если он уже запущен
            if (_managerTimer != null || Status != JobManagerStatus.Stopped)
                return;

            // The check is repeated under the lock because another thread may have started the
            // manager after the first check.
            lock (this)
            {
                // нет смысла запускать таймер, если он уже запущен
                if (_managerTimer != null || Status != JobManagerStatus.Stopped)
                    return;

                // вычисляем оставшееся время до целой минуты
                var now = DateTime.Now;
                // Delay before the first tick, in seconds. At 12:00:45 it is 15, so the first tick
                // lands at 12:01:00. Up to 10 seconds past the minute the delay is 0 and the timer
                // fires at once. Later ticks follow every 60000 ms.
                var mseconds = 0;
                if (now.Second > 10)
                {
                    mseconds = 60-now.Second;
                }

                // Status is set to Running before the timer exists, so the first tick, which
                // returns unless the status is Running, does not skip its work.
                Status = JobManagerStatus.Running;
                _managerTimer = new Timer(ManageThread, null, 1000 * mseconds, 60000);
            }
        }

        /// <summary>
        /// Остановка менеджера
        /// </summary>
        public WaitHandle Stop()
        {
            // The handle is returned in every case, so callers can wait on it whether or not this
            // call changed anything.
            var evt = _evtStop;
            // нет смысла останавливать таймер, если он не запущен
            if (Status != JobManagerStatus.Running)
                return evt;

            lock (this)
            {
                // нет смысла останавливать таймер, если он уже не запущен
                if (Status != JobManagerStatus.Running)
                    return evt;

                // Stopping refuses new QueueJob calls and makes ThrowIfCancelling fire in running
                // jobs. Runs in progress still finish, and OnJobComplete or RunQueuedJob sets
                // Stopped when the last queue empties.
                Status = JobManagerStatus.Stopping;
                DisposeTimer();
                // With nothing queued there is no completion to wait for, so the status goes
                // straight to Stopped.
                if (_runningJobs.Count == 0)
                    Status = JobManagerStatus.Stopped;
            }
            return evt;
        }

        private void DisposeTimer()
        {
            if (_managerTimer == null)
                return;

            _managerTimer.Dispose();
            _managerTimer = null;
        }

        /// <summary>
        /// Вызывается при каждом вызове таймера
        /// </summary>
        private void ManageThread(object state)
        {
            // A tick that arrives while Stopping, or one already scheduled when the timer was
            // disposed, does nothing.
            if (Status != JobManagerStatus.Running)
                return;

            // One timestamp is used for every job, so all cron expressions are tested against the
            // same moment.
            DateTime now = DateTime.Now;

            // ставим в очередь выполнение заданий, для которых пришло расписание
            foreach (string jobId in _jobStore.ListJobIds())
            {
                Job job;
                // A job that fails to load is skipped; TryLoadJob has already sent an Exception
                // notification for it.
                if (!TryLoadJob(jobId, out job))
                    continue;
                if (job.IsActive == false)
                    continue;
                if (job.Cron.Test(now))
                    QueueJob(job);
            }
        }

        /// <summary>
        /// Загрузка задачи из файла
        /// </summary>
        private bool TryLoadJob(string jobId, out Job job)
        {
            // On failure, job stays null and the exception message is sent as a server
            // notification instead of being thrown.
            job = null;
            try
            {
                job = _jobStore.Load(jobId);
                return true;
            }
            catch (Exception ex)
            {
                _notificationService.AsyncNotify(new ServerNotifyEventArgs(ServerNotifyEvent.Exception, "JobManager: {0}", ex.Message));
                return false;
            }
        }

        private void NotifyJobStatusChanged(Job job, JobStatus status)
        {
            // Raised synchronously on the calling thread, which inside RunQueuedJob and
            // OnJobComplete still holds JobQueueLock.
            if (JobStatusChanged != null)
                JobStatusChanged(this, new JobStatusChangedEventArgs(job, status));
        }

        /// <summary>
        /// Запуск задачи. Если задача уже запущена то ставит в очередь
        /// </summary>
        public bool QueueJob(Job job)
        {
            // в случае остановки менеджера не выполняем новые задания
            if (Status != JobManagerStatus.Running)
            {
                // Returns false whenever the run is not accepted: the manager is not Running, or
                // the job's queue already holds MaxQueueLength entries.
                return false;
            }

            bool needStart = false;
            lock (JobQueueLock)
            {
                if (!_runningJobs.ContainsKey(job.Id))
                {
                    _runningJobs.Add(job.Id, new Queue<Job>());
                    // A newly created queue means nothing is running for this id, so this call
                    // must start the run.
                    needStart = true;
                }

                // With MaxQueueLength 1, the first call enqueues into an empty queue (0 < 1) and
                // starts it. A second call while that run is active sees 1 >= 1 and is refused. A
                // limit of -1, which Job returns when it has no tasks, refuses every run.
                if (_runningJobs[job.Id].Count >= job.MaxQueueLength)
                {
                    // A queue created by this call is removed again, so no empty queue is left
                    // behind.
                    if (needStart)
                        _runningJobs.Remove(job.Id);
                    return false;
                }

                _runningJobs[job.Id].Enqueue(job);
            }
            // Started after leaving the lock; RunQueuedJob takes JobQueueLock itself.
            if (needStart)
                RunQueuedJob(job.Id);
            return true;
        }

        /// <summary>
        /// Starts the run at the head of the job's queue. The head is only peeked here and stays
        /// queued as the marker of the running run until OnJobComplete dequeues it.
        /// </summary>
        private void RunQueuedJob(string jobId)
        {
            lock (JobQueueLock)
            {
                if (!_runningJobs.ContainsKey(jobId))
                    return;
                if (_runningJobs[jobId].Count == 0)
                    return;

                var job = _runningJobs[jobId].Peek();
                // подгружаем последнюю сохраненную конфигурацию задачи
                if (!(job is ServiceJob))
                {
                    // Only non-service jobs are reloaded; service jobs run exactly as they were
                    // queued.
                    Job loaded;
                    if (!TryLoadJob(job.Id, out loaded))
                    {
                        // The run that cannot be loaded is dropped; the next queued run, if any, starts.
                        _runningJobs[jobId].Dequeue();
                        if (_runningJobs[jobId].Count == 0)
                            _runningJobs.Remove(jobId);
                        // If the dropped run was the last work during Stopping, the stop completes
                        // here.
                        if (_runningJobs.Count == 0 && Status == JobManagerStatus.Stopping)
                            Status = JobManagerStatus.Stopped;
                        // The recursive call runs under the same lock, which Monitor allows
                        // because the lock is reentrant. It ends when a job loads or the queue is
                        // gone.
                        RunQueuedJob(jobId);
                        return;
                    }
                    job = loaded;
                }

                // Each run gets a fresh AppDomain, created by the runner's constructor.
                var runner = new AppDomainJobRunner(job);
                runner.JobComplete += OnJobComplete;
                // не для службы отключаем отслеживание хода выполнения заданий (для устранения проблем с ремоутингом "object closed")
                if (!(job is HiddenServiceJob))
                    runner.JobProgress += OnJobRunnerNotify;
                // не для службы отключаем сохранение заданий
                if (!(job is ServiceJob))
                    runner.SaveJob += OnSaveJob;
                // The runner is registered before BeginRun because a failure to start calls
                // OnJobComplete synchronously on this thread, and that method looks the runner up
                // here.
                _runners.Add(job.Id, runner);

                runner.BeginRun(_context);

                NotifyJobStatusChanged(job, JobStatus.Started);
            }
        }

        /// <summary>
        /// Completes the head run of the job's queue and starts the next one, all under
        /// JobQueueLock.
        /// </summary>
        private void OnJobComplete(string jobId, Exception ex)
        {
            lock (JobQueueLock)
            {
                var runner = _runners[jobId];
                _runners.Remove(jobId);
                // Disposal, which unloads the job's AppDomain, runs asynchronously so this handler
                // does not wait for it. EndInvoke in the callback raises any Dispose exception,
                // which is then sent as a notification.
                Action a = runner.Dispose;
                a.BeginInvoke(ar =>
                                  {
                                      try
                                      {
                                          (((AsyncResult)ar).AsyncDelegate as Action).EndInvoke(ar);
                                      }
                                      catch (Exception exDispose)
                                      {
                                          _notificationService.AsyncNotify(new ServerNotifyEventArgs(ServerNotifyEvent.Exception, "JobRunner.Dispose: {0}", exDispose.Message));
                                      }
                                  }, null);

                // The finished run is the head of the queue and is removed only now.
                var job = _runningJobs[jobId].Dequeue();
                if (ex != null)
                {
                    // The failure goes through OnJobRunnerNotify, so it is both sent out and
                    // recorded in the error flags.
                    OnJobRunnerNotify(new JobNotifyErrorEventArgs(job, null, JobNotifyEvent.TaskException, ex, ex.Message));
                }
                _notificationService.AsyncNotify(new JobNotifyEventArgs(job, null, JobNotifyEvent.JobFinish));
                NotifyJobStatusChanged(job, JobStatus.Finished);

                bool needStop = false;
                if (_runningJobs[jobId].Count == 0)
                {
                    _runningJobs.Remove(jobId);
                    needStop = true;
                }

                // Stopped is reached only when this was the last queue. If the queue still holds
                // runs, the next one starts, even while Stopping.
                if (needStop && _runningJobs.Count == 0 && Status == JobManagerStatus.Stopping)
                {
                    Status = JobManagerStatus.Stopped;
                }
                else
                {
                    if (!needStop)
                        RunQueuedJob(jobId);
                }
            }
        }

        private void OnSaveJob(JobEventArgs e)
        {
            // Persists the job a runner sends back; this handler is attached only for non-service
            // jobs.
            _jobStore.Save(e.Job);
        }

        private void OnJobRunnerNotify(JobNotifyEventArgs e)
        {
            _notificationService.AsyncNotify(e);
            ManageJobErrors(e);
        }

        private void ManageJobErrors(JobNotifyEventArgs e)
        {
            // Service jobs never change the error flags.
            if (e.IsServiceJob)
                return;

            lock (_jobErrors)
            {
                // A TaskStart clears the flag, so HasErrors reflects only failures after the most
                // recent task start.
                if (e.EventType == JobNotifyEvent.TaskStart)
                {
                    _jobErrors.Remove(e.JobId);
                }
                if (e.EventType == JobNotifyEvent.TaskException)
                {
                    if (!_jobErrors.ContainsKey(e.JobId))
                        _jobErrors.Add(e.JobId, false);
                    _jobErrors[e.JobId] = true;
                }
            }
        }
    }
}
