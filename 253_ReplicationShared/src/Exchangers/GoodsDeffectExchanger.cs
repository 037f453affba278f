/*
 * Sets up the shared ExchangerBase logic for rows keyed by ID_GOODS_DEFECT_GLOBAL, declaring
 * SPEC_NM as an NVarChar column. Export and Import go through the base class's data methods, not
 * its SQL-code methods.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;

namespace ReplicationShared.Exchangers
{
    public class GoodsDeffectExchanger : ExchangerBase, IReplicationFileExchange
    {
        public GoodsDeffectExchanger()
        {
            this.m_FieldNameOfKey = "ID_GOODS_DEFECT_GLOBAL";
            // NVarChar is declared here, while the discount exchangers declare their columns as
            // VarChar.
            this.m_ColumnInfo = new ReplExchangeColumnInfo[]
                    {
                        new ReplExchangeColumnInfo("SPEC_NM", SqlDbType.NVarChar)
                    };
        }

        public string[] Export(string aWorkDir, string aTableName, System.Data.DataTable aTabData)
        {
            return InternalExportData(aWorkDir, aTableName, aTabData);
        }

        public void Import(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            InternalImportData(aIdSession, aWorkDir, aTableName, aFiles, aCanUpdate);
        }
    }
}
