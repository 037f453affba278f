/*
 * Supplies the halt-list step of a halt job to the shared notification-factory pipeline. Building
 * the EF request also loads halt strings from the USP_KIZ_HALT_LOAD stored procedure into the
 * document. Applying the EF response copies the response document's Halts back onto the request
 * document, so the halt list travels through the request and response rather than through
 * CreateRequest or GetResult. The lifetime manager, fault and service are the accept, load-KIZ and
 * halt variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;


namespace ralraRex.Kiz.Processes.KizProcess
{

    public class GTINHaltFactory :
        GTINNotificationFactory<mark_halt_request, move_order_notification_header>
    {
        /// <summary>
        /// Rebuilds the factory from a stored EF request, casting its integer operation and states
        /// back to enums; Document is also set here.
        /// </summary>
        public GTINHaltFactory(GTINEfApiInfo info) :
            base(info.Document, (EKizOperation) info.Operation, 100, (EKizStateOuter) info.StateFrom,
                (EKizStateOuter) info.StateTo)
        {
            Document = info.Document;
        }

        public GTINHaltFactory(KizDocument kizDocument, EKizOperation operationType,
            EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument, operationType, 100, currentState,
            targetState)
        {
            Document = kizDocument;
        }

        public override KizDocument GetResult(move_order_notification_header resultDocument,
            KizDocument kizDocument)
        {
            return null;
        }

        public override mark_halt_request CreateRequest(KizDocument kizDocument)
        {
            return null;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var req = base.CreateEfRequest(kizDocument);
            // Writes the operation and states as integers so the GTINEfApiInfo constructor can
            // cast them back.
            req.StateFrom = (int)CurrentState;
            req.StateTo = (int)TargetState;
            req.Operation = (int)OperationType;
            // Each returned row carries one string column, which becomes one entry of Halts in row
            // order.
            IEnumerable<DataRowEntity> haltResult = Kz.DB.SP("USP_KIZ_HALT_LOAD")
                .ReturnTypes(typeof(String)).Execute();
            kizDocument.Halts = haltResult.Select(x => x.Entity.As<string>()).ToArray();
            return req;
        }

        public override void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo)
        {
            base.ApplyEfResponse(requestDoc, responseInfo);
            requestDoc.Halts = responseInfo.Document.Halts;
        }


        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINAcceptLifeTimeManager(this);
        }

        public override GTINFault CreateFault()
        {
            return new GTINLoadKizFault();
        }

        public override IGTINService GetService()
        {
            return new GTINHaltService();
        }

    }

}
