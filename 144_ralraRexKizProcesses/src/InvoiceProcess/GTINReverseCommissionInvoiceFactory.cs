/*
 * Builds one agent acceptance request listing the SSCC and SGTIN codes of items that the state
 * cache holds at the target state. It returns null when neither list gets a code. CreateEfRequest
 * stores the states for the info-based constructor, and the remaining overrides supply the send
 * service, the one-time lifetime manager and the fault type.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System.Collections.Generic;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINReverseCommissionInvoiceFactory : GTINSendFactory<agent_acceptance_header>
    {
        public GTINReverseCommissionInvoiceFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINReverseCommissionInvoiceFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override agent_acceptance_header CreateRequest(KizDocument kizDocument)
        {
            var header = new agent_acceptance_header();
            // receive_type is copied as it is, with no fallback value. doc_date is a local
            // day-month-year date, and operation_date is local time with milliseconds and offset.
            var request = new agent_acceptance()
            {
                subject_id = kizDocument.SubjectId,
                shipper_id = kizDocument.ShipperId,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                receive_type = kizDocument.ReceiveType,
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            string sscc;
            string gtin_sgtin;

            // Each item is stamped with the request id. An item with an SSCC contributes only its
            // SSCC; any other item contributes its GTIN_SGTIN when that is not null.
            foreach (var item in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                item.REQUEST_ID = kizDocument.RequestId;
                sscc = item.SSCC;

                if (!string.IsNullOrWhiteSpace(sscc))
                {
                    // Lists are created on first use, so a kind of code with no items stays null.
                    if (request.order_details.sscc == null)
                    {
                        request.order_details.sscc = new List<string>();
                    }

                    // SSCCs are de-duplicated, so three items in one SSCC give a single entry.
                    // SGTINs are appended without this check.
                    if (!request.order_details.sscc.Contains(sscc))
                        request.order_details.sscc.Add(sscc);
                }
                else if ((gtin_sgtin = item.GTIN_SGTIN) != null)
                {
                    if (request.order_details.sgtin == null)
                    {
                        request.order_details.sgtin = new List<string>();
                    }

                    request.order_details.sgtin.Add(gtin_sgtin);
                }
            }

            // Returns null only when both lists are null or empty.
            if (request.order_details.sgtin == null || request.order_details.sgtin.Count == 0)
            {
                if (request.order_details.sscc == null || request.order_details.sscc.Count == 0)
                {
                    return null;
                }
            }

            header.agent_acceptances.Add(request);
            return header;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var efObj = base.CreateEfRequest(kizDocument);
            efObj.StateFrom = (int)CurrentState;
            efObj.StateTo = (int)TargetState;
            return efObj;
        }

        public override Extensions.Traces.GTINFault CreateFault()
        {
            return new GTINRegisterReceivingEventFault();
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
