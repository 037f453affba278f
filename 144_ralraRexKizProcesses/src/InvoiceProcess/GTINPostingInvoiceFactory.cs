/*
 * Builds one posting request from the document's items that the state cache holds at the target
 * state, and returns null when there is nothing to post. Items without an SSCC go out as separate
 * SGTIN lines. Items that share an SSCC are gathered under one SSCC line with GTIN and batch
 * details. CreateEfRequest stores the states so the info-based constructor can rebuild the
 * factory. The last three overrides supply the send service, the one-time lifetime manager and the
 * fault type.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System.Collections.Generic;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINPostingInvoiceFactory : GTINSendFactory<posting_header>
    {
        public GTINPostingInvoiceFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINPostingInvoiceFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override posting_header CreateRequest(KizDocument kizDocument)
        {
            var header = new posting_header();

            
            // receive_type falls back to 1 when the document's value is zero or negative: 0
            // becomes 1, while 3 stays 3. doc_date is a local day-month-year date, and
            // operation_date is local time with milliseconds and UTC offset.
            var post = new posting()
            {
                subject_id = kizDocument.SubjectId,
                source = kizDocument.Source,
                contract_type = kizDocument.ContractType,
                receive_type = kizDocument.ReceiveType > 0 ? kizDocument.ReceiveType : 1,
                contract_num = kizDocument.ContractNum,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            // A blank INN or KPP is sent as null rather than as an empty string.
            post.shipper_info.inn = !string.IsNullOrWhiteSpace(kizDocument.ShipperInn) ? kizDocument.ShipperInn : null;
            post.shipper_info.kpp = !string.IsNullOrWhiteSpace(kizDocument.ShipperKpp) ? kizDocument.ShipperKpp : null;

            //chck sscc
            Dictionary<string, posting_union> sscc = new Dictionary<string, posting_union>();

            posting_union union;
            // Each item taken from the cache is stamped with the document's request id before it
            // is added to the posting.
            foreach (var item in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                item.REQUEST_ID = kizDocument.RequestId;
                
                if (string.IsNullOrWhiteSpace(item.SSCC))
                {
                    post.order_details.Add(new posting_union() { sgtin = item.GTIN_SGTIN, n_cost = item.COST, n_vat_value = item.VAT_VALUE });
                }
                else
                {
                    // The dictionary keeps one union per SSCC, and the union's cost and VAT come
                    // from the first item seen with that SSCC. Example: items A1 and A2 both in
                    // SSCC X give a single SSCC line for X holding two details.
                    union = sscc.ContainsKey(item.SSCC) ? sscc[item.SSCC] : null;

                    if (union == null)
                    {
                        union = new posting_union() { sscc_detail = new posting_sscc_detail() { sscc = item.SSCC }, n_cost = item.COST, n_vat_value = item.VAT_VALUE };
                        post.order_details.Add(union);
                        sscc.Add(item.SSCC, union);
                    }

                    // An item inside an SSCC adds a detail only when both GTIN and batch are
                    // present; otherwise it only ensures that its SSCC line exists.
                    if (!string.IsNullOrWhiteSpace(item.GTIN) && !string.IsNullOrWhiteSpace(item.BATCH))
                    {
                        union.sscc_detail.detail.Add(new posting_detail() { gtin = item.GTIN, series_number = item.BATCH, n_cost = item.COST, n_vat_value = item.VAT_VALUE });
                    }
                }
            }

            // Every cached item adds or reuses a line, so an empty list means no item was at the
            // target state, and no request is built.
            if (post.order_details.Count == 0)
            {
                return null;
            }

            header.postings.Add(post);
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
