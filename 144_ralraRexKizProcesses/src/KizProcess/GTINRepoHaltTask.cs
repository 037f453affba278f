/*
 * Builds an XML document from the current document's halt codes and sends it to the database
 * procedure USP_KIZ_HALT_SAVE as parameter @X. OnExecute hands StartExecute to GTINAsync.Wait, and
 * StartExecute runs RepoHalt through GTINAsync.Run.
 */
using System;
using System.Threading.Tasks;
using System.Xml;

using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.KizProcess
{
    // класс задач GTIN, связанных только со списанием

    public class GTINRepoHaltTask : GTINTask
    {
        public GTINRepoHaltTask(KizDocument document) : base(document, new GTINOneTimeLifeTimeManager()) { }

        protected override void OnExecute() { GTINAsync.Wait(Kz.Async, StartExecute, false); }

        private async Task StartExecute() { await GTINAsync.Run(Kz.Async, RepoHalt); }

        private XmlDocument ToXml()
        {
            XmlDocument x = new XmlDocument();

            XmlNode xml = Kz.Xml.AddNode((XmlNode)x, "XML");

            KizItem[] items = Document.Items;

            // The global document ID comes only from the first item; with no items, the XML has no
            // ID_KIZ_DOC_GLOBAL element.
            if (items.Length > 0) Kz.Xml.AddNode(xml, "ID_KIZ_DOC_GLOBAL", items[0].ID_DOCUMENT);

            // Each halt string gets its own KIZ element, so two halts produce two KIZ nodes.
            foreach (string halt in Document.Halts)
            {
                XmlNode node = Kz.Xml.AddNode(xml, "KIZ");

                Kz.Xml.AddNode(node, "GTIN_SGTIN", halt);
            }

            return x;
        }

        // обращение к БД

        private Task RepoHalt() { return ToXml().With(x => Kz.AsyncDB.SP("USP_KIZ_HALT_SAVE").Param("@X", x).ExecuteNonQuery()) ?? Task.Factory.StartNew(() => { }); }
    }
}
