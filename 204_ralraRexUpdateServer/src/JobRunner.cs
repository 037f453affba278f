/*
 * Runs a job's tasks one after another on a thread pool thread and reports what happens through
 * events that can be raised across a remoting boundary. Init hooks task assembly resolution into
 * the current AppDomain and builds the shared container. BeginRun stores the job context and
 * starts Run through a delegate's BeginInvoke. Run calls Execute for each task and raises
 * JobProgress for the job start, each task's start, finish, progress and errors, and raises
 * SaveJob when a task's settings ask to be saved. OnEndRun then collects any escaped exception and
 * raises JobComplete with the job id.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Remoting;
using ralraRex.Hosts;
using MugenInjection;
using MugenInjection.Core;
using MugenInjection.Interface;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Interfaces; 

namespace ralraRex.UpdateServer
{
    [Serializable] 
    internal class JobRunner : MarshalByRefObject
    {
        /// <summary>
        /// Returning null gives the remoting lease no expiry, so the object lives until Dispose
        /// disconnects it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Set by BeginRun and read by Run before every task and by Execute for each task's
        /// settings; a later BeginRun replaces it even for a run still in progress.
        /// </summary>
        private IJobContext _context;

        public void Dispose()
        {
            // Cuts the object off from remoting, the only way it is released, since its lease
            // never expires.
            RemotingServices.Disconnect(this);
        }

        public void Init(string localDir)
        {
            var taskAssemblyResolver = new TaskTypeAssemblyResolver(localDir);
            // The handler is added on every Init call and never removed here, so repeated Init
            // calls stack resolvers.
            AppDomain.CurrentDomain.AssemblyResolve += taskAssemblyResolver.OnAssemblyResolve;
            taskAssemblyResolver.Reset(); 
            // Auto scanning and module loading are off, so the container's bindings come from the
            // ChangeLogModule passed in below.
            var setting = new DefaultInjectorSetting
                              {
                                  IsAutoScanAssembly = false,
                                  IsAutoLoadModuleEnabled = false,
                                  ThrowErrorIfNotLoadAssembly = false
                              };

            // инициализация контейнера
            ContainerLocator.Container = new MugenInjector(setting, new Common.Ioc.ChangeLogModule());
            var changeLogSettings = ContainerLocator.Container.Get<ralraRex.ChangeLog.Interfaces.IChangeLogConfiguration>();
            // The self-test runs only when the configuration asks for it, and the logger is
            // disposed right after.
            if (changeLogSettings.SelfTest)
            {
                using (var logger = ContainerLocator.Container.Get<ralraRex.ChangeLog.Interfaces.IChangeLogger>())
                {
                    logger.SelfTest();
                }
            }
        }

        public event Action<JobNotifyEventArgs> JobProgress;
        private void OnJobProgress(JobNotifyEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe between the null check and the call
            // from causing a NullReferenceException.
            var handler = JobProgress;
            if (handler != null)
            {
                handler(e);
            }
        }

        public void BeginRun(IJobContext context, Job job)
        {
            _context = context;
            // запускаем асинхронно процесс работы
            JobDelegate jobDel = new JobDelegate(Run);
            // Returns at once; the job id travels as AsyncState so OnEndRun can report which job
            // finished.
            jobDel.BeginInvoke(job, new AsyncCallback(OnEndRun), job.Id);
        }

        private void OnEndRun(IAsyncResult ar)
        {
            // The delegate has to be recovered from the AsyncResult because EndInvoke must be
            // called on the same delegate that began the call.
            var jobDel = (JobDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate; 
            var jobId = (string)ar.AsyncState;
            Exception exception = null;
            try
            {
                // EndInvoke rethrows any exception that escaped Run, which is how such failures
                // reach JobComplete.
                jobDel.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            // Raised on every finish, with a null exception on success or when Run stopped early
            // because the status left Running.
            OnJobComplete(jobId, exception);
        }

        private void Run(Job job)
        {
            OnJobProgress(new JobNotifyEventArgs(job, null, JobNotifyEvent.JobStart));

            foreach (var settings in job.Tasks)
            {
                // The status is checked only between tasks, so a task already executing is not
                // interrupted.
                if (_context.Status != JobManagerStatus.Running)
                    break;

                OnJobProgress(new JobNotifyEventArgs(job, settings, JobNotifyEvent.TaskStart));
                try
                {
                    Execute(job, settings);

                    OnJobProgress(new JobNotifyEventArgs(job, settings, JobNotifyEvent.TaskFinish));
                }
                catch (TaskException ex)
                {
                    // Execute wraps the original failure as the inner exception, so the message is
                    // built from that; the loop then goes on with the next task, and TaskFinish is
                    // not raised for the failed one.
                    var ts = GetExceptionMessage(ex.InnerException);                     
                    OnJobProgress(new JobNotifyErrorEventArgs(job, ex.Settings, JobNotifyEvent.TaskException, ex, ts));
                }
            }
        }

        /// <summary>
        /// Appends the inner message in parentheses, so "A" with an inner "B" gives "A(B)".
        /// </summary>
        private static string GetExceptionMessage(Exception ex)
        {            
            var s = ex.Message;
            if (ex.InnerException != null && ex.InnerException.Message != null)
                s = s + "(" + ex.InnerException.Message + ")";
            return s;
        }

        public event Action<JobEventArgs> SaveJob;
        private void OnSaveJob(JobEventArgs e)
        {
            var handler = SaveJob;
            if (handler != null)
            {
                handler(e);
            }
        }

        private void Execute(Job job, ITaskSettings settings)
        {
            // The context must reach the settings before CreateTask builds the task from them.
            settings.InitContext(_context);
            using (var task = settings.CreateTask())
            {
                // The subscription lives only as long as the task, which the using block disposes
                // after execution.
                task.Progress += e => ProcessTaskProgressInfo(job, settings, e);
                try
                {
                    task.Execute();
                    // The save request is raised only after Execute succeeded; a failure in a
                    // SaveJob handler is wrapped like a task failure.
                    if (settings.TaskSettingsNeedSave)
                    {
                        OnSaveJob(new JobEventArgs(job));
                    }

                }
                catch (Exception ex)
                {
                    // Logged here and rethrown with its settings attached, so Run can report which
                    // task failed.
                    Logger.ErrorException(ex);
                    throw new TaskException(settings, ex);
                }
            }
        }

        private void ProcessTaskProgressInfo(Job job, ITaskSettings settings, TaskProgressEventArgs e)
        {
            // Error progress carries the exception, message and document identifiers and is
            // reported as an error event; any other progress is sent as plain text.
            var errorArgs = e as TaskErrorEventArgs;
            if (errorArgs != null)
            {
                var ex = errorArgs.ExceptionInfo;
                var message = errorArgs.Message;
                var documentId = errorArgs.DocumentId;
                var documentTypeId = errorArgs.DocumentTypeId;
                OnJobProgress(new JobNotifyErrorEventArgs(job, settings, JobNotifyEvent.TaskProgress, ex, message, documentId, documentTypeId));
                return;
            }
            // The message goes in as the argument of a "{0}" format rather than as the format
            // itself.
            OnJobProgress(new JobNotifyEventArgs(job, settings, JobNotifyEvent.TaskProgress, "{0}", new object[] { e.Message }));
        }

        public event JobCompleteDelegate JobComplete;
        private void OnJobComplete(string jobId, Exception ex)
        {
            var handler = JobComplete;
            if (handler != null)
            {
                handler(jobId, ex);
            }
        }
    }
}
