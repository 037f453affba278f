/*
 * Builds a withdrawal request. Document fields fill one withdrawal entry. The items the state
 * cache holds for the document in TargetState supply the SSCC and SGTIN codes, and each item is
 * stamped with the document's RequestId. When no codes are found, the method returns null.
 * CreateEfRequest and the GTINEfApiInfo constructor carry the two states as ints. This factory
 * pairs with GTINSendService rather than GTINSendServiceEx.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINWithdrawalFactory : GTINSendFactory<withdrawal_header>
    {
        public GTINWithdrawalFactory(GTINEfApiInfo info) : 
            base((EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
        {
            Document = info.Document;
        }

        public GTINWithdrawalFactory(KizDocument kizDocument, 
            EKizStateOuter currentState, EKizStateOuter targetState) : 
            base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override withdrawal_header CreateRequest(KizDocument kizDocument)
        {
            var result = new withdrawal_header();

            var arg = new withdrawal { 
                subject_id = kizDocument.SubjectId, 
                doc_num = kizDocument.DocNum, 
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                withdrawal_type = kizDocument.WithdrawalType
            };

            foreach (var loaded in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                loaded.REQUEST_ID = kizDocument.RequestId;

                var sscc = loaded.SSCC;

                // An item with a non-blank SSCC contributes only that SSCC, and its SGTIN is
                // ignored. SSCCs are deduplicated but SGTINs are not. For items (SSCC S1), (SSCC
                // S1, SGTIN G1) and (SGTIN G2), the lists become sscc [S1] and sgtin [G2].
                if (!string.IsNullOrWhiteSpace(sscc))
                {
                    // The lists are created on first use, so a list stays null when no item
                    // supplied that kind of code.
                    if (arg.order_details.sscc == null)
                        arg.order_details.sscc = new System.Collections.Generic.List<string>();

                    if (!arg.order_details.sscc.Contains(sscc))
                        arg.order_details.sscc.Add(sscc);

                    continue;
                }

                var gtin = loaded.GTIN_SGTIN;

                // An item with neither code still gets the RequestId but adds nothing.
                if (gtin != null)
                {
                    if (arg.order_details.sgtin == null)
                        arg.order_details.sgtin = new System.Collections.Generic.List<string>();

                    arg.order_details.sgtin.Add(gtin);

                    continue;
                }
            }

            // null is returned only when both lists are null or empty. One code of either kind is
            // enough to send.
            if ((arg.order_details.sgtin == null || arg.order_details.sgtin.Count == 0) &&
                (arg.order_details.sscc == null || arg.order_details.sscc.Count == 0)) return null;

            result.withdrawals.Add(arg);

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
            return new GTINSendService();
        }
    }
}
