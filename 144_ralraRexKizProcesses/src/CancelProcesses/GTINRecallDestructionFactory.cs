/*
 * Builds the recall request for one document and carries the from and to states it moves between.
 * CreateEfRequest stores those states as ints in GTINEfApiInfo, and the info-based constructor
 * casts them back, so a factory rebuilt from saved info keeps the same transition. Failures map to
 * GTINRegisterMovingEventFault, and the factory pairs with a one-time lifetime manager and
 * GTINSendService.
 */
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRecallDestructionFactory : GTINSendFactory<recall_header>
    {
        public GTINRecallDestructionFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINRecallDestructionFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override recall_header CreateRequest(KizDocument kizDocument)
        {
            var request = new recall_header();
            // Each request holds one recall entry. operation_date is the document's time converted
            // to local time and written with milliseconds and a UTC offset, for example
            // T14:05:09.123+03:00 for the time part.
            var recall = new recall
            {
                subject_id = kizDocument.SubjectId,
                recall_action_id = 0,
                reason = kizDocument.CancelReason,
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                operation_id = null
            };
            request.recalls.Add(recall);
            return request;
        }


        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);
            info.StateFrom = (int)CurrentState;
            info.StateTo = (int)TargetState;

            return info;
        }


        public override GTINFault CreateFault()
        {
            return new GTINRegisterMovingEventFault();
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        public override IGTINService GetService()
        {
            return new GTINSendService();
        }
    }
}
