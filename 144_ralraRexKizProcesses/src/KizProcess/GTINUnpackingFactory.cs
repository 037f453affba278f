/*
 * Builds the unpacking request for a KIZ document from the items the state cache holds in the
 * target state, sending each distinct SSCC only once over the factory's lifetime. The _sscc set
 * persists between CreateRequest calls, so later calls add only codes not yet sent. A call that
 * adds none returns null and sets IsCompleted, which GTINUnpackingLifeTimeManager reads after each
 * execution. CreateEfRequest stores the two states as ints, and the GTINEfApiInfo constructor
 * casts them back, so both constructors end up with the same pair of states.
 */
namespace ralraRex.Kiz.Processes.KizProcess
{
    using System.Collections.Generic;
    using System.Linq;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Structures;
    using ralraRex.Kiz.Extensions.Traces;
    using ralraRex.Kiz.Processes.EfApiProcess;
    using ralraRex.Kiz.Processes.MarkingProcesses;

    public class GTINUnpackingFactory : GTINSendFactory<unit_unpack_header>
    {
        public GTINUnpackingFactory(GTINEfApiInfo info)
            : this(info.Document, (EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
        { }

        public GTINUnpackingFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            _sscc = new HashSet<string>();
            _isCompleted = false;
        }

        public override unit_unpack_header CreateRequest(KizDocument kizDocument)
        {
            var v = new unit_unpack_header();

            var r = new unit_unpack
                    {
                        subject_id = kizDocument.SubjectId,
                        operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                        is_recursive = kizDocument.IsUnpackRecursive,
                        is_recursiveSpecified = true
                    };

            v.unit_unpacks.Add(r);

            foreach (var item in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                item.REQUEST_ID = kizDocument.RequestId;

                // A blank SSCC gets error -5 against CurrentState and is left out of the request,
                // though the item has already been stamped with REQUEST_ID.
                if (string.IsNullOrWhiteSpace(item.SSCC))
                    item.WriteError(-5, string.Format("Не указан код третичной упаковки"), CurrentState);
                else
                    if (!_sscc.Contains(item.SSCC))
                    {
                        _sscc.Add(item.SSCC);
                        r.sscc.Add(item.SSCC);
                    }
            }

            if (v.unit_unpacks.Any() && v.unit_unpacks.First().sscc.Any())
                return v;

            _isCompleted = true;

            return null;
        }

        public bool IsCompleted {
            get { return _isCompleted; }
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var v = base.CreateEfRequest(kizDocument);
            v.StateFrom = (int) CurrentState;
            v.StateTo = (int) TargetState;
            return v;
        }

        public override GTINFault CreateFault()
        {
            return new GTINRegisterReceivingEventFault();
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINUnpackingLifeTimeManager(this);
        }

        public override IGTINService GetService()
        {
            return new GTINSendServiceEx();
        }

        private readonly HashSet<string> _sscc;
        private bool _isCompleted;
    }
}
