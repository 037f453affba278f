using ReplicationLib.ReplConfig;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Итог проверки сессий репликации на ошибки: файлы отчётов и настройки их отправки.
    /// </summary>
    public class ReplicationSessionErrorsInfo
    {
        public REPLICATION_ERROR_SETTINGS Settings { get; set; }

        public string ErrorsFileName { get; set; }

        public string CriticalErrorsFileName { get; set; }

        public bool HasErrors { get; set; }

        public bool HasCriticalErrors { get; set; }
    }
}
