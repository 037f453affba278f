/*
 * Sets the cache task's run period once, at construction, from the GTINCachePeriodSeconds setting,
 * converting seconds to milliseconds.
 */
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CacheProcess
{
	public class GTINCacheLifeTimeManager : GTINLifeTimeManager
	{
		private readonly long _periodMilliseconds;

		public GTINCacheLifeTimeManager()
		{
			// A setting of 600 seconds gives 600000 ms.
			_periodMilliseconds = Kz<GTINCachePeriodSeconds>.As.As<int>() * 1000;
		}

		public override long PeriodMilliseconds { get { return _periodMilliseconds; } }
	}
}
