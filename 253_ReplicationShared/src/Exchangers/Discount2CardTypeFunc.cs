/*
 * Configures the shared ExchangerBase file exchange for a table keyed by
 * ID_DISCOUNT2_CARD_TYPE_GLOBAL, describing one column, SPECIAL_DISCOUNT, as VarChar. Export and
 * Import pass their arguments straight to the base class's SQL-code routines, so all file handling
 * lives in the base class.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ReplicationShared.Exchangers
{
    public class Discount2CardTypeFunc : ExchangerBase, IReplicationFileExchange
    {
        #region Constructors

        public Discount2CardTypeFunc()
            : base()
        {
            // These settings are assigned in the constructor body, after base() has run, so the
            // values set here are the ones the instance holds.
            this.m_FieldNameOfKey = "ID_DISCOUNT2_CARD_TYPE_GLOBAL";
            this.m_ColumnInfo = new ReplExchangeColumnInfo[] {     
   				new ReplExchangeColumnInfo("SPECIAL_DISCOUNT", System.Data.SqlDbType.VarChar)}; 
        }
        #endregion

        #region IReplicationFileExchange Members

        public string[] Export(string aWorkDir, string aTableName, System.Data.DataTable aTabData)
        {
            return this.InternalExportSqlCode(aWorkDir, aTableName, aTabData);
        }

        public void Import(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            this.InternalImportSqlCode(aIdSession, aWorkDir, aTableName, aFiles, aCanUpdate);
        }
        #endregion
    }
}
