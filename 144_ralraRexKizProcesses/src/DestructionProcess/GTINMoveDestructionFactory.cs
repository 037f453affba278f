/*
 * Builds the move-destruction request for a document: a header holding one move_destruction with
 * the document's receiver, act and dates, plus one detail line per cached item in the target
 * state. The states round-trip through GTINEfApiInfo as integers, so a factory rebuilt from stored
 * info gets the same From/To pair and document. Sending uses GTINSendService under a one-time
 * lifetime manager, and failures map to GTINRegisterMoveDestructionEventFault.
 */
using System;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using Newtonsoft.Json;

namespace ralraRex.Kiz.Processes.DestructionProcess
{
    public class GTINMoveDestructionFactory : GTINSendFactory<move_destruction_header>
    {
        /// <summary>
        /// Casts the stored integer states back to EKizStateOuter; these are the values
        /// CreateEfRequest writes.
        /// </summary>
        public GTINMoveDestructionFactory(GTINEfApiInfo info)
            : base((EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
        {
            Document = info.Document;
        }

        public GTINMoveDestructionFactory(KizDocument kizDocument, EKizStateOuter currentState,
            EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override move_destruction_header CreateRequest(KizDocument kizDocument)
        {
            var result = new move_destruction_header();
            var ul = new move_destruction_org_ul {inn = kizDocument.ReceiverInn, kpp = kizDocument.ReceiverKpp};
            var fl = new move_destruction_org_fl {inn = kizDocument.ReceiverInn};
            // Dates go through ToLocalTime first. Doc and act dates use day.month.year, while
            // operation_date uses an ISO form with milliseconds and the local offset, such as
            // +03:00. Only one of ul and fl is attached, chosen by IsFl, and fl carries just the
            // INN.
            var moveDestruction = new move_destruction
                {
                    subject_id = kizDocument.SubjectId,
                    doc_num = kizDocument.DocNum,
                    doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                    act_number = kizDocument.ActNum,
                    act_date = kizDocument.ActDate.ToLocalTime().ToString("dd.MM.yyyy"),
                    operation_date =
                        kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    destruction_org = new move_destruction_org
                        {fias_addr = kizDocument.FiasAo, ul = kizDocument.IsFl ? null : ul, fl = kizDocument.IsFl ? fl : null}
                };

            var kizItems = Kz.Cache.State.GetAll(kizDocument,TargetState);
            foreach (var kizItem in kizItems)
            {
                // Stamps each cached item with the document's RequestId as its detail line is
                // built.
                kizItem.REQUEST_ID = kizDocument.RequestId;
                if (moveDestruction.order_details == null)
                    moveDestruction.order_details = new System.Collections.Generic.List<move_destruction_detail>();
                // Non-positive codes are sent as null, otherwise as their number; for example,
                // DestructionType 3 gives "3".
                moveDestruction.order_details.Add(new move_destruction_detail
                    {
                        sgtin = kizItem.GTIN_SGTIN,
                        sscc = !string.IsNullOrWhiteSpace(kizItem.SSCC) ? kizItem.SSCC : null,
                        decision = null, 
                        destruction_type = kizDocument.DestructionType <= 0? null: kizDocument.DestructionType.ToString(),
                        reason_for_destruction = kizDocument.WithdrawalType <= 0? null: kizDocument.WithdrawalType.ToString()
                    });
            }
            // With no items in the target state, no request is built and null is returned.
            if (moveDestruction.order_details == null || moveDestruction.order_details.Count == 0) return null;
            result.move_destructions.Add(moveDestruction);
            return result;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);
            info.StateFrom = (Int32)CurrentState;
            info.StateTo = (Int32)TargetState;
            return info;
        }

        public override GTINFault CreateFault()
        {
            return new GTINRegisterMoveDestructionEventFault();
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
