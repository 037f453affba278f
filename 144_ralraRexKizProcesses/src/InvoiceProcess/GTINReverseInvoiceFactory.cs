/*
 * Builds the outgoing receive-order request for a document, along with the objects that go with
 * that request. CreateRequest copies the document's header fields into one receive_order and turns
 * each item that Kz.Cache.State returns for TargetState into order lines. An item without an SSCC
 * becomes its own SGTIN line, and items sharing an SSCC become one box line with GTIN and batch
 * details underneath. The method returns null when no line was made. CreateEfRequest stores both
 * states so the info-based constructor can rebuild the factory, and the other overrides supply the
 * fault, lifetime manager and service.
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
    /// <summary>
    /// Отгрузка.
    /// </summary>
    public class GTINReverseInvoiceFactory :
        GTINSendFactory<receive_order_header>
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="info"></param>
        public GTINReverseInvoiceFactory(
            GTINEfApiInfo info)
            : base(
                (EKizStateOuter)info.StateFrom,
                (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="kizDocument"></param>
        /// <param name="currentState"></param>
        /// <param name="targetState"></param>
        public GTINReverseInvoiceFactory(
            KizDocument kizDocument,
            EKizStateOuter currentState,
            EKizStateOuter targetState)
            : base(
                currentState,
                targetState)
        {
            Document = kizDocument;
        }

        /// <summary>
        /// Создание request
        /// </summary>
        /// <returns></returns>
        public override receive_order_header CreateRequest(
            KizDocument kizDocument)
        {
            var result = new receive_order_header();
            // doc_date is formatted through MdlpFormatter.GetDocDate. operation_date is converted
            // to local time and written with milliseconds and the UTC offset.
            var receiveOrder = new receive_order
                {
                    subject_id = kizDocument.SubjectId,
                    shipper_id = kizDocument.ShipperId,
                    source = kizDocument.Source,
                    contract_type = kizDocument.ContractType,
                    contract_num = kizDocument.ContractNum,
                    doc_num = kizDocument.DocNum,
                    doc_date = MdlpFormatter.GetDocDate(
                        kizDocument.DocDate),
                    operation_date = kizDocument.OperationDate.ToLocalTime().ToString(
                        "yyyy-MM-ddTHH:mm:ss.fffzzz")
                };

            // Maps each SSCC already seen to its order line, so later items from the same box
            // extend that line instead of adding a new one.
            var sscc = new Dictionary<string, receive_order_union>();
            // Unlike the direct factory, items are not compared with CurrentState. Every item
            // returned here is tagged with RequestId and placed in the request.
            foreach (var kizItem in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                kizItem.REQUEST_ID = kizDocument.RequestId;
                // An item with a blank SSCC becomes an SGTIN line carrying its own COST and
                // VAT_VALUE, and it never reaches the box handling below.
                if (string.IsNullOrWhiteSpace(
                    kizItem.SSCC))
                {
                    receiveOrder.order_details.Add(
                        new receive_order_union
                            {
                                sgtin = kizItem.GTIN_SGTIN,
                                n_cost = kizItem.COST,
                                n_vat_value = kizItem.VAT_VALUE
                            });
                    continue;
                }

                // Take items X and Y in box "B1" and item Z without an SSCC. Z gets its own SGTIN
                // line, X creates the B1 line, and Y finds that line here. The result is two
                // order_details lines.
                var receiveOrderUnion = sscc.ContainsKey(kizItem.SSCC)
                                            ? sscc[kizItem.SSCC]
                                            : null;
                if (receiveOrderUnion == null)
                {
                    // The box line takes COST and VAT_VALUE from the first item seen in that box;
                    // later items in the same box leave these values unchanged.
                    receiveOrderUnion = new receive_order_union
                        {
                            sscc_detail = new receive_order_sscc_detail
                                {
                                    sscc = kizItem.SSCC,
                                },
                            n_cost = kizItem.COST,
                            n_vat_value = kizItem.VAT_VALUE
                        };
                    receiveOrder.order_details.Add(
                        receiveOrderUnion);
                    sscc.Add(
                        kizItem.SSCC,
                        receiveOrderUnion);
                }

                // Each boxed item, including the one that created the line, adds a detail only
                // when both GTIN and BATCH are non-blank. A box line can therefore end up with no
                // details at all.
                if (string.IsNullOrWhiteSpace(
                    kizItem.GTIN)
                    || string.IsNullOrWhiteSpace(
                        kizItem.BATCH))
                {
                    continue;
                }

                receiveOrderUnion.sscc_detail.detail.Add(
                    new receive_order_detail
                        {
                            gtin = kizItem.GTIN,
                            series_number = kizItem.BATCH,
                            n_cost = kizItem.COST,
                            n_vat_value = kizItem.VAT_VALUE
                        });
            }

            // Only the number of order lines is checked, so a box line with an empty detail list
            // still makes the request non-empty.
            if (receiveOrder.order_details.Count == 0)
            {
                // Пустой документ
                return null;
            }

            result.receive_orders.Add(
                receiveOrder);
            return result;
        }

        /// <summary>
        /// Формирование объекта для eF_API
        /// </summary>
        /// <returns></returns>
        public override GTINEfApiInfo CreateEfRequest(
            KizDocument kizDocument)
        {
            var efInfo = base.CreateEfRequest(
                kizDocument);
            // Both states are stored as ints so the info-based constructor can cast them back into
            // the same pair.
            efInfo.StateFrom = (int)CurrentState;
            efInfo.StateTo = (int)TargetState;
            return efInfo;
        }

        /// <summary>
        /// CreateFault
        /// </summary>
        /// <returns></returns>
        public override GTINFault CreateFault()
        {
            return new GTINRegisterReceivingEventFault();
        }

        /// <summary>
        /// Время жиловой кэша
        /// </summary>
        /// <returns></returns>
        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }


        /// <summary>
        /// Клиент 
        /// </summary>
        /// <returns></returns>
        public override IGTINService GetService()
        {
            return new GTINSendServiceEx();
        }
    }
}
