namespace ralraRex.Replication.Common
{
    /// <summary>
    /// Общие значения по умолчанию для программ репликации 2.
    /// </summary>
    public static class Defaults
    {
        /// <summary>
        /// Таймаут SQL-запросов загрузки и выгрузки (секунды).
        /// </summary>
        public const int SqlQueryTimeout = 600;
    }
}
