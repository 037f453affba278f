/*
 * Builds the withdrawal-without-KKT request for a KizDocument from the cached KIZ items moving to
 * the target state: one sales entry, with one detail per item. The state pair travels through
 * GTINEfApiInfo as integers. CreateEfRequest stores them and the GTINEfApiInfo constructor casts
 * them back, so both sides depend on the same EKizStateOuter values.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINWithdrawalWithoutKktFactory : GTINSendFactory<withdrawal_without_kkt_header>
    {
        public GTINWithdrawalWithoutKktFactory(GTINEfApiInfo info) : base((EKizStateOuter) info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINWithdrawalWithoutKktFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState) : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override withdrawal_without_kkt_header CreateRequest(KizDocument kizDocument)
        {
            var request = new withdrawal_without_kkt_header();

            // The operation time is sent as local time with milliseconds and UTC offset, while the
            // document date below carries only day, month and year.
            var org = new withdrawal_without_kkt()
            {
                subject_id = kizDocument.SubjectId,
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            var sales = new withdrawal_without_kkt_union()
            {
                doc_number = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
            };

            // Prescription data is attached only when a recipe number is present; its date and
            // series are passed through unchanged.
            if (!string.IsNullOrWhiteSpace(kizDocument.RecipeNumber))
            {
                sales.prescription = new withdrawal_without_kkt_prescription()
                {
                    prescription_date = kizDocument.RecipeDate,
                    prescription_num = kizDocument.RecipeNumber,
                    prescription_series = kizDocument.RecipeSeria
                };

            }

            sales.details = sales.details ?? new System.Collections.Generic.List<withdrawal_without_kkt_detail>();

            // Each item taken from the state cache has the document's RequestId written into it.
            // The full SGTIN sent is the item's GTIN and SGTIN concatenated.
            foreach (var kizItem in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                kizItem.REQUEST_ID = kizDocument.RequestId;

                sales.details.Add(new withdrawal_without_kkt_detail()
                {
                    sgtin = kizItem.GTIN + kizItem.SGTIN,
                    sold_part = kizItem.GetSoldPart(),
                    n_cost = kizItem.COST,
                    n_vat_value = kizItem.VAT_VALUE
                });
            }

            // With no items in the target state, the factory returns null rather than an empty
            // request.
            if (sales.details.Count == 0)
            {
                return null;
            }

            org.sales.Add(sales);
            request.withdrawal_without_kkts.Add(org);

            return request;

        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int)CurrentState;
            result.StateTo = (int)TargetState;

            return result;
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
