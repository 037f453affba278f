/*
 * Serves one DataSet as a single session package and walks its tables two at a time: the table at
 * tableIndex is the header and the next one holds its data. Callers call GetNextDs, then call
 * GetNextTablePaire until it returns false, reading GetTableInfo and GetTableData after each true.
 */
using System.Data;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Пакет сессии из одного DataSet процедуры выгрузки: таблицы идут парами - заголовок
    /// (одна строка: TABLE_NAME, FILE_NAME, ...) и за ним данные.
    /// </summary>
    public class ReplicationSessionDataSetExportSimple : IReplicationSessionDataSetExport
    {
        private DataSet ds;
        private bool dsTaken;
        /// <summary>
        /// Starts two below zero so the first GetNextTablePaire lands on 0; with five tables the
        /// pairs are 0-1 and 2-3, and the fifth table is never read.
        /// </summary>
        private int tableIndex = -2;

        public ReplicationSessionDataSetExportSimple(DataSet ds)
        {
            this.ds = ds;
        }

        protected void SetDataSet(DataSet dataSet)
        {
            ds = dataSet;
            tableIndex = -2;
        }

        public virtual bool GetNextDs()
        {
            // Only the first call succeeds; later calls return false even after SetDataSet, which
            // leaves dsTaken set.
            if (dsTaken || ds == null)
                return false;
            dsTaken = true;
            tableIndex = -2;
            return true;
        }

        public bool GetNextTablePaire()
        {
            tableIndex += 2;
            return ds != null && tableIndex + 1 < ds.Tables.Count;
        }

        public DataTable GetTableData()
        {
            // Valid only after GetNextTablePaire has returned true; otherwise the index is out of
            // range.
            return ds.Tables[tableIndex + 1];
        }

        public DataTable GetTableInfo()
        {
            return ds.Tables[tableIndex];
        }

        public int GetTableCount()
        {
            return ds == null ? 0 : ds.Tables.Count;
        }
    }
}
