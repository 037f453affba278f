/*
 * Writes a KIZ document's per-item details to the database as one XML parameter for
 * USP_KIZ_INVOICE_INFO_EX_SAVE. OnExecute blocks on StartExecute, which runs Save through
 * GTINAsync. Save builds the XML with ToXml, which normalizes the document first, and passes it as
 * @X.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINRepoInvoiceInfoExTask : GTINTask
    {
        public GTINRepoInvoiceInfoExTask(KizDocument document) : base(document, new GTINOneTimeLifeTimeManager())
        {
        }

        protected override void OnExecute()
        {
            GTINAsync.Wait(Kz.Async, new Func<Task>(StartExecute), false);
        }

        private async Task StartExecute()
        {
            await GTINAsync.Run(Kz.Async, new Func<Task>(Save));
        }

        private XmlDocument ToXml()
        {
            ((INormalizable)Document).Normalize();
            var xDoc = new XmlDocument();
            var xDocItem = Kz.Xml.AddNode(xDoc, "XML");
            foreach (var item in Document.Items)
            {
                var xKiz = Kz.Xml.AddNode(xDocItem, "KIZ");
                // Empty GUIDs are left out instead of being written as nodes; SGTIN, SSCC, series
                // and expiry are always written.
                if (item.ID_KIZ_ITEM_GLOBAL != Guid.Empty)
                {
                    Kz.Xml.AddNode(xKiz, "ID_KIZ_ITEM_GLOBAL", item.ID_KIZ_ITEM_GLOBAL);
                }
                if (item.ID_DOCUMENT != Guid.Empty)
                {
                    Kz.Xml.AddNode(xKiz, "ID_KIZ_DOC_EX_GLOBAL", item.ID_DOCUMENT);
                }
                Kz.Xml.AddNode(xKiz, "SGTIN", item.GTIN_SGTIN);
                Kz.Xml.AddNode(xKiz, "SSCC", item.SSCC);
                Kz.Xml.AddNode(xKiz, "SERIES_NUMBER", item.SERIES_NUMBER);
                Kz.Xml.AddNode(xKiz, "EXPIRATION_DATE", item.EXPIRATION_DATE);
            }
            return xDoc;
        }

        private Task Save()
        {
            var task = ToXml().With(x => MSSQLAsyncExtensions.SP(Kz.AsyncDB, "USP_KIZ_INVOICE_INFO_EX_SAVE").Param("@X", x).ExecuteNonQuery() as Task);
            // When With yields null, or ExecuteNonQuery does not return a Task, an empty started
            // task is returned so the awaiting caller never gets null.
            if (task == null)
            {
                task = Task.Factory.StartNew(() => { });
            }
            return task;
        }
    }
}
