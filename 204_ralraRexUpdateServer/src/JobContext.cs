using System;
using System.IO;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    /// <remarks>
    /// Этот класс NotSerializable, потому что здесь есть метод InitializeLifetimeService, который требуется для корректной работы
    /// ремоутинга интерфейса IJobContext при запуске задачи в AppDomainJobRunner
    /// </remarks>
    public class JobContext : MarshalByRefObject, IJobContext
    {
        /// <summary>
        /// Passed by reference across the AppDomain boundary, so jobs in child domains call back
        /// into this instance.
        /// </summary>
        private readonly IUpdateServerEnvironment _environment;
        private readonly IHostClientCollection _clientCollection;
        private JobManagerStatus _status;
        private NotificationService _notificationService;

        /// <summary>
        /// Инициализация ремоутинга
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // задаем бесконечное время жизни экземпляра ремоутинга (иначе он живёт всего 5 минут!)
            return null;
        }

        public IUpdateServerEnvironment Environment { get { return _environment; } }

        public IHostClientCollection ClientCollection { get { return _clientCollection; } }

        public NotificationService NotificationService
        {
            get { return _notificationService; }
        }

        internal JobContext(IUpdateServerEnvironment environment, IHostClientCollection clientCollection, NotificationService notificationService)
        {
            _environment = environment;
            _clientCollection = clientCollection;
            _notificationService = notificationService;
        }

        /// <summary>
        /// Mirrors JobManager.Status; the manager sets it whenever its own status changes.
        /// </summary>
        public JobManagerStatus Status { get { return _status; } internal set { _status = value; } }

        /// <summary>
        /// Any status other than Running, including Stopping, makes a task stop at its next check.
        /// </summary>
        public void ThrowIfCancelling()
        {
            if (_status != JobManagerStatus.Running)
                throw new OperationCanceledException();
        }

        /// <summary>
        /// Created here so the object is made in the manager's domain and reached remotely by the
        /// job.
        /// </summary>
        public MessageListener CreateRemoteClientMessageListener()
        {
            return new MessageListener();
        }

        public SendData CreateSendData(SendDataHeader[] headers, Stream stream)
        {
            return new SendData(headers, stream);
        }
    }
}
