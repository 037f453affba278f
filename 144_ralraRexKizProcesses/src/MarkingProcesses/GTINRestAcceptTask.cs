/*
 * Accept task that runs a notification factory's service against its document. Both the lifetime
 * manager and the service come from that factory in the constructor. OnExecuteAsync simply awaits
 * the service. OnExecute blocks on it and then sets success from the factory's completion flag,
 * tracing the document when not completed.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System.Diagnostics;
    using System.Threading.Tasks;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Traces;
    using ralraRex.Kiz.Processes.BaseProcesses;

    public class GTINRestAcceptTask : GTINTask, IGTINTaskAsync, IGTINRestTask
    {
        #region Fields

        private readonly IGTINNotificationFactory _notificationFactory;

        private readonly IGTINService _service;

        private readonly IGTINFactory _factory;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// factory.GetLifeTimeManager is called in the base initializer, before the fields below
        /// are assigned.
        /// </summary>
        public GTINRestAcceptTask(KizDocument document, IGTINNotificationFactory factory)
            : base(document, factory.GetLifeTimeManager())
        {
            this._notificationFactory = factory;
            this._service = factory.GetService();
            this._factory = factory;
        }

        #endregion

        #region Public Properties

        public override IGTINFactory GTINFactory
        {
            get
            {
                return _factory;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This path leaves IsSuccess untouched and writes no trace.
        /// </summary>
        protected override async Task OnExecuteAsync()
        {
            await this._service.Execute(this.Document, this._factory);
        }

        protected override void OnExecute()
        {
            GTINAsync.Wait(Kz.Async, () => this._service.Execute(this.Document, this._factory));
            if (_notificationFactory != null)
            {
                // Success means the factory reports completion, not merely that the service call
                // returned without an exception.
                IsSuccess = _notificationFactory.IsCompleted;
                if (!IsSuccess)
                {
                    Trace.WriteLine(Document);
                }
            }
        }

        #endregion
    }
}
