/*
 * Supplies the base life-time manager with a fixed period taken from GTINUnclosedPeriodSeconds and
 * converted to milliseconds.
 */
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.UnclosedProcess
{
    public class GTINUnclosedLifeTimeManager : GTINLifeTimeManager
    {
        private readonly long _periodMilliseconds;

        public GTINUnclosedLifeTimeManager()
        {
            // Computed once and stored, so a later change to the setting does not affect this
            // manager; the default 300 becomes 300000.
            _periodMilliseconds = GTINUtils.As<int>(Kz<GTINUnclosedPeriodSeconds>.As) * 1000;
        }
        public override long PeriodMilliseconds
        {
            get { return _periodMilliseconds; }
        }
    }
}
