/*
 * Saves a KIZ document's items to the database. The document is normalized, then each item's GTIN
 * and DOC_DATE become one KIZ node under an XML root. That XML is passed as @X to a stored
 * procedure. Execution blocks until the asynchronous save finishes.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINLpInCirculationInfoTask : GTINTask
    {
        public GTINLpInCirculationInfoTask(KizDocument document) : base(document, new GTINOneTimeLifeTimeManager()) { }

        protected override void OnExecute()
        {
            // Blocks the caller until StartExecute, and through it Save, has run via the same
            // async helper.
            GTINAsync.Wait(Kz.Async, StartExecute);
        }

        private async Task StartExecute()
        {
            await GTINAsync.Run<Task>(Kz.Async, Save);
        }

        private XmlDocument ToXml()
        {
            ((INormalizable)Document).Normalize();

            var xDoc = new XmlDocument();
            var tag = Kz.Xml.AddNode(xDoc, "XML");

            XmlNode node;
            foreach (var item in Document.Items)
            {
                node = Kz.Xml.AddNode(tag, "KIZ");
                Kz.Xml.AddNode(node, "GTIN", item.GTIN);
                Kz.Xml.AddNode(node, "DOC_DATE", item.DOC_DATE);
            }

            return xDoc;
        }

        private Task Save()
        {
            var ret = ToXml().With(x => Kz.AsyncDB.SP("USP_KIZ_DATE_ENTER_CIRCULATION_SAVE").Param("@X", x).ExecuteNonQuery());

            // When the With call yields null, an empty task is returned so callers still get a
            // task to await.
            return ret ?? Task.Factory.StartNew(() => { });
        }
    }


}
