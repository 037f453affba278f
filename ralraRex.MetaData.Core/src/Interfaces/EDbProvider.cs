namespace ralraRex.MetaData.Core.Interfaces
{
    /// <summary>
    /// Поставщик доступа к базе для IDataService.
    /// </summary>
    public enum EDbProvider
    {
        /// <summary>Поставщик по строке подключения.</summary>
        General = 0,

        /// <summary>Microsoft SQL Server.</summary>
        SqlServer = 1
    }
}
