/*
 * Builds a recall request that cancels a movement. It makes a single recall entry from the
 * document's subject, cancel reason, operation date, recall action id and operation id. It reads
 * no cached items and no codes, and it always returns a request. CreateEfRequest writes the states
 * as ints so that the GTINEfApiInfo constructor can restore them.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRefusalMovingFactory : GTINSendFactory<recall_header>
    {
        public GTINRefusalMovingFactory(GTINEfApiInfo info) : 
            base((EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
        {
            Document = info.Document;
        }

        public GTINRefusalMovingFactory(KizDocument kizDocument, 
            EKizStateOuter currentState, EKizStateOuter targetState) : 
            base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override recall_header CreateRequest(KizDocument kizDocument)
        {
            var result = new recall_header();

            var arg = new recall { 
                subject_id = kizDocument.SubjectId, 
                reason = kizDocument.CancelReason, 
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                recall_action_id = kizDocument.RecallActionId,
                operation_id = kizDocument.OperationId
            };

            // Exactly one recall goes into each request, even when the document has no items.
            result.recalls.Add(arg);

            return result;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);

            info.StateFrom = (int) CurrentState;

            info.StateTo = (int) TargetState;

            return info;
        }

        public override GTINFault CreateFault()
        {
            return new GTINRegisterCancelEventFault();
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        public override IGTINService GetService()
        {
            return new GTINSendServiceEx();
        }
    }
}
