/*
 * Runs a KizDocument through the factory's service, either awaited or blocking, and keeps the
 * document's database rows in step. Before execution, a document without a request id gets a fresh
 * one, and its header and items are saved at once, so the id is stored before the service is
 * called. On failure, each item's outer error note takes the exception message and the same rows
 * are saved again.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.QeueProcesses;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public class GTINRestSend2StepsTask : GTINTask, IGTINTaskAsync, IGTINRestTask
    {
        private readonly IGTINService _service;
        private readonly IGTINFactory _factory;

        public GTINRestSend2StepsTask(KizDocument kizDocument, IGTINFactory factory)
            : base(kizDocument, factory.GetLifeTimeManager())
        {
            _service = factory.GetService();
            _factory = factory;
        }

        public override IGTINFactory GTINFactory
        {
            get
            {
                return _factory;
            }
        }

        protected override async Task OnExecuteAsync()
        {
            await _service.Execute(Document, _factory);
        }

        protected override void OnExecute()
        {
            // The blocking path waits on the same service call through GTINAsync.Wait, so both
            // paths do the same work.
            GTINAsync.Wait(Kz.Async, () => _service.Execute(Document, _factory), false);
        }

        public override void BeforeExecute()
        {
            base.BeforeExecute();

            if (Document.RequestId == Guid.Empty)
            {
                // The id is set only when it is empty, so a retried task keeps its earlier request
                // id and skips the save here.
                Document.RequestId = Guid.NewGuid();

                using (SqlConnection connection = new SqlConnection(Kz<ConnectionString>.As))
                {
                    ((INormalizable)Document).Normalize();
                    // The document is normalized first, and the header is written before its items
                    // on the same connection.
                    SqlSave<IACCEPT_DOCUMENT_HEADER>.Save(new IACCEPT_DOCUMENT_HEADER[] { Document }, connection);
                    SqlSave<IACCEPT_DOCUMENT>.Save(Document.Items, connection);
                }
            }
        }

        public override void OnExecuteException(Exception ex)
        {
            base.OnExecuteException(ex);
            GTINUtils.Foreach(Document.Items, delegate(KizItem x)
            {
                return x.ERROR_OUTER_NOTE = ex.Message;
            });

            using (SqlConnection connection = new SqlConnection(Kz<ConnectionString>.As))
            {
                ((INormalizable)Document).Normalize();
                // The error notes set just above are part of these saved items, so the failure
                // text is stored with each row.
                SqlSave<IACCEPT_DOCUMENT_HEADER>.Save(new IACCEPT_DOCUMENT_HEADER[] { Document }, connection);
                SqlSave<IACCEPT_DOCUMENT>.Save(Document.Items, connection);
            }
        }
    }
}
