/*
 * Runs one factory-driven send for a document. The factory supplies the service and the lifetime
 * manager, and the task exposes that factory. BeforeExecute gives the document a RequestId only if
 * it has none, and at that point stores the header and items through SQL. OnExecute waits for the
 * service call and traces one line per item, marked OK on success or ERR on failure.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.RetailProcess
{
    public class GTINRestChequeTask : GTINTask, IGTINRestTask
    {
        readonly IGTINService _service;
        readonly IGTINFactory _factory;

        public GTINRestChequeTask(KizDocument kizDocument, IGTINFactory factory)
            : base(kizDocument, factory.GetLifeTimeManager())
        {
            _service = factory.GetService();
            _factory = factory;
        }

        public override IGTINFactory GTINFactory
        {
            get { return _factory; }
        }

        protected override void OnExecute()
        {
            try
            {
                Kz.Async.Wait(() => _service.Execute(Document, _factory), false);
                Trace.WriteLine(GetKizInfo(false));
            }
            catch (Exception)
            {
                Trace.WriteLine(GetKizInfo(true));
                // The exception is rethrown after tracing, so the failure still reaches the
                // caller.
                throw;
            }
        }

        public override void BeforeExecute()
        {
            base.BeforeExecute();
            // A document that already has a RequestId skips the save. This happens on retries,
            // where the lifetime manager has already assigned a new id.
            if (Document.RequestId != Guid.Empty)
            {
                return;
            }
            Document.RequestId = Guid.NewGuid();
            using (var connection = new SqlConnection(Kz<AppConfig.ConnectionString>.As))
            {
                ((INormalizable)Document).Normalize();
                SqlSave<IACCEPT_DOCUMENT_HEADER>.Save(new IACCEPT_DOCUMENT_HEADER[] { Document }, connection);
                SqlSave<IACCEPT_DOCUMENT>.Save(Document.Items, connection);
            }
        }

        GTINInfo GetKizInfo(bool isError)
        {
            try
            {
                var sb = new StringBuilder();
                foreach (KizItem item in Document.Items)
                {
                    string key = item.GTIN_SGTIN;
                    // Items with a blank SGTIN are left out of the trace.
                    if (string.IsNullOrWhiteSpace(key)) continue;
                    // BAD from ERROR_OUTER takes priority over the ERR or OK outcome of the run.
                    string state = item.ERROR_OUTER != 0 ? "BAD" : (isError ? "ERR": "OK");
                    sb.AppendFormat("{0}  {1} {2} {3} {4} {5}",
                        Environment.NewLine, key, (int)Document.KizOperation, state, Document.DocumentOutId, Document.RequestId);
                }
                return new GTINInfo(sb.ToString());
            }
            catch (Exception ex)
            {
                // A formatting failure is reported and returns an empty info, so tracing itself
                // does not throw.
                Trace.WriteLine(Kz.Guard.Raise(ex));
                return new GTINInfo(string.Empty);
            }
        }
    }
}
