/*
 * Sends a KIZ document, its header fields and its items to USP_KIZ_INVOICE_INFO_SAVE as one XML
 * parameter @X. OnExecute blocks on StartExecute, which runs Save through GTINAsync, and Save
 * builds the XML with ToXml. ToXml normalizes the document, writes the header values, adds one KIZ
 * node per item with codes, VAT and cost, and then appends document-level ids taken from the
 * items.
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
    public class GTINRepoInvoiceInfoTask : GTINTask
    {
        public GTINRepoInvoiceInfoTask(KizDocument document) : base(document, new GTINOneTimeLifeTimeManager())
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
            // Enum-typed header values are written as their long numeric values.
            Kz.Xml.AddNode(xDocItem, "ACTION_ID", (long)Document.KizOperationCode);
            Kz.Xml.AddNode(xDocItem, "SUBJECT_ID", Document.SubjectId);
            Kz.Xml.AddNode(xDocItem, "ID_DOCUMENT_OUT", Document.DocumentOutId);
            Kz.Xml.AddNode(xDocItem, "OPERATION_DATE", Document.OperationDate);
            Kz.Xml.AddNode(xDocItem, "TURNOVER_TYPE", (long)Document.TurnoverType);
            Kz.Xml.AddNode(xDocItem, "SOURCE", (long)Document.Source);
            Kz.Xml.AddNode(xDocItem, "RECEIVE_TYPE", (long)Document.ReceiveType);
            Kz.Xml.AddNode(xDocItem, "CONTRACT_TYPE", (long)Document.ContractType);
            Kz.Xml.AddNode(xDocItem, "CONTRACT_NUM", Document.ContractNum);
            Kz.Xml.AddNode(xDocItem, "DOC_NUM", Document.DocNum);
            Kz.Xml.AddNode(xDocItem, "DOC_DATE", Document.DocDateOut);
            // Each document-level id is taken independently from the first item that has it
            // non-empty. Example: item A has an empty ID_DOCUMENT_ITEM and ID_DOCUMENT g1, and
            // item B has ID_DOCUMENT_ITEM g2; the result is ID_DOCUMENT g2 and
            // ID_KIZ_DOC_EX_GLOBAL g1.
            var id_document = Guid.Empty;
            var id_document_ex = Guid.Empty;
            foreach (var item in Document.Items)
            {
                if (id_document == Guid.Empty && item.ID_DOCUMENT_ITEM != Guid.Empty)
                {
                    id_document = item.ID_DOCUMENT_ITEM;
                }
                if (id_document_ex == Guid.Empty && item.ID_DOCUMENT != Guid.Empty)
                {
                    id_document_ex = item.ID_DOCUMENT;
                }
                var xKiz = Kz.Xml.AddNode(xDocItem, "KIZ");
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
                Kz.Xml.AddNode(xKiz, "VAT_VALUE", item.VAT_VALUE);
                Kz.Xml.AddNode(xKiz, "COST", item.COST);
            }
            // The id nodes come after all KIZ nodes and are omitted when no item supplied one. The
            // ID_DOCUMENT node carries the items' ID_DOCUMENT_ITEM value.
            if (id_document != Guid.Empty)
            {
                Kz.Xml.AddNode(xDocItem, "ID_DOCUMENT", id_document);
            }
            if (id_document_ex != Guid.Empty)
            {
                Kz.Xml.AddNode(xDocItem, "ID_KIZ_DOC_EX_GLOBAL", id_document_ex);
            }
            return xDoc;
        }

        private Task Save()
        {
            // As in the other save task, a null result from With is replaced by an empty started
            // task.
            var task = ToXml().With(x => MSSQLAsyncExtensions.SP(Kz.AsyncDB, "USP_KIZ_INVOICE_INFO_SAVE").Param("@X", x).ExecuteNonQuery() as Task);
            if (task == null)
            {
                task = Task.Factory.StartNew(() => { });
            }
            return task;
        }
    }
}
