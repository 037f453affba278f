/*
 * Runs one Job inside its own AppDomain. The constructor creates the domain and a JobRunner in it,
 * and this object passes the runner's progress, save and completion callbacks on to its own
 * delegate fields. The runner calls back across the domain boundary, so this class is a
 * MarshalByRefObject whose remoting lease never expires. The expected order is: construct, attach
 * handlers, BeginRun, then Dispose after completion, which detaches the callbacks and unloads the
 * domain.
 */
using System;
using System.Runtime.Remoting;
using System.Security.Policy;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Выполняет задачу в новом AppDomain
    /// </summary>
    internal class AppDomainJobRunner : MarshalByRefObject, IDisposable
    {
        private readonly AppDomain _domain;
        private readonly JobRunner _runner;
        private readonly Job _job;

        public JobCompleteDelegate JobComplete;
        public Action<JobNotifyEventArgs> JobProgress;
        public Action<JobEventArgs> SaveJob;

        /// <summary>
        /// Инициализация ремоутинга
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // задаем бесконечное время жизни экземпляра ремоутинга (иначе он живёт всего 5 минут!)
            return null;
        }

        public AppDomainJobRunner(Job job)
        {
            _job = job;

            var evidence = AppDomain.CurrentDomain.Evidence;
            var newEvidence = new Evidence(evidence);
            var runnerType = typeof(JobRunner);

            // The new domain gets a copy of the current evidence and the host's setup information,
            // so the job sees the same base directory and configuration file.
            _domain = AppDomain.CreateDomain(string.Format("JobRunner_{0}", job.Id), newEvidence, AppDomain.CurrentDomain.SetupInformation);
            // The returned object is a proxy into the new domain, so every call on it crosses the
            // domain boundary.
            _runner = (JobRunner)_domain.CreateInstanceAndUnwrap(runnerType.Assembly.FullName, runnerType.FullName);
            _runner.Init(DirUtils.LocalDir);
            _runner.JobProgress += OnJobProgress;
            _runner.SaveJob += OnSaveJob;
            _runner.JobComplete += OnJobComplete;
        }

        /// <summary>
        /// Запускает выполнение задачи
        /// </summary>
        public void BeginRun(IJobContext context)
        {
            try
            {
                _runner.BeginRun(context, _job);
            }
            catch (Exception ex)
            {
                // A failure to start goes through the same completion path as a finished run,
                // synchronously on this thread.
                OnJobComplete(_job.Id, ex);
            }
        }

        private void OnJobComplete(string jobId, Exception ex)
        {
            // The field is copied first, so an unsubscribe between the null check and the call
            // cannot leave a null delegate to invoke.
            var handler = JobComplete;
            if (handler != null)
                handler(jobId, ex);
        }

        private void OnJobProgress(JobNotifyEventArgs e)
        {
            var handler = JobProgress;
            if (handler != null)
                handler(e);
        }

        private void OnSaveJob(JobEventArgs e)
        {
            var handler = SaveJob;
            if (handler != null)
                handler(e);
        }

        public void Dispose()
        {
            _runner.JobProgress -= OnJobProgress;
            _runner.SaveJob -= OnSaveJob;
            _runner.JobComplete -= OnJobComplete;
            // Unsubscribing and disposing happen while the runner's domain still exists.
            // Disconnect then ends remoting access to this object before the domain is unloaded.
            _runner.Dispose();

            RemotingServices.Disconnect(this);
            AppDomain.Unload(_domain);
        }
    }
}
