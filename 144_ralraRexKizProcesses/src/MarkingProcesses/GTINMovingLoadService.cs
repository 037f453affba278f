/*
 * Loads exactly like GTINLoadService but paces each request with Intervals.MovingKizLoad instead
 * of Intervals.KizLoad.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using ralraRex.Kiz.Extensions.MarkingIntervals;

    public class GTINMovingLoadService : GTINLoadService
    {
        #region Support

        protected override void IntervalWaiting()
        {
            Intervals.MovingKizLoad();
        }

        #endregion
    }
}
