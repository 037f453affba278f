/*
 * Normalizes the document and then saves its items synchronously through SqlSave typed with
 * IPACKING_INFO, under a one-time lifetime manager.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINRepoPackingInfoTask : GTINTask
    {
        public GTINRepoPackingInfoTask(KizDocument document) : base(document, new GTINOneTimeLifeTimeManager())
        {
        }

        protected override void OnExecute()
        {
            ((INormalizable)Document).Normalize();
            SqlSave<IPACKING_INFO>.Save(Document.Items);
        }
    }
}
