using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Processes.CacheProcess;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Периодическое обновление кеша входящих документов (Kz.Cache.Document) из базы задачей
    /// <see cref="GTINRepoSgtinCacheTask"/>; период - настройка GTINCachePeriodSeconds.
    /// </summary>
    public class GTINInboxLoader : IIntervalProcess
    {
        private readonly GTINRepoSgtinCacheTask _task = new GTINRepoSgtinCacheTask();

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
