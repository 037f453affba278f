/*
 * Builds the request for a return act of marked goods and sets up the send step that carries it. A
 * factory is built either from an EF API info record, whose integer states are cast back to outer
 * states, or from a document with explicit states; both constructors keep the document.
 * CreateRequest puts the document's codes that are in the target state into one move_return entry.
 * CreateEfRequest writes the same state pair back onto the info record so the step can be rebuilt
 * later. The fault, lifetime manager and service are new objects on each call.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.ActReturn
{
    /// <summary>
    /// Класс формирования запроса и  разбора ответа операции формирования акта возвращения, для передачи на сервер
    /// </summary>
    public class GTINActReturnFactory : GTINSendFactory<move_return_header>
    {
        public GTINActReturnFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINActReturnFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }
        public override move_return_header CreateRequest(KizDocument kizDocument)
        {
            var doc = new move_return_header();
            // doc_date is converted to local time and written as day.month.year, while
            // operation_date is written as local time with milliseconds and the UTC offset.
            var item = new move_return
            {
                subject_id = kizDocument.SubjectId, //ИД участника
                receiver_id = kizDocument.ReceiverId, //ИД получателя товаров
                doc_num = kizDocument.DocNum, //Номер документа (накладной, транспортной)
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"), //Дата документа (накладной, транспортной)

                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            // Only the document's items already in TargetState are sent, so a code in any other
            // state is left out of the act.
            var items = Kz.Cache.State.GetAll(kizDocument, TargetState);

            foreach (var p in items)
            {
                // Each sent item is stamped with the document's RequestId.
                p.REQUEST_ID = kizDocument.RequestId;

                // SSCC takes priority: an item with a package code is sent by that code and its
                // SGTIN is not listed. Several items can share one box, so SSCCs are deduplicated,
                // but SGTINs are added as they come.
                if (!String.IsNullOrWhiteSpace(p.SSCC))
                {
                    if (item.order_details.sscc == null)
                        item.order_details.sscc = new List<string>();
                    if (!item.order_details.sscc.Contains(p.SSCC))
                        item.order_details.sscc.Add(p.SSCC);
                }
                else if (!String.IsNullOrWhiteSpace(p.GTIN_SGTIN))
                {

                    if (item.order_details.sgtin == null)
                        item.order_details.sgtin = new List<string>();
                    item.order_details.sgtin.Add(p.GTIN_SGTIN);
                }
            }

            // Null means there is nothing to send, e.g. no items in the target state or none with
            // either code.
            if (item.order_details.sscc == null || item.order_details.sscc.Count == 0)
                if (item.order_details.sgtin == null || item.order_details.sgtin.Count == 0) return null;

            doc.move_returns.Add(item);

            return doc;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            // The base sets Document and FactoryName, and this override adds the state pair.
            var info = base.CreateEfRequest(kizDocument);
            info.StateFrom = (int)CurrentState;
            info.StateTo = (int)TargetState;
            return info;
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
