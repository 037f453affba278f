/*
 * Builds the request that reports a shipment to an unregistered individual or legal entity, and
 * names the fault, lifetime manager and service that the two-step send uses. CreateRequest fills
 * one order from the document header and picks an individual or a company receiver block. It then
 * turns the items that Kz.Cache.State returns for TargetState into order details, grouping items
 * that share an SSCC. CreateEfRequest stores the states so the GTINEfApiInfo constructor can
 * rebuild the factory.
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
    /// <summary>
    /// Фабрика для работы с методом "Передача информации о перемещении" в случае отгрузки незарегистрированным юридическим и физическим лицам
    /// </summary>
    public class GTINUnregisteredInvoiceOutFactory : GTINSendFactory<move_unregistered_order_header>
    {
        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="info">Информациыя запроса на создание задачи</param>
        public GTINUnregisteredInvoiceOutFactory(GTINEfApiInfo info) : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="kizDocument">Данные документа</param>
        /// <param name="currentState">Текущий статус задачи</param>
        /// <param name="targetState">Целевой статус задачи</param>
        public GTINUnregisteredInvoiceOutFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState) : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        /// <inheritdoc />
        public override move_unregistered_order_header CreateRequest(KizDocument kizDocument)
        {
            var result = new move_unregistered_order_header();
            // Both dates are converted to local time first. doc_date is day.month.four-digit year,
            // while operation_date carries milliseconds and the local UTC offset from the zzz
            // specifier.
            var order = new move_unregistered_order
            {
                contract_type = 4,
                subject_id = kizDocument.SubjectId,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };
            // IsFl picks the fl block, which carries only the INN; otherwise the ul block carries
            // both the INN and the KPP.
            if (kizDocument.IsFl)
            {
                order.receiver_info = new move_unregistered_order_receiver_info
                {
                    receiver_inn = new move_unregistered_order_receiver_inn()
                    {
                        fl = new move_unregistered_order_fl()
                        {
                            inn = kizDocument.ReceiverInn,
                        }
                    }
                };
            }
            else
            {
                order.receiver_info = new move_unregistered_order_receiver_info
                {
                    receiver_inn = new move_unregistered_order_receiver_inn()
                    {
                        ul = new move_unregistered_order_ul()
                        {
                            inn = kizDocument.ReceiverInn,
                            kpp = kizDocument.ReceiverKpp
                        }
                    }
                };
            }

            // dict keeps one union entry per distinct SSCC, so every item in the same box lands in
            // that entry's detail list.
            var dict = new Dictionary<string, move_unregistered_order_union>();
            foreach (var item in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                item.REQUEST_ID = kizDocument.RequestId; // Для формирования информации о перемещении, в ответ приходит RequestId от метода Передача информации о перемещении
                                                         // Для двухшаговых методов запросы имеют одинакоывые RequestId, для того чтобы не использовать одинаковые идентиыикаторы сообщения на разных шагах, записываем RequestId из первого шага
                if (string.IsNullOrWhiteSpace(item.SSCC))
                {
                    // Items without an SSCC are sent as single SGTIN entries with their cost and
                    // VAT. For example, item A with no SSCC and items B and C sharing SSCC X give
                    // two details: sgtin A, then one sscc_detail X holding B and C.
                    order.order_details.Add(new move_unregistered_order_union
                    {
                        sgtin = item.GTIN_SGTIN,
                        n_cost = item.COST,
                        n_vat_value = item.VAT_VALUE
                    });
                    continue;
                }

                // Looks up the box entry. The first item of a box creates the entry and adds it to
                // order_details, which keeps boxes in first-seen order.
                var sscc = dict.ContainsKey(item.SSCC) ? dict[item.SSCC] : null;
                if (null == sscc)
                {
                    sscc = new move_unregistered_order_union
                           {
                               sscc_detail = new move_unregistered_order_sscc_detail
                                             {
                                                 sscc = item.SSCC
                                             }
                           };
                    order.order_details.Add(sscc);
                    dict.Add(item.SSCC, sscc);
                }

                // Boxed items are sent by GTIN and batch rather than by SGTIN, each with its own
                // cost and VAT.
                sscc.sscc_detail.detail.Add(new move_unregistered_order_detail
                {
                    gtin = item.GTIN,
                    series_number = item.BATCH,
                    n_cost = item.COST,
                    n_vat_value = item.VAT_VALUE
                });
            }

            // Returns null instead of an order with no details, for example when the cache returns
            // no items for TargetState.
            if (order.order_details.Count == 0)
            {
                return null;
            }

            result.move_unregistered_orders.Add(order);
            return result;
        }

        /// <inheritdoc />
        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            // These int casts mirror the casts in the GTINEfApiInfo constructor, so a factory
            // rebuilt from the stored info gets the same states.
            GTINEfApiInfo result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int)CurrentState;
            result.StateTo = (int)TargetState;
            return result;
        }

        /// <inheritdoc />
        public override GTINFault CreateFault()
        {
            return new GTINRegisterShipmentUnregisteredEventFault();
        }

        /// <inheritdoc />
        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        /// <inheritdoc />
        public override IGTINService GetService()
        {
            return new GTINSendServiceEx();
        }
    }
}
