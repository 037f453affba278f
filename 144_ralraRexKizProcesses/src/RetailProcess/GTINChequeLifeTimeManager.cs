/*
 * Retry schedule for cheque sends. Each failed attempt moves to the next wait period, and the
 * schedule ends on success or after the last period.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.RetailProcess
{
    public class GTINChequeLifeTimeManager : GTINLifeTimeManager
    {
        /// <summary>
        /// There are 22 periods in total: ten of 10 seconds, ten of 1 minute and two of 1 hour, all
        /// in milliseconds.
        /// </summary>
        readonly int[] _periods = new []
        {
            10000, 10000,  10000, 10000,  10000, 10000, 10000, 10000, 10000, 10000,
            60000, 60000,  60000, 60000,  60000, 60000, 60000,  60000, 60000, 60000,
            3600000, 3600000
        };
        int currentIndex;

        public override long PeriodMilliseconds
        {
            get { return _periods[currentIndex]; }
        }

        public override void AfterExecute(KizDocument kizDocument, bool isSuccess)
        {
            base.AfterExecute(kizDocument, isSuccess);
            // The document is saved only after the first failure, while the index is still 0.
            if (!isSuccess && currentIndex == 0)
            {
                Kz.Task.Execute<GTINRepoSaveTask>(kizDocument);
            }
            // The schedule stops on success, or when a failure pushes the index to 22.
            IsTerminated = isSuccess || ++currentIndex >= _periods.Length;
            if (!IsTerminated)
            {
                // Every retry gets a fresh RequestId. Because of that,
                // GTINRestChequeTask.BeforeExecute does not save the document again.
                kizDocument.RequestId = System.Guid.NewGuid();
            }
        }
    }
}
