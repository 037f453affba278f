/*
 * Sets up the shared ExchangerBase logic for rows keyed by ID_DISCOUNT2_CONDITION_TYPE_GLOBAL,
 * declaring FUNC as a VarChar column. Export and Import both go through the base class's SQL-code
 * methods rather than its data methods.
 */
using System;
using System.Data;

namespace ReplicationShared.Exchangers
{
    public class Discount2ConditionTypeFunc : ExchangerBase, IReplicationFileExchange
    {
        public Discount2ConditionTypeFunc()
            : base()
        {
            this.m_FieldNameOfKey = "ID_DISCOUNT2_CONDITION_TYPE_GLOBAL";
            this.m_ColumnInfo = new ReplExchangeColumnInfo[] 
            { 
                new ReplExchangeColumnInfo("FUNC", SqlDbType.VarChar)
            };
        }

        /// <summary>
        /// Returns the file names produced by the base export for the given table rows.
        /// </summary>
        public string[] Export(string aWorkDir, string aTableName, System.Data.DataTable aTabData)
        {
            return InternalExportSqlCode(aWorkDir, aTableName, aTabData);
        }

        public void Import(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            InternalImportSqlCode(aIdSession, aWorkDir, aTableName, aFiles, aCanUpdate);
        }

    }
}
