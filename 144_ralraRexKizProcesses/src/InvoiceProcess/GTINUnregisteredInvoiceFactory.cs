/*
 * Builds the request that registers receipt of an unregistered order and supplies the fault,
 * lifetime manager and service used to send it. CreateRequest reads the document's items for the
 * target state from the state cache and stamps each with the request id. It collects one SGTIN per
 * item and each distinct SSCC once. A request with neither kind of code becomes null. As in the
 * shipment factory, CreateEfRequest stores the states as integers that the GTINEfApiInfo
 * constructor casts back.
 */
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINUnregisteredInvoiceFactory : GTINSendFactory<receive_unregistered_order_header>
    {
        public GTINUnregisteredInvoiceFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINUnregisteredInvoiceFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        /// <summary>
        /// Example: items {s1, P}, {s2, P} and {s3, no SSCC} give SGTINs [s1, s2, s3] and SSCCs
        /// [P].
        /// </summary>
        public override receive_unregistered_order_header CreateRequest(KizDocument kizDocument)
        {
            var result = new receive_unregistered_order_header();
            var order = new receive_unregistered_order
            {
                subject_id = kizDocument.SubjectId,
                shipper_id = kizDocument.ShipperId,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };
            var items = Kz.Cache.State.GetAll(kizDocument, TargetState);
            foreach (var item in items)
            {
                item.REQUEST_ID = kizDocument.RequestId;
                var sgtin = item.GTIN_SGTIN;
                // Only null is skipped here. Every other SGTIN value is added once per item, with
                // no check for duplicates.
                if (sgtin != null)
                {
                    // The lists are created on first use, so a kind of code that no item has stays
                    // null in the request.
                    if (order.order_details.sgtin == null)
                    {
                        order.order_details.sgtin = new List<string>();
                    }
                    order.order_details.sgtin.Add(sgtin);
                }
                var sscc = item.SSCC;
                if (string.IsNullOrWhiteSpace(sscc) == false)
                {
                    if (order.order_details.sscc == null)
                    {
                        order.order_details.sscc = new List<string>();
                    }
                    // Many items in one container share an SSCC, and the container is listed once.
                    if (!order.order_details.sscc.Contains(sscc))
                        order.order_details.sscc.Add(sscc);
                }
            }

            // Returns null when neither list has an entry, so a document without codes yields no
            // request.
            if ((order.order_details.sgtin == null || order.order_details.sgtin.Count == 0) &&
                (order.order_details.sscc == null || order.order_details.sscc.Count == 0))
            {
                return null;
            }
            result.receive_unregistered_orders.Add(order);

            return result;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var efInfo = base.CreateEfRequest(kizDocument);
            efInfo.StateFrom = (int)CurrentState;
            efInfo.StateTo = (int)TargetState;
            return efInfo;
        }

        public override GTINFault CreateFault()
        {
            return new GTINRegisterReceivingUnregisteredEventFault();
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
