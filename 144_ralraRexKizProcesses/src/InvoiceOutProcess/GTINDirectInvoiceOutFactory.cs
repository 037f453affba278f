/*
 * Builds the outgoing shipment request for one document and supplies the fault, lifetime manager
 * and service used to send it. CreateRequest reads the document's items for the target state from
 * the state cache and turns them into move order rows. An item without an SSCC becomes its own
 * SGTIN row, and items with an SSCC share one row per SSCC, which carries GTIN and batch lines.
 * The EF-info constructor restores the two states from the integers that CreateEfRequest writes,
 * so both must use the same casts.
 */
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINDirectInvoiceOutFactory : GTINSendFactory<move_order_header>
    {
        public GTINDirectInvoiceOutFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINDirectInvoiceOutFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        /// <summary>
        /// Returns null when no item produced a row, so an empty document yields no request rather
        /// than an order with no lines.
        /// </summary>
        public override move_order_header CreateRequest(KizDocument kizDocument)
        {
            var result = new move_order_header();
            var order = new move_order
            {
                subject_id = kizDocument.SubjectId,
                receiver_id = kizDocument.ReceiverId,
                source = kizDocument.Source,
                contract_type = kizDocument.ContractType,
                contract_num = kizDocument.ContractNum,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                turnover_type = kizDocument.TurnoverType,
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
            };
            // Keyed by SSCC so that every item in the same shipping container joins one row. That
            // row's cost and VAT are taken from the first item seen with that SSCC.
            var ssccDic = new Dictionary<string, move_order_union>();
            var items = Kz.Cache.State.GetAll(kizDocument, TargetState);
            foreach (var item in items)
            {
                // The cached items are stamped with the document's request id as they are read,
                // before any of them is sent.
                item.REQUEST_ID = kizDocument.RequestId;
                // Example: items {SGTIN a, no SSCC}, {P, g1, b1} and {P, g2, b2} give two rows: a,
                // and one SSCC P row holding two detail lines.
                if (string.IsNullOrWhiteSpace(item.SSCC))
                {
                    order.order_details.Add(new move_order_union { sgtin = item.GTIN_SGTIN, n_cost = item.COST, n_vat_value = item.VAT_VALUE });
                    continue;
                }
                var ssccRow = ssccDic.ContainsKey(item.SSCC) ? ssccDic[item.SSCC] : null;
                if (ssccRow == null)
                {
                    ssccRow = new move_order_union { sscc_detail = new move_order_sscc_detail { sscc = item.SSCC }, n_cost = item.COST, n_vat_value = item.VAT_VALUE };
                    order.order_details.Add(ssccRow);
                    ssccDic.Add(item.SSCC, ssccRow);
                }
                // An SSCC item that lacks a GTIN or a batch still creates or reuses its SSCC row
                // but adds no detail line to it.
                if (!string.IsNullOrWhiteSpace(item.GTIN) && !string.IsNullOrWhiteSpace(item.BATCH))
                {
                    ssccRow.sscc_detail.detail.Add(new move_order_detail
                    {
                        gtin = item.GTIN,
                        series_number = item.BATCH,
                        n_cost = item.COST,
                        n_vat_value = item.VAT_VALUE
                    });
                }
            }

            if (order.order_details.Count == 0)
            {
                return null;
            }
            result.move_orders.Add(order);

            return result;
        }
        
        /// <summary>
        /// Stores the states as integers so the GTINEfApiInfo constructor can cast them back to
        /// rebuild this factory.
        /// </summary>
        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var efInfo = base.CreateEfRequest(kizDocument);
            efInfo.StateFrom = (int)CurrentState;
            efInfo.StateTo = (int)TargetState;
            return efInfo;
        }

        public override GTINFault CreateFault()
        {
            return new GTINRegisterShipmentEventFault();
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
