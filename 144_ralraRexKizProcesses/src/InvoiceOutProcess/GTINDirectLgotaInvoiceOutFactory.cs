/*
 * Builds a state-dispatch request that sends a document's marked items from CurrentState to
 * TargetState. CreateRequest collects the document's cached items for TargetState into one
 * state_dispatch. It lists each item under its SSCC when it has one and under its SGTIN otherwise,
 * and returns null when both lists stay empty. CreateEfRequest stores both states, so the
 * GTINEfApiInfo constructor can later rebuild a factory with the same transition. The other
 * overrides choose the fault, the one-time lifetime manager and the send service.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINDirectLgotaInvoiceOutFactory : GTINSendFactory<state_dispatch_header>
    {
        /// <summary>
        /// Rebuilds a factory from stored info; StateFrom and StateTo are the ints written by
        /// CreateEfRequest, cast back to EKizStateOuter.
        /// </summary>
        public GTINDirectLgotaInvoiceOutFactory(GTINEfApiInfo info)
            : base((EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
        {
            Document = info.Document;
        }

        public GTINDirectLgotaInvoiceOutFactory(
            KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override state_dispatch_header CreateRequest(KizDocument kizDocument)
        {
            var result = new state_dispatch_header();
            // doc_date is sent as a local "dd.MM.yyyy" day, and operation_date as local time with
            // milliseconds and a zone offset.
            var stateDispatch = new state_dispatch
            {
                subject_id = kizDocument.SubjectId,
                receiver_id = kizDocument.ReceiverId,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            string s;
            string t;
            // Each item read from the cache for this document and TargetState has RequestId
            // stamped onto it, including items that add nothing to either list.
            foreach (var kizItem in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                kizItem.REQUEST_ID = kizDocument.RequestId;
                s = kizItem.SSCC;
                if (!String.IsNullOrWhiteSpace(s))
                {
                    // order_details must already exist on a new state_dispatch; only the lists
                    // inside it are created lazily.
                    if (stateDispatch.order_details.sscc == null)
                    {
                        stateDispatch.order_details.sscc = new List<string>();
                    }
                    // Duplicate SSCCs are dropped, so a box code shared by several items is sent
                    // once; SGTINs are added without this check.
                    if (!stateDispatch.order_details.sscc.Contains(s))
                        stateDispatch.order_details.sscc.Add(s);
                }
                else 
                {
                    t = kizItem.GTIN_SGTIN;

                    // Only a null SGTIN is left out here, unlike the whitespace test used for
                    // SSCC; an item with neither code adds nothing.
                    if (t != null)
                    {
                        if (stateDispatch.order_details.sgtin == null)
                        {
                            stateDispatch.order_details.sgtin = new List<string>();
                        }
                        stateDispatch.order_details.sgtin.Add(t);
                    }
                }
            }

            // With no SGTIN and no SSCC collected, null is returned instead of an empty request.
            if ((stateDispatch.order_details.sgtin == null || stateDispatch.order_details.sgtin.Count == 0))
            {
                if ((stateDispatch.order_details.sscc == null || stateDispatch.order_details.sscc.Count == 0))
                {
                    return null;
                }
            }

            result.state_dispatches.Add(stateDispatch);
            return result;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            // Both states are written as ints so the info can be turned back into this factory
            // later.
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int) CurrentState;
            result.StateTo = (int) TargetState;
            return result;
        }

        public override GTINFault CreateFault()
        {
            // Failures of this send are reported through GTINRegisterReceivingEventFault.
            return new GTINRegisterReceivingEventFault();
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            // A new one-time lifetime manager is returned on each call.
            return new GTINOneTimeLifeTimeManager();
        }

        public override IGTINService GetService()
        {
            return new GTINSendServiceEx();
        }
    }
}
