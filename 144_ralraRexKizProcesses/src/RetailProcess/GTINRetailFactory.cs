/*
 * Builds the request that registers retail sales. It holds one retail_sale with the subject and
 * operation time, plus one entry per target-state item from the state cache. Each entry carries
 * the item details and the sale document, with a prescription added when the item has a recipe
 * number. CreateRequest returns null when no items are found. The constructors and CreateEfRequest
 * carry the states as in the other send factories. The remaining overrides choose a one-time
 * lifetime, the sale-event fault and GTINSendServiceEx.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.RetailProcess
{
    public class GTINRetailFactory : GTINSendFactory<retail_sale_header>
    {
        /// <summary>
        /// For EfApi
        /// </summary>
        public GTINRetailFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINRetailFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override retail_sale_header CreateRequest(KizDocument kizDocument)
        {
            var request = new retail_sale_header();
            var sale = new retail_sale
            {
                subject_id = kizDocument.SubjectId,
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            foreach (var kiz in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                // The document's RequestId is stamped on each item included in this sale.
                kiz.REQUEST_ID = kizDocument.RequestId;
                sale.sales.Add(new retail_sale_union
                {
                    detail = 
                        new retail_sale_detail
                        {
                            sgtin = kiz.GTIN + kiz.SGTIN,
                            sold_part = kiz.GetSoldPart(),
                            n_cost = kiz.COST,
                            n_vat_value = kiz.VAT_VALUE,
                            n_discount = kiz.DISCOUNT
                        },
                    sale_docs = 
                        new retail_sale_doc 
                        { 
                            doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                            doc_number = kizDocument.DocNum,
                        }
                });
                // The entry just added is fetched again so that a prescription can be attached to
                // its sale document.
                var union = sale.sales[sale.sales.Count - 1];
                // A prescription is attached only when the recipe number is not blank. Its date
                // and series are copied as they are.
                if (!string.IsNullOrWhiteSpace(kiz.RECIPE_NUMBER))
                {
                    union.sale_docs.prescription =
                        new retail_sale_prescription
                        {
                            prescription_date = kiz.RECIPE_DATE,
                            prescription_num = kiz.RECIPE_NUMBER,
                            prescription_series = kiz.RECIPE_SERIA
                        };
                }
            }

            // With no sales there is nothing to send, so null is returned.
            if (sale.sales.Count == 0)
            {
                return null;
            }

            request.retail_sales.Add(sale);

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
            return new Extensions.Traces.GTINRegisterSaleEventFault();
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
