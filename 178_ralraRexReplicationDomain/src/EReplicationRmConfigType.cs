using System.ComponentModel;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Возможные варианты конфигурации репликации.
    /// </summary>
    public enum EReplicationRmConfigType
    {
        /// <summary>
        /// Репликация ralraRex_RM не сконфигурирована.
        /// </summary>
        [Description("Конфигурация не задана.")]
        None,

        /// <summary>
        /// Репликация из системных настроек (SYS_OPTION).
        /// </summary>
        [Description("Конфигурация из БД (SYS_OPTION).")]
        DbSysOption,

        /// <summary>
        /// Репликация через файлы конфигурации (*.exe.config).
        /// </summary>
        [Description("Конфигурация из Файла конфигурации приложения.")]
        AppConfig
    }
}
