/*
 * Builds the dispatch request for moving marking codes from one outer state to another, and
 * supplies the fault, lifetime manager and send service that go with it. CreateRequest reads the
 * cached items for the document's target state and stamps each with the document's request id. It
 * packs them into one dispatch: items without an SSCC become single entries, and items with an
 * SSCC are grouped per SSCC. CreateEfRequest writes both states into the info object as integers,
 * and the first constructor reads them back from there.
 */
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.MovingProcess
{
    public class GTINMovingLgotaFactory : GTINSendFactory<move_state_dispatch_header>
    {
        /// <summary>
        /// The integer states in the info are cast straight back to EKizStateOuter, the reverse of
        /// what CreateEfRequest stores.
        /// </summary>
        public GTINMovingLgotaFactory(GTINEfApiInfo info) :
            base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            this.Document = info.Document;
        }

        public GTINMovingLgotaFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState) : base(currentState, targetState)
        {
            this.Document = kizDocument;
        }

        public override move_state_dispatch_header CreateRequest(KizDocument kizDocument)
        {
            var request = new move_state_dispatch_header();
            // Both dates are converted to local time first. The document date keeps only day,
            // month and year, while the operation date keeps milliseconds and the UTC offset.
            var detail = new move_state_dispatch()
            {
                subject_id = kizDocument.SubjectId,
                receiver_id = kizDocument.ReceiverId,
                source = kizDocument.Source,
                contract_num = kizDocument.ContractNum,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };
            var sscc = new Dictionary<string, move_state_dispatch_union>();
            foreach (var item in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                // Building the request changes the cached items, because each one is stamped with
                // this document's request id.
                item.REQUEST_ID = kizDocument.RequestId;
                if (string.IsNullOrWhiteSpace(item.SSCC))
                {
                    detail.order_details.Add(new move_state_dispatch_union() { sgtin = item.GTIN_SGTIN, n_cost = item.COST, n_vat_value = item.VAT_VALUE });
                }
                else
                {
                    // Items that share an SSCC collapse into one union. The first item seen
                    // creates it and sets the union's n_cost from its COST, with no VAT value;
                    // later items with that SSCC only add detail lines. For example, two items
                    // with SSCC S and one with no SSCC give two order_details entries.
                    var union = sscc.ContainsKey(item.SSCC) ? sscc[item.SSCC] : null;
                    if ( union == null)
                    {
                        union = new move_state_dispatch_union() { sscc_detail = new move_state_dispatch_sscc_detail() { sscc = item.SSCC }, n_cost = item.COST};
                        detail.order_details.Add(union);
                        sscc.Add(item.SSCC, union);
                    }
                    // An SSCC item with a blank GTIN or BATCH still makes its SSCC appear in the
                    // request, but it adds no detail line.
                    if( !string.IsNullOrWhiteSpace(item.GTIN) && !string.IsNullOrWhiteSpace(item.BATCH) )
                    {
                        union.sscc_detail.details.Add(new move_state_dispatch_detail() { gtin = item.GTIN, series_number = item.BATCH, n_cost = item.COST, n_vat_value = item.VAT_VALUE });
                    }
                }
            }
            // With no cached items in the target state, callers get null instead of an empty
            // dispatch.
            if( detail.order_details.Count == 0 )
            {
                return null;
            }
            request.move_state_dispatches.Add(detail);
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

        /// <summary>
        /// Each call returns a new one-time lifetime manager.
        /// </summary>
        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        public override IGTINService GetService()
        {
            // A new service instance is created on every call.
            return new GTINSendService(); 
        }
    }
}
