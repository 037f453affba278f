/*
 * Send task that runs the factory's service on a document and, in BeforeExecute, saves the
 * document to SQL the first time it is sent. A document that already has a RequestId is left
 * untouched. Otherwise it gets a new RequestId, is normalized, and its header and then its items
 * are saved over one connection. OnExecute blocks until the service finishes.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System;
    using System.Data.SqlClient;
    using ralraRex.Kiz.AppConfig;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Traces;
    using ralraRex.Kiz.Processes.BaseProcesses;

    public class GTINRestSendTask : GTINTask, IGTINRestTask
    {
        #region Fields

        private readonly IGTINService _service;

        private readonly IGTINFactory _factory;

        #endregion

        #region Constructors and Destructors

        public GTINRestSendTask(KizDocument kizDocument, IGTINFactory factory)
            : base(kizDocument, factory.GetLifeTimeManager())
        {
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
        /// Unlike the accept task, this sets no success flag from the factory.
        /// </summary>
        protected override void OnExecute()
        {
            GTINAsync.Wait(Kz.Async, () => this._service.Execute(this.Document, this._factory));
        }

        public override void BeforeExecute()
        {
            base.BeforeExecute();
            // A non-empty RequestId marks the document as already saved, so repeated calls save it
            // only once.
            if (Document.RequestId != Guid.Empty)
            {
                return;
            }

            // The id is set before Normalize and the saves, so both see it. If a save then throws,
            // the id remains and later calls return early.
            Document.RequestId = Guid.NewGuid();
            using (var conn = new SqlConnection(Kz<ConnectionString>.As))
            {
                ((INormalizable)Document).Normalize();
                // The document is saved as a one-element header array, followed by its item rows.
                SqlSave<IACCEPT_DOCUMENT_HEADER>.Save(new IACCEPT_DOCUMENT_HEADER[] { Document }, conn);
                SqlSave<IACCEPT_DOCUMENT>.Save(Document.Items, conn);
            }
        }

        #endregion
    }
}
