namespace ReplicationShared
{
    using System;
    using System.Data;

    /// <summary>
    /// Moves one table's data through files in a working directory.
    /// </summary>
    public interface IReplicationFileExchange
    {
        /// <summary>
        /// Экспорт данных в файлы.
        /// </summary>
        /// <param name="tableName">Таблица, для которой делается экспорт.</param>
        string[] Export( string workDir, string tableName, DataTable tabData );
        /// <summary>
        /// canUpdate controls whether existing rows may be updated.
        /// </summary>
        void Import( Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate );
    }
}
