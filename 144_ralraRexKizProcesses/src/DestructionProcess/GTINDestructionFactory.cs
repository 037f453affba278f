/*
 * Builds the destruction request for a KizDocument: document metadata, the destroying
 * organisation, and the SGTIN and SSCC codes of the cached items moving to the target state. The
 * organisation is either a legal entity (INN and KPP) or an individual (INN only). The factory
 * returns null when neither code list gets an entry, and it carries the state pair through
 * GTINEfApiInfo as integers, which the GTINEfApiInfo constructor casts back.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.DestructionProcess
{
    public class GTINDestructionFactory : GTINSendFactory<destruction_header>
    {
        public GTINDestructionFactory(GTINEfApiInfo info) : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINDestructionFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState) : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override destruction_header CreateRequest(KizDocument kizDocument)
        {
            var request = new destruction_header();

            // Both organisation forms are built, and the initializer below keeps only one of them,
            // chosen by IsFl, leaving the other null.
            var destructionOrgUl = new destruction_org_ul
            {
                inn = kizDocument.ReceiverInn,
                kpp = kizDocument.ReceiverKpp
            };

            var destructionOrgFl = new destruction_org_fl
            {
                inn = kizDocument.ReceiverInn
            };

            // A destruction method below 1 is sent as null, so no zero value reaches the request.
            var org = new destruction
            {
                subject_id = kizDocument.SubjectId,
                doc_num = kizDocument.DocNum,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                destruction_method = kizDocument.DestructionMethod < 1 ? null : kizDocument.DestructionMethod.ToString(),
                destruction_org = new destruction_org()
                {
                    ul = kizDocument.IsFl ? null : destructionOrgUl,
                    fl = kizDocument.IsFl ? destructionOrgFl : null
                }
            };

            // Every item gets the document's RequestId. SGTINs are added in item order without a
            // duplicate check, while each SSCC is added once; for example, three items in one box
            // with distinct SGTINs give three sgtin entries and one sscc entry.
            foreach (var kizItem in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                kizItem.REQUEST_ID = kizDocument.RequestId;

                var gtinSgtin = kizItem.GTIN_SGTIN;

                if (gtinSgtin != null)
                {
                    if (org.order_details.sgtin == null)
                    {
                        org.order_details.sgtin = new System.Collections.Generic.List<string>();
                    }

                    org.order_details.sgtin.Add(gtinSgtin);
                }

                var sscc = kizItem.SSCC;

                if (!string.IsNullOrWhiteSpace(sscc))
                {
                    if (org.order_details.sscc == null)
                    {
                        org.order_details.sscc = new System.Collections.Generic.List<string>();
                    }

                    if (!org.order_details.sscc.Contains(sscc))
                        org.order_details.sscc.Add(sscc);
                }
            }

            // Null is returned only when both lists are missing or empty, so a request with SSCCs
            // alone is still built.
            if (org.order_details.sgtin == null || org.order_details.sgtin.Count == 0)
            {
                if (org.order_details.sscc == null || org.order_details.sscc.Count == 0)
                {
                    return null;
                }
            }

            request.destructions.Add(org);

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
            return new GTINRegisterDestructionEventFault();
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
