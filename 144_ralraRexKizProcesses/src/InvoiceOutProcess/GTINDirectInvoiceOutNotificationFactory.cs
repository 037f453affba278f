/*
 * Waits for the internal acceptance notification of an outgoing direct invoice. It reuses the
 * reverse-invoice notification logic unchanged except for the document filter. That filter is
 * keyed only by the operation type code, whereas the base filter also matches on shipper and
 * document date.
 */
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.InvoiceProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINDirectInvoiceOutNotificationFactory : GTINReverseInvoiceNotificationFactory
    {
        public GTINDirectInvoiceOutNotificationFactory(GTINEfApiInfo info)
            : base(info.Document, (EKizOperation)info.Operation, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINDirectInvoiceOutNotificationFactory(KizDocument kizDocument, EKizOperation operationType, EKizStateOuter currentState,
            EKizStateOuter targetState) : base(kizDocument, operationType, currentState, targetState)
        {
            Document = kizDocument;
        }
        
        /// <summary>
        /// Writes the states and the operation as integers, which the GTINEfApiInfo constructor
        /// casts back.
        /// </summary>
        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var efInfo = base.CreateEfRequest(kizDocument);
            efInfo.StateFrom = (int)CurrentState;
            efInfo.StateTo = (int)TargetState;
            efInfo.Operation = (int)OperationType;
            return efInfo;
        }

        /// <summary>
        /// The document is not used here; only the operation type code narrows the incoming
        /// documents.
        /// </summary>
        public override IDocExFilter CreateFilter(KizDocument doc)
        {
            return new InvoiceOutDocExFilter(OperationTypeCode);
        }
    }
}
