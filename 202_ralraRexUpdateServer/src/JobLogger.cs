using System;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Журнал одного задания из кэша сообщений заданий. К кэшу подписывается, только пока у него
    /// есть подписчики, так что журнал, брошенный при смене задания, кэш не держит.
    /// </summary>
    public class JobLogger : UpdateServerLogger
    {
        private readonly JobListMessageCache _cache;
        private readonly string _jobId;
        private Action<string> _message;

        public JobLogger(JobListMessageCache cache, string jobId)
        {
            _cache = cache;
            _jobId = jobId;
        }

        public override string Messages
        {
            get { return _cache.Messages(_jobId); }
        }

        public override event Action<string> Message
        {
            add
            {
                if (_message == null)
                    _cache.Message += OnCacheMessage;
                _message += value;
            }
            remove
            {
                _message -= value;
                if (_message == null)
                    _cache.Message -= OnCacheMessage;
            }
        }

        private void OnCacheMessage(JobListMessageCacheArgs e)
        {
            // Сообщения других заданий в этот журнал не идут.
            if (e.JobId != _jobId)
                return;
            var handler = _message;
            if (handler != null)
                handler(e.Message);
        }
    }
}
