/*
 * Sets up the shared ExchangerBase logic for rows keyed by ID_DISCOUNT2_PROGRAM_GLOBAL, declaring
 * SPECIAL_DISCOUNT as VarChar. Like the condition-type exchanger, it sends Export and Import
 * through the base class's SQL-code methods.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;

namespace ReplicationShared.Exchangers
{
    public class Discount2ProgramExchanger : ExchangerBase, IReplicationFileExchange
    {
        public Discount2ProgramExchanger()
            : base()
        {
            this.m_FieldNameOfKey = "ID_DISCOUNT2_PROGRAM_GLOBAL";
            this.m_ColumnInfo = new ReplExchangeColumnInfo[] 
            { 
                new ReplExchangeColumnInfo("SPECIAL_DISCOUNT", SqlDbType.VarChar) 
            };
        }

        public string[] Export(string aWorkDir, string aTableName, System.Data.DataTable aTabData)
        {
            return InternalExportSqlCode(aWorkDir, aTableName, aTabData);
        }

        /// <summary>
        /// aCanUpdate is passed to the base import unchanged.
        /// </summary>
        public void Import(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            InternalImportSqlCode(aIdSession, aWorkDir, aTableName, aFiles, aCanUpdate);
        }
        
    }
}
