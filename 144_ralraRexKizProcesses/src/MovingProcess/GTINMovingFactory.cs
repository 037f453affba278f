/*
 * Builds the request that registers a move of marked items to a receiver. The request is filled
 * from the document's header fields and from the items that the state cache returns for the target
 * state. Both constructors hand the current and target states to the GTINSendFactory base and keep
 * the document. The EfApi constructor reads those states from a GTINEfApiInfo, and CreateEfRequest
 * writes them back into one. CreateRequest returns null when no item yields an SSCC or SGTIN;
 * otherwise it returns a header holding a single move_place. The remaining overrides choose a
 * one-time lifetime, the moving-event fault and GTINSendServiceEx.
 */
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.MovingProcess
{
    public class GTINMovingFactory : GTINSendFactory<move_place_header>
    {
        /// <summary>
        /// For EfApi
        /// </summary>
        public GTINMovingFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINMovingFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override move_place_header CreateRequest(KizDocument kizDocument)
        {
            var request = new move_place_header();
            var recipe = new move_place
            {
                subject_id = kizDocument.SubjectId,
                receiver_id = kizDocument.ReceiverId,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            foreach (var kiz in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                // Each item selected for this send is stamped with the document's RequestId.
                kiz.REQUEST_ID = kizDocument.RequestId;
                string sscc = kiz.SSCC;
                // An item with an SSCC is sent only by that code, and its SGTIN is skipped.
                // Repeated SSCCs are added once, so three items in one box give one sscc entry.
                if (!string.IsNullOrWhiteSpace(sscc))
                {
                    if (recipe.order_details.sscc == null)
                    {
                        recipe.order_details.sscc = new List<string>();
                    }
                    if (!recipe.order_details.sscc.Contains(sscc))
                        recipe.order_details.sscc.Add(sscc);
                    continue;
                }
                string skGtin = kiz.GTIN_SGTIN;
                // SGTINs are not deduplicated. An item with neither an SSCC nor an SGTIN adds
                // nothing.
                if (skGtin != null)
                {
                    if (recipe.order_details.sgtin == null)
                    {
                        recipe.order_details.sgtin = new List<string>();
                    }
                    recipe.order_details.sgtin.Add(skGtin);
                }
            }

            // With both lists null or empty there is nothing to move, and null is returned instead
            // of a request.
            if (recipe.order_details.sgtin == null || recipe.order_details.sgtin.Count == 0)
            {
                if (recipe.order_details.sscc == null || recipe.order_details.sscc.Count == 0)
                {
                    return null;
                }
            }

            request.move_places.Add(recipe);

            return request;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);

            info.StateFrom = (int)CurrentState;
            info.StateTo = (int)TargetState;

            return info;
        }

        public override Extensions.Traces.GTINFault CreateFault()
        {
            return new GTINRegisterMovingEventFault();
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
