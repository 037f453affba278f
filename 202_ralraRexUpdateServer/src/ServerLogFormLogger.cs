using System;
using System.Text;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Журнал сервера для окна "Журнал": собирает с начала работы программы уведомления сервера,
    /// служб, служебных заданий и обновления (те же, что сервер пишет в свой журнал, ServerLogWriter),
    /// и строки хода обновления. Уведомления обычных заданий идут в их собственный журнал
    /// (JobListMessageCache).
    /// </summary>
    public class ServerLogFormLogger : UpdateServerLogger
    {
        private readonly RemoteControlHostClient _client;
        private readonly StringBuilder _messages = new StringBuilder();
        private readonly object _lock = new object();

        public ServerLogFormLogger(RemoteControlHostClient client)
        {
            _client = client;
            _client.OnServerNotify += OnServerNotify;
        }

        public override event Action<string> Message;

        public override string Messages
        {
            get
            {
                lock (_lock)
                    return _messages.ToString();
            }
        }

        private void OnServerNotify(EventArgs e)
        {
            var message = GetMessage(e);
            if (message == null)
                return;
            lock (_lock)
                _messages.AppendLine(message);
            var handler = Message;
            if (handler != null)
                handler(message);
        }

        /// <summary>
        /// Строка журнала для уведомления; null - уведомление в журнал сервера не идёт.
        /// </summary>
        internal static string GetMessage(EventArgs e)
        {
            var progress = e as UpdateServiceUpdateProgressArgs;
            if (progress != null)
                return progress.Progress;
            var jobArgs = e as JobNotifyEventArgs;
            if (jobArgs != null && !jobArgs.IsServiceJob)
                return null;
            if (jobArgs != null || e is ServerNotifyEventArgs || e is ServiceNotifyEventArgs || e is UpdateNotifyEventArgs)
                return NotifyUtils.GetDatedMessage((INotifyEventArgs)e);
            return null;
        }
    }
}
