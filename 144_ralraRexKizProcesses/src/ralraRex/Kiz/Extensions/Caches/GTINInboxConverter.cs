using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Processes.CacheProcess;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Периодический перенос подтвержденных КИЗ из базы в кеш состояний (Kz.Cache.State) задачей
    /// <see cref="GTINRepoStateCacheTask"/>; период - настройка GTINCachePeriodSeconds.
    /// </summary>
    public class GTINInboxConverter : IIntervalProcess
    {
        private readonly GTINRepoStateCacheTask _task = new GTINRepoStateCacheTask();

        public int PeriodMilliseconds
        {
            get { return Kz<GTINCachePeriodSeconds>.As.As<int>() * 1000; }
        }

        public void Execute()
        {
            _task.Execute();
        }
    }
}
