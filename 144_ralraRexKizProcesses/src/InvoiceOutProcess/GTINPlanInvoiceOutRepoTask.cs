/*
 * Builds an XML payload from an outgoing-invoice plan document and passes it to the
 * USP_KIZ_INVOICE_OUT_PLAN_SAVE stored procedure as @X. OnExecute blocks on GTINAsync.Wait, which
 * starts StartExecute, which in turn runs Save through GTINAsync.Run. Save gets the XML from ToXml
 * and calls the procedure. ToXml also changes the document: it normalizes it first and removes its
 * first item at the end.
 */
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.BaseProcesses;
using System;
using System.Xml;
using System.Threading.Tasks;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINPlanInvoiceOutRepoTask : GTINTask
    {
        /// <summary>
        /// The task receives a GTINOneTimeLifeTimeManager along with the document it will save.
        /// </summary>
        public GTINPlanInvoiceOutRepoTask(KizDocument document)
            : base
            (
                document,
                new GTINOneTimeLifeTimeManager()
            )
        {

        }

        protected override void OnExecute()
        {
            GTINAsync.Wait(Kz.Async, StartExecute);
        }

        private async Task StartExecute()
        {
            await GTINAsync.Run(Kz.Async, Save);
        }

        private XmlDocument ToXml()
        {
            // Normalize runs before any field or item is read, so the XML is built from the
            // normalized state.
            Document.Normalize();

            var xDocument = new XmlDocument();
            var xMain = Kz.Xml.AddNode(xDocument, "XML");

            Kz.Xml.AddNode(xMain, "ACTION_ID", (long)Document.KizOperationCode);
            Kz.Xml.AddNode(xMain, "SUBJECT_ID", Document.SubjectId);
            Kz.Xml.AddNode(xMain, "ID_DOCUMENT_OUT", Document.DocumentOutId);
            Kz.Xml.AddNode(xMain, "OPERATION_DATE", Document.OperationDate);
            Kz.Xml.AddNode(xMain, "TURNOVER_TYPE", (long)Document.TurnoverType);
            Kz.Xml.AddNode(xMain, "SOURCE", (long)Document.Source);
            Kz.Xml.AddNode(xMain, "RECEIVE_TYPE", (long)Document.ReceiveType);
            Kz.Xml.AddNode(xMain, "CONTRACT_TYPE", (long)Document.ContractType);
            Kz.Xml.AddNode(xMain, "CONTRACT_NUM", Document.ContractNum);
            Kz.Xml.AddNode(xMain, "DOC_NUM", Document.DocNum);
            Kz.Xml.AddNode(xMain, "DOC_DATE", Document.DocDateOut);

            // These keep the first non-empty item and document identifiers found in the loop. They
            // are written once on the root after all items, not on each KIZ node.
            var ID_DOCUMENT_ITEM = Guid.Empty;
            var ID_DOCUMENT = Guid.Empty;
            var index = 0;

            foreach (var item in Document.Items)
            {
                if (ID_DOCUMENT_ITEM == Guid.Empty && item.ID_DOCUMENT_ITEM != Guid.Empty)
                {
                    ID_DOCUMENT_ITEM = item.ID_DOCUMENT_ITEM;
                }

                if (ID_DOCUMENT == Guid.Empty && item.ID_DOCUMENT != Guid.Empty)
                {
                    ID_DOCUMENT = item.ID_DOCUMENT;
                }

                // The first item never produces a KIZ node, but its identifiers can still fill the
                // two values above. With items A, B and C, only B and C become KIZ nodes.
                if (index++ != 0)
                {
                    var xKIZ = Kz.Xml.AddNode(xMain, "KIZ");

                    if (item.ID_DOCUMENT_ITEM != Guid.Empty)
                    {
                        Kz.Xml.AddNode(xKIZ, "ID_KIZ_DOC_GLOBAL", item.ID_DOCUMENT_ITEM);
                    }

                    if (ID_DOCUMENT != Guid.Empty)
                    {
                        Kz.Xml.AddNode(xKIZ, "ID_DOCUMENT", item.ID_DOCUMENT);
                    }

                    Kz.Xml.AddNode(xKIZ, "SGTIN", item.GTIN_SGTIN);
                    Kz.Xml.AddNode(xKIZ, "SSCC", item.SSCC);
                    Kz.Xml.AddNode(xKIZ, "VAT_VALUE", item.VAT_VALUE);
                    Kz.Xml.AddNode(xKIZ, "COST", item.COST);
                }
            }

            // Each identifier is added to the root only when at least one item carried a non-empty
            // value.
            if (ID_DOCUMENT_ITEM != Guid.Empty)
            {
                Kz.Xml.AddNode(xMain, "ID_KIZ_DOC_GLOBAL", ID_DOCUMENT_ITEM);
            }

            if (ID_DOCUMENT != Guid.Empty)
            {
                Kz.Xml.AddNode(xMain, "ID_DOCUMENT", ID_DOCUMENT);
            }

            // The first item is dropped after the XML is built, so each call to ToXml shortens
            // Document.Items by one.
            Document.RemoveAt(0);

            return xDocument;
        }

        private Task Save()
        {
            // If With yields null instead of a task, the ?? fallback returns a started empty task,
            // so StartExecute still has a Task to await.
            return ToXml().With(x =>
                    Kz.AsyncDB
                        .SP("USP_KIZ_INVOICE_OUT_PLAN_SAVE")
                        .Param("@X", x)
                        .ExecuteNonQuery()
            )
            ??
            Task.Factory.StartNew(() =>
            {

            });
        }
    }
}
