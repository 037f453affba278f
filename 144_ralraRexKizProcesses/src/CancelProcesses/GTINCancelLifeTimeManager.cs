/*
 * Gives the cancel task a fixed period in milliseconds, read once at construction from the
 * GTINCancelPeriodSeconds setting.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINCancelLifeTimeManager : GTINLifeTimeManager
    {
        private readonly long _periodMilliseconds;

        public GTINCancelLifeTimeManager()
        {
            // Seconds are multiplied by 1000, so the default of 600 becomes 600000.
            _periodMilliseconds = Kz<AppConfig.GTINCancelPeriodSeconds>.As.As<int>() * 1000; 
        }

        public override long PeriodMilliseconds
        {
            get { return _periodMilliseconds; }
        }
    }
}
