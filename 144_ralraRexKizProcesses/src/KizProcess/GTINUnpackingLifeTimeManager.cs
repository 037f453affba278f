/*
 * Ties the lifetime of an unpacking run to its factory: it reports a period of 1111 ms and, after
 * the base AfterExecute, sets IsTerminated from the factory's IsCompleted.
 */
namespace ralraRex.Kiz.Processes.KizProcess
{
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Processes.MarkingProcesses;

    public class GTINUnpackingLifeTimeManager : GTINLifeTimeManager
    {
        public GTINUnpackingLifeTimeManager(GTINUnpackingFactory unpackingFactory)
        {
            _unpackingFactory = unpackingFactory;
        }

        public override long PeriodMilliseconds {
            get { return 1111L; }
        }

        public override void AfterExecute(KizDocument kizDocument, bool isSuccess)
        {
            base.AfterExecute(kizDocument, isSuccess);
            // Termination follows the last CreateRequest that found no new SSCC, whatever
            // isSuccess was.
            IsTerminated = _unpackingFactory.IsCompleted;
        }

        private readonly GTINUnpackingFactory _unpackingFactory;
    }
}
